/*
 * Runs the car shop: it lays each car image from the provider out in a horizontal strip, keeps the
 * chosen car at x = 0, and fills the description, price and buy button for it. The arrow buttons
 * and the buy button reach LeftButtonCallback, RightButtonCallback and BuyCallback through
 * messages to the object tagged Main. Positions caches each image's world position, so moves add
 * to the cached x and do not read transforms. CurrentButtonState, set by ChangePriceView, decides
 * what the next BuyCallback does.
 */
using UnityEngine;


public class CarShopScript : MonoBehaviour 
{
	public GameObject MoneyLabel;
    public GameObject BuyButton;
	
	public GameObject PriceView;
	
	public GameObject Description_1;
	public GameObject Description_2;
	
	public GameObject LeftButton;
	public GameObject RightButton;
	
	public GameObject MainControls;
	
	public GameObject Price;
	public GameObject Background;
	
	protected Vector3 Position;
	protected bool Tap;
	protected bool NewTouch;
	protected bool Correction;	
	
	protected Camera MainCamera;

	public GameObject CarProvider;
	
	/// <summary>
	/// Parallel to ImageInstances and indexed by car number; every entry gets z = -5.
	/// </summary>
	private Vector3[] Positions;
	private GameObject[] ImageInstances;
	
	private Vector3 LastPosition;
	
