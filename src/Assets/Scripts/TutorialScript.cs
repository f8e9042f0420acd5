/*
 * Start-level panel shown after a level is chosen. Pressing its button plays a sound and loads
 * GameEngine.CurrentLevelName 1.5 seconds later, or loads at once with sound off. DelayTime and
 * MusicTime are timers that only advance while above zero.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour 
{
	public GameObject ButtonDownSprite;
	
	protected Camera MainCamera;
	
	protected Vector3 ButtonSize;
	protected Vector3 ButtonPosition;
	protected Vector3 Position;
	
	protected bool Tap;
	
	public float DelayTime;
	
	private float MusicTime;
	
	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	// Update is called once per frame
	void Update () 
	{			
		//Начала игры
		if (MusicTime > 0)
		{
			// This countdown runs before the lockout check, so it keeps going while input is
			// locked.
			MusicTime += Time.deltaTime;
			
			if (MusicTime >= 1.5f)
			{
			  Application.LoadLevel(GameEngine.CurrentLevelName);
			}
		}
		
		if (DelayTime > 0)
		{			
			// Input is ignored until DelayTime grows to 0.5, then it resets to 0; LevelButton and
			// Callback start it by adding one frame's deltaTime.
			DelayTime += Time.deltaTime;
			
			if (DelayTime >= 0.5f)
			{
				DelayTime = 0;
			}
			
			return;
		}
		
		Tap = false;
		
		ButtonDownSprite.GetComponent<SpriteRenderer>().enabled = false;
		
		//Обработка нажатий
		Position = MainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		if (Input.GetMouseButton(0)) 
		{
			Tap = true;
		}
		if (Tap && Stuff.PointInRect(Position, ButtonPosition, ButtonSize))
		{

      
			ButtonDownSprite.GetComponent<SpriteRenderer>().enabled = true;
			Callback();

		}
	}
	
	protected virtual void Callback()
	{
		DelayTime += Time.deltaTime;
		
		if (GameEngine.GetSoundEnabled())
		{
			// Starting at one frame's deltaTime needs a nonzero delta; LevelMenuScript sets
			// timeScale to 1.
			MusicTime = Time.deltaTime;
			GetComponent<AudioSource>().Play();
		}
		
		else
		{
			Application.LoadLevel(GameEngine.CurrentLevelName);
		}
	}
	
	protected virtual void Init()
	{
		MainCamera = Camera.main;
		
		ButtonSize = ButtonDownSprite.GetComponent<SpriteRenderer>().sprite.bounds.size;
		ButtonPosition = ButtonDownSprite.transform.position;
	}
	
	/// <summary>
	/// Shows or hides this component and every child renderer, clears the lockout, and keeps the
	/// pressed sprite hidden when showing.
	/// </summary>
	public virtual void Enabled(bool en)
	{
		DelayTime = 0;
		
		ButtonDownSprite.GetComponent<SpriteRenderer>().enabled = en;
		
		enabled = en;	
		
		SpriteRenderer[] S = GetComponentsInChildren<SpriteRenderer>();
		
		foreach (SpriteRenderer I in S)
		{
			I.enabled = en;
		}
		
		MeshRenderer[] M = GetComponentsInChildren<MeshRenderer>();
		
		foreach (MeshRenderer I in M)
		{
			I.enabled = en;
		}
		
		if (en)
		{
			ButtonDownSprite.GetComponent<SpriteRenderer>().enabled = false;
		}
	}
}
