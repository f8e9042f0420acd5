/*
 * Runs the weapon shop: weapon images sit in a horizontal strip with a price label at each image's
 * x, and the backgrounds scroll with them. A mouse or touch drag moves the strip, and on release
 * it snaps the nearest weapon to x = 0. ChangePriceView fills the shared descriptions and buy
 * button for one weapon, UpdatePriceView rewrites every price label, and ChangePosition moves
 * everything after refreshing the labels. The buy button reaches BuyCallback by message, and
 * CurrentButtonState decides what that does.
 */
using UnityEngine;

public class GunShopScript : MonoBehaviour 
{
	public GameObject MoneyLabel;
    public GameObject BuyButton;
	
	/// <summary>
	/// Indexed by weapon number, so it needs at least as many entries as there are weapon
	/// prototypes.
	/// </summary>
	public GameObject[] PriceView;
	
	public GameObject Description_1;
	public GameObject Description_2;
	public GameObject Description_3;
	
	public GameObject[] Backgrounds;
	
	public GameObject MainControls;
	
	public GameObject Price;
	
	protected Vector3 Position;
	protected bool Tap;
	protected bool NewTouch;
	protected bool Correction;	
	
	protected Camera MainCamera;
	
	public GameObject WeaponProvider;
	
	/// <summary>
	/// Cached per weapon; after Start only x changes, through ChangePosition.
	/// </summary>
	private Vector3[] Positions;
	private Vector3[] LabelPositions;
	private GameObject[] ImageInstances;
	
	private Vector3 LastPosition;
	
	private int CurrentWeapon;
    private BuyButtonState CurrentButtonState;
	