	/// <summary>
	/// Index of the centred car; starts at 0 and only the two arrow callbacks change it.
	/// </summary>
	private int CurrentCar;
    private BuyButtonState CurrentButtonState;
	
	
	// Use this for initialization
	void Start () 
	{	
		MoneyLabel.GetComponent<TextMesh>().text = GameEngine.GetMoney().ToString();
		
		MainCamera = Camera.main;
		
		NewTouch = true;
		Correction = false;		
			
		Positions = new Vector3[CarProvider.GetComponent<MainCarProviderScript>().MainCarPrototypes.Length];
		ImageInstances = new GameObject[Positions.Length];
		
		for (int i = 0; i < Positions.Length; ++i)
		{
			ImageInstances[i] = CarProvider.GetComponent<MainCarProviderScript>().GetImage(i);
		}
		
		Positions[0] = this.transform.position;
		Positions[0].z = -5;
		ImageInstances[0].transform.position = Positions[0];
		
		// Fills the panel for car 0, which is CurrentCar's starting value.
		ChangePriceView(0);
						
		// Each next car is offset by half the previous width plus half its own, so the edges
		// touch: widths 4 and 2 put car 1 three units right of car 0.
		for (int i = 1; i < ImageInstances.Length; ++i)
		{							
			Positions[i] = Positions[i - 1];
			Positions[i].x += 
				(ImageInstances[i - 1].GetComponent<SpriteRenderer>().sprite.bounds.size.x + 
				 ImageInstances[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x) / 2;
			
			Positions[i].z = -5;
			ImageInstances[i].transform.position = Positions[i];
		}
	
	   Time.timeScale = 1.0f;
		
		
		//Вид главной панели	
		float Scale = MainCamera.GetComponent<CameraController>().GetWidth() / 
					  Background.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
		// Scale makes the background sprite span the camera width: a camera width of 10 and a
		// background of 5 give 2.
		MainControls.transform.localScale = new Vector3(Scale, Scale, 1f);
		
		Vector3 P = Price.transform.position;
		// D is the negated offset of Price from the background's left edge, and applying it to the
		// camera's left edge keeps that offset. Example: background 8 and x -3 give D -1, then a
		// camera width of 10 gives x -4.
		float D = -(Background.GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2) - P.x;
		P.x = -(MainCamera.GetComponent<CameraController>().GetWidth() / 2) - D;
		Price.transform.position = P;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Возрат в главное меню
		if (Input.GetKey(KeyCode.Escape))
		{	
			Application.LoadLevel("MainMenu");
		}
	}
	
	private void ChangePosition(Vector3 delta)
	{						
		for (int i = 0; i < ImageInstances.Length; ++i)
		{			
			Positions[i].x += delta.x;
			ImageInstances[i].transform.position = Positions[i];
		}
	}

    private void ChangePosition(float delta)
    {
        for (int i = 0; i < ImageInstances.Length; ++i)
        {
            Positions[i].x += delta;
            ImageInstances[i].transform.position = Positions[i];
        }
    }
	
	/// <summary>
	/// Price and descriptions come from CurrentCar; Index only decides the zero-price case, and
	/// every caller passes CurrentCar.
	/// </summary>
	private void ChangePriceView(int Index)
	{
			int CurrentMoney = CarProvider.GetComponent<MainCarProviderScript>().GetPrice(CurrentCar);
			
			Description_1.GetComponent<TextMesh>().text = 
				CarProvider.GetComponent<MainCarProviderScript>().GetDescription_1(CurrentCar);
			
			Description_2.GetComponent<TextMesh>().text = 
				CarProvider.GetComponent<MainCarProviderScript>().GetDescription_2(CurrentCar);
	
			// A zero price hides the price text. The button then offers SELECT, or it is switched
			// off in the Disable state when this car is already the engine's current one.
			if (CurrentMoney == 0)
			{
				PriceView.GetComponent<MeshRenderer>().enabled = false;
				if (Index != GameEngine.GetCurrentCar())
				{
					BuyButton.GetComponentInChildren<SpriteRenderer>().enabled = true;
					BuyButton.GetComponentInChildren<MeshRenderer>().enabled = true;
					BuyButton.GetComponent<BuyButton>().enabled = true;
					
					BuyButton.GetComponent<BuyButton>().SetText("SELECT");
					
					CurrentButtonState = BuyButtonState.Select;
				}
						
				else
				{
					BuyButton.GetComponent<BuyButton>().Enabled(false);
					CurrentButtonState = BuyButtonState.Disable;
				}
			}
			
			else
			{
				PriceView.GetComponent<MeshRenderer>().enabled = true;
				
				PriceView.GetComponent<TextMesh>().text = "$ " + CurrentMoney.ToString();
				
				BuyButton.GetComponentInChildren<SpriteRenderer>().enabled = true;
				BuyButton.GetComponentInChildren<MeshRenderer>().enabled = true;
				BuyButton.GetComponent<BuyButton>().enabled = true;
				
				BuyButton.GetComponent<BuyButton>().SetText("BUY");		
				
				CurrentButtonState = BuyButtonState.Buy;
			}
	}

    /// <summary>
    /// Select makes the centred car current, and the refresh then disables the button. Buy spends
    /// the price only when the money covers it, then unlocks the car and refreshes; too little
    /// money, or the Disable state, does nothing.
    /// </summary>
    public void BuyCallback()
    {
        switch (CurrentButtonState)
        {
            case BuyButtonState.Select:
                GameEngine.SetCurrentCar(CurrentCar);
                ChangePriceView(CurrentCar);
                break;

            case BuyButtonState.Buy:

                if (CarProvider.GetComponent<MainCarProviderScript>().GetPrice(CurrentCar) <= GameEngine.GetMoney())
                {
                    GameEngine.ChangeMoney(-CarProvider.GetComponent<MainCarProviderScript>().GetPrice(CurrentCar));
                    MoneyLabel.GetComponent<TextMesh>().text = GameEngine.GetMoney().ToString();

					CarProvider.GetComponent<MainCarProviderScript>().Unlock(CurrentCar);

                    ChangePriceView(CurrentCar);
                }
                break;
        }
    }

	/// <summary>
	/// At car 0 it only switches the left button off, so that button goes off on a press made at
	/// the first car.
	/// </summary>
	public void LeftButtonCallback()
	{
		if (CurrentCar <= 0)
		{
			LeftButton.GetComponent<LeftButtonScript>().Enabled(false);
			return;
		}
		
		else if (CurrentCar >= ImageInstances.Length - 1)
		{
			RightButton.GetComponent<RightButtonScript>().Enabled(false);
		}
		
		RightButton.GetComponent<RightButtonScript>().Enabled(true);
		
		// Shifting by the current width is only exact for equal widths, so the check below puts
		// the new car at exactly x = 0. With widths 4 and 2 and car 1 centred, car 0 moves from -3
		// to -1 and then by +1 to 0.
		ChangePosition(ImageInstances[CurrentCar].GetComponent<SpriteRenderer>().sprite.bounds.size.x);
		--CurrentCar;
         
        ChangePriceView(CurrentCar);
		
		if (Positions[CurrentCar].x != 0)
		{
			ChangePosition(-Positions[CurrentCar].x);
		}
	}

	/// <summary>
	/// Mirror of LeftButtonCallback: at the last car it only turns the right button off; otherwise
	/// it shifts the strip left, advances, refreshes and recentres.
	/// </summary>
	public void RightButtonCallback() 
	{
		if (CurrentCar >= ImageInstances.Length - 1)
		{
			RightButton.GetComponent<RightButtonScript>().Enabled(false);
			return;
		}
		
		else if (CurrentCar <= 0)
		{
			LeftButton.GetComponent<LeftButtonScript>().Enabled(false);
		}
		
		LeftButton.GetComponent<LeftButtonScript>().Enabled(true);
		
		
		ChangePosition(-ImageInstances[CurrentCar].GetComponent<SpriteRenderer>().sprite.bounds.size.x);
		++CurrentCar;
        
		ChangePriceView(CurrentCar);
		
		if (Positions[CurrentCar].x != 0)
		{
			ChangePosition(-Positions[CurrentCar].x);
		}
	}
}
