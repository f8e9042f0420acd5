/*
 * Shows level buttons two at a time: CurrentUpButton at Positions[0] and the next one at
 * Positions[1], paged by the up and down buttons through messages. Start hides the sprite of
 * reachable levels, shows the frag total, hides the tutorial panel and fits the controls to the
 * camera width.
 */
using UnityEngine;

public class LevelMenuScript : MonoBehaviour 
{
	public GameObject ScoreLabel;
	
	public GameObject[] LevelButtons;
	
	protected Vector3 Position;
	
	public Vector3[] Positions;
	
	public int CurrentUpButton;
	
	public GameObject Price;
	public GameObject Background;
	
	protected Camera MainCamera;
	
	public GameObject MainControls;
	
	// Use this for initialization
	void Start () 
	{
		foreach (GameObject B in LevelButtons)
		{
			if (B.GetComponent<LevelButton>().LevelScore <= GameEngine.GetAllFrags())
			{
				B.GetComponent<LevelButton>().LabelVisibility(false);
			}
		}
		
		MainCamera = Camera.main;
		
		ScoreLabel.GetComponent<TextMesh>().text = GameEngine.GetAllFrags().ToString();

		Time.timeScale = 1.0f;
		
		// Lays out the first pair; this also lowers CurrentUpButton by one when it starts above 0.
		ChangePosition(false);
		
		GameObject.FindGameObjectWithTag("Tutorial").GetComponent<TutorialScript>().Enabled(false);
		
		Vector3 P = Price.transform.position;
		float D = -(Background.GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2) - P.x;
		P.x = -(MainCamera.GetComponent<CameraController>().GetWidth() / 2) - D;
		Price.transform.position = P;
		
		float Scale = MainCamera.GetComponent<CameraController>().GetWidth() / 
					  Background.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
		MainControls.transform.localScale = new Vector3(Scale, Scale, 1f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenu");
		}
	}
	
	/// <summary>
	/// Disables all buttons, keeps CurrentUpButton within 0 to Length-2, then places and enables
	/// the pair. With 5 buttons the index stops at 3, showing buttons 3 and 4; it needs at least
	/// two buttons and two Positions.
	/// </summary>
	private void ChangePosition(bool Up)
	{
		for (int i = 0; i < LevelButtons.Length; ++i)
		{
			LevelButtons[i].GetComponent<LevelButton>().Enabled(false);
		}
		
		if (Up)
		{
			if (CurrentUpButton < LevelButtons.Length - 2)
			{
				++CurrentUpButton;
			}
		}
		
		else
		{
			if (CurrentUpButton > 0)
			{
				--CurrentUpButton;
			}
		}
		
		LevelButtons[CurrentUpButton].transform.position = Positions[0];
		LevelButtons[CurrentUpButton + 1].transform.position = Positions[1];
		
		LevelButtons[CurrentUpButton].GetComponent<LevelButton>().Enabled(true);
		LevelButtons[CurrentUpButton + 1].GetComponent<LevelButton>().Enabled(true);
	}
	
	/// <summary>
	/// Up lowers CurrentUpButton; Down raises it.
	/// </summary>
	public void UpButtonCallback()
	{	
		ChangePosition(false);
	}
	
	public void DownButtonCallback()
	{		
		ChangePosition(true);
	}
}