	// Use this for initialization
	void Start () 
	{	
		MoneyLabel.GetComponent<TextMesh>().text = GameEngine.GetMoney().ToString();
		
		MainCamera = Camera.main;
		
		NewTouch = true;
		Correction = false;		
			
		Positions = new Vector3[WeaponProvider.GetComponent<WeaponProviderScript>().WeaponPrototypes.Length];
		LabelPositions = new Vector3[WeaponProvider.GetComponent<WeaponProviderScript>().WeaponPrototypes.Length];
		ImageInstances = new GameObject[Positions.Length];
		
		for (int i = 0; i < Positions.Length; ++i)
		{
			ImageInstances[i] = WeaponProvider.GetComponent<WeaponProviderScript>().GetImage(i);
		}
		
		Positions[0] = this.transform.position;
		// The label keeps its own y and z but takes the image's x.
		LabelPositions[0] = PriceView[0].transform.position;
		LabelPositions[0].x = Positions[0].x;
		PriceView[0].transform.position = LabelPositions[0];
		Positions[0].z = -5;
		ImageInstances[0].transform.position = Positions[0];
		
		ChangePriceView(0);
						
		for (int i = 1; i < ImageInstances.Length; ++i)
		{							
			Positions[i] = Positions[i - 1];
			Positions[i].x += 
				(ImageInstances[i - 1].GetComponent<SpriteRenderer>().sprite.bounds.size.x + 
				 ImageInstances[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x) / 2;
			
			Positions[i].z = -5;
			ImageInstances[i].transform.position = Positions[i];
			
			LabelPositions[i] = PriceView[i].transform.position;
			LabelPositions[i].x = Positions[i].x;
			PriceView[i].transform.position = LabelPositions[i];
			
			// Cost is read for CurrentWeapon, still 0 here, so each label first gets weapon 0's
			// cost. UpdatePriceView below rewrites every label with its own cost, and the last
			// call puts the panel back on weapon 0.
			ChangePriceView(i);
		}	
		
		UpdatePriceView();		
        ChangePriceView(CurrentWeapon);
	
	   Time.timeScale = 1.0f;

		//Вид главной панели	
		float Scale = MainCamera.GetComponent<CameraController>().GetWidth() / 
					  Backgrounds[0].GetComponent<SpriteRenderer>().sprite.bounds.size.x;
		// MainControls scales so Backgrounds[0] spans the camera width; Price then keeps its
		// offset from the left edge, re-measured from the camera's left edge.
		MainControls.transform.localScale = new Vector3(Scale, Scale, 1f);
		
		Vector3 P = Price.transform.position;
		float D = -(Backgrounds[0].GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2) - P.x;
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
		//Если получили ткач
		Tap = false;
		Position = MainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		
		//Если прижали кнопку
		if (Input.GetMouseButton(0))
		{							
			// Correction stays true after release, so the first frame without the button held can
			// snap.
			Tap = true;
			Correction = true;
			
			//Если новый ткач, сохраняем координаты
			if (NewTouch)
			{				
				// On the first held frame the delta is zero, so a new touch does not jump the
				// strip by its distance from the last one.
				LastPosition = Position;
			}
			
			// Меняем координаты
			ChangePosition(Position - LastPosition);
			
			LastPosition = Position;
		}
		
		// NewTouch is true on every frame without the button held, so the next press starts a
		// fresh drag.
		NewTouch = !Tap;
		
		//Если кнопка только что отпущена, выключаем корректировку, выбираем ближайший элемент и сдвигаем его в центр.
		if ((NewTouch) & (Correction))
		{
			Correction = false;
			// Only weapons within 100 units of x = 0 can win; if none is, CurrentWeapon keeps its
			// value and is recentred anyway. Example: x values of -1.5 and 2.5 pick the first and
			// shift everything by +1.5.
			float delta = 100;
			for (int i = 0; i < ImageInstances.Length; ++i)
			{
				if (Mathf.Abs(Positions[i].x) < delta)
				{
					CurrentWeapon = i;
					delta = Mathf.Abs(Positions[i].x);
				}
			}
			
			Vector3 Pos = Positions[CurrentWeapon];
			Pos.x = -Pos.x;
			
			ChangePosition(Pos);
			
			ChangePriceView(CurrentWeapon);
		}
	}
	
	/// <summary>
	/// Only delta.x is used. Labels are refreshed from current prices first; then images, labels
	/// and every background move by the same x, with background positions read from their
	/// transforms.
	/// </summary>
	private void ChangePosition(Vector3 delta)
	{		
		UpdatePriceView();
		
		for (int i = 0; i < ImageInstances.Length; ++i)
		{			
			Positions[i].x += delta.x;
			LabelPositions[i].x += delta.x;
			ImageInstances[i].transform.position = Positions[i];
			PriceView[i].transform.position = LabelPositions[i];
		}
		
		for (int i = 0; i < Backgrounds.Length; ++i)
		{
			Vector3 Pos = Backgrounds[i].transform.position;
			Pos.x += delta.x;
			Backgrounds[i].transform.position = Pos;
		}
	}
	
	/// <summary>
	/// Descriptions and the label follow Index, while the cost follows CurrentWeapon; the two agree
	/// for every call made after Start's layout loop.
	/// </summary>
	private void ChangePriceView(int Index)
	{
		
			Description_1.GetComponent<TextMesh>().text = 
				WeaponProvider.GetComponent<WeaponProviderScript>().WeaponPrototypes[Index].GetComponent<WeaponScript>().Name;
			
			Description_2.GetComponent<TextMesh>().text = 
				WeaponProvider.GetComponent<WeaponProviderScript>().WeaponPrototypes[Index].GetComponent<WeaponScript>().Description1;
			
			Description_3.GetComponent<TextMesh>().text = 
				WeaponProvider.GetComponent<WeaponProviderScript>().WeaponPrototypes[Index].GetComponent<WeaponScript>().Description2;
	
			int Cost = WeaponProvider.GetComponent<WeaponProviderScript>().GetPrice(CurrentWeapon);
			
			// Zero cost hides this weapon's label. SELECT is offered unless the weapon is already
			// the engine's current one, in which case the button is disabled.
			if (Cost == 0)
			{
				PriceView[Index].GetComponent<SpriteRenderer>().enabled = false;
				PriceView[Index].GetComponentInChildren<MeshRenderer>().enabled = false;
				
				if (Index != GameEngine.GetCurrentWeapon())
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
				PriceView[Index].GetComponent<SpriteRenderer>().enabled = true;
				
				PriceView[Index].GetComponentInChildren<TextMesh>().text = Cost.ToString();
				PriceView[Index].GetComponentInChildren<MeshRenderer>().enabled = true;
				
				BuyButton.GetComponentInChildren<SpriteRenderer>().enabled = true;
				BuyButton.GetComponentInChildren<MeshRenderer>().enabled = true;
				BuyButton.GetComponent<BuyButton>().enabled = true;
				
				BuyButton.GetComponent<BuyButton>().SetText("BUY");		
				
				CurrentButtonState = BuyButtonState.Buy;
			}
		
	}
	
	/// <summary>
	/// Sets every label from its own weapon's price, and hides both sprite and text when the price
	/// is zero.
	/// </summary>
	private void UpdatePriceView()
	{
		for (int i = 0; i < ImageInstances.Length; ++i)
		{
			int Cost = WeaponProvider.GetComponent<WeaponProviderScript>().GetPrice(i);					
			
			if (Cost == 0)
			{
				PriceView[i].GetComponent<SpriteRenderer>().enabled = false;
				PriceView[i].GetComponentInChildren<MeshRenderer>().enabled = false;		
			}	
				
			else
			{
				PriceView[i].GetComponent<SpriteRenderer>().enabled = true;
				PriceView[i].GetComponentInChildren<TextMesh>().text = Cost.ToString();
				PriceView[i].GetComponentInChildren<MeshRenderer>().enabled = true;
			}
		}
	}

    /// <summary>
    /// Select makes the centred weapon current and refreshes, which disables the button. Buy
    /// deducts the price only when the money covers it, then unlocks and refreshes.
    /// </summary>
    public void BuyCallback()
    {
        switch (CurrentButtonState)
        {
            case BuyButtonState.Select:
                GameEngine.SetCurrentWeapon(CurrentWeapon);
                ChangePriceView(CurrentWeapon);
                break;

            case BuyButtonState.Buy:

                if (WeaponProvider.GetComponent<WeaponProviderScript>().GetPrice(CurrentWeapon) <= GameEngine.GetMoney())
                {
                    GameEngine.ChangeMoney(-WeaponProvider.GetComponent<WeaponProviderScript>().GetPrice(CurrentWeapon));
                    MoneyLabel.GetComponent<TextMesh>().text = GameEngine.GetMoney().ToString();

					WeaponProvider.GetComponent<WeaponProviderScript>().Unlock(CurrentWeapon);

            
                    ChangePriceView(CurrentWeapon);
                }
                break;
        }
    }
}
