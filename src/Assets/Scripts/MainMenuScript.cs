/*
 * Main menu: Start caches the world rectangles of the gun shop, car shop and play sprites and
 * hides those sprites. A mouse press inside one of them shows its sprite, hides the ad banner and
 * loads the matching scene. Start also anchors the score button to the left screen edge and the
 * other buttons to the right edge, sets the audio from the music setting, and requests a banner
 * and an interstitial. Escape quits.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour 
{	
	protected Camera MainCamera;
	
	public Vector3 Position;	
	
	protected bool Tap;
	
	public GameObject GunShop;
	public GameObject CarShop;
	
	public GameObject PlayButton;
	public GameObject ScoreButton;
	
	public GameObject OtherButtons;
	
	/// <summary>
	/// Captured once in Start, so hit tests ignore any later moves of these objects.
	/// </summary>
	private Vector3 GunShopSize;
	private Vector3 CarShopSize;
	private Vector3 PlayButtonSize;
	
	private Vector3 GunShopPosition;
	private Vector3 CarShopPosition;
	private Vector3 PlayButtonPosition;
	
	// Use this for initialization
	void Start () 
	{
		MainCamera = Camera.main;
		
		GunShopSize = GunShop.GetComponent<SpriteRenderer>().sprite.bounds.size;
		GunShopPosition = GunShop.transform.position;
		CarShopSize = CarShop.GetComponent<SpriteRenderer>().sprite.bounds.size;
		CarShopPosition = CarShop.transform.position;
		PlayButtonSize = PlayButton.GetComponent<SpriteRenderer>().sprite.bounds.size;
		PlayButtonPosition = PlayButton.transform.position;
		
		//Вид меню
		Vector3 P = this.ScoreButton.transform.position;
		float D = -(this.GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2) - P.x;
		P.x = -(MainCamera.GetComponent<CameraController>().GetWidth() / 2) - D;
		this.ScoreButton.transform.position = P;
		
		P = OtherButtons.transform.position;
		// Mirror of the left anchoring: background 8 and x 3 give D 1, then a camera width of 10
		// puts the buttons at 4, one unit inside the right edge.
		D = (this.GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2) - P.x;
		P.x = (MainCamera.GetComponent<CameraController>().GetWidth() / 2) - D;
		OtherButtons.transform.position = P;
		
		//Проверка звука
		GetComponent<AudioSource>().enabled = GameEngine.GetMusicEnabled();
		
		GunShop.GetComponent<SpriteRenderer>().enabled = false;
		CarShop.GetComponent<SpriteRenderer>().enabled = false;
		PlayButton.GetComponent<SpriteRenderer>().enabled = false;
		
		
		AdManager.GetInstance().CreateBanner();
		AdManager.GetInstance().ShowInterstitial();
	}
	
	public void adHidden(){
		Application.Quit();
	}
	// Update is called once per frame
	void Update () 
	{
		Tap = false;
		
		Position = MainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		// True only on the press frame, so holding the button does not retrigger.
		if (Input.GetMouseButtonDown(0)) 
		{
			Tap = true;
		}
		
		//Обработка нажатий
		if (Tap) 
		{
			// The three tests are independent, so overlapping rectangles would each fire.
			if (Stuff.PointInRect(Position, GunShopPosition, GunShopSize))
			{
				GunShop.GetComponent<SpriteRenderer>().enabled = true;
	
				AdManager.GetInstance().HideBanner();
				Application.LoadLevel("GunShop");
				
			}
			
			if (Stuff.PointInRect(Position, CarShopPosition, CarShopSize))
			{
				CarShop.GetComponent<SpriteRenderer>().enabled = true;
				
				AdManager.GetInstance().HideBanner();
				Application.LoadLevel("CarShop");
			}
			
			if (Stuff.PointInRect(Position, PlayButtonPosition, PlayButtonSize))
			{
				PlayButton.GetComponent<SpriteRenderer>().enabled = true;
				
				AdManager.GetInstance().HideBanner();
				Application.LoadLevel("LevelMenu");
			}
		}
		
		//Закрыть приложение
		if (Input.GetKey(KeyCode.Escape))
		{					
			Application.Quit();
		}
	}
}
