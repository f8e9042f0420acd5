/*
 * Scene controller that wires up gameplay. Awake resets GameEngine, spawns the car and weapon
 * providers, selects the saved weapon and car, and hands GameEngine the dialog and blood prefabs.
 * Start finds the bonus provider, records the health bar's full scale and fits the controls to the
 * camera width. Other scripts call the Change methods, which apply bonus factors, update
 * GameEngine and refresh the labels and the health bar. Static fields expose the current car,
 * weapon and weapon controller to GameEngine and ObjectsMainScript.
 */
using UnityEngine;

public class MainScript : MonoBehaviour {

    public GameObject MoneyLabel;
    public GameObject FragsLabel;

    public GameObject HealthIndicator;
    private Vector3 HealthScale;
    private Vector3 DefaultScale;
    private float DefaultHealth;

    private BonusProviderScript BonusProvider;

    public GameObject Dialog;

    public GameObject Blood;
    public GameObject MainControls;
    public GameObject Background;

    public GameObject MainCarProviderPrototype;
    private static GameObject MainCarProvider;
    public static GameObject CurrentMainCarInstance;
    public static MainCarProviderScript CurrentMainCarScript;

    public GameObject WeaponProviderPrototype;
    private static GameObject WeaponProvider;
    public static GameObject CurrentWeaponInstance;
    public static WeaponScript CurrentWeaponScript;
    public static WeaponController1 WeaponController;


    protected Camera MainCamera;

	void Awake()
    {
        // Runs first so the session counters are zero and the following getters read freshly
        // loaded prefs.
        GameEngine.RestoreDefaults();

        MoneyLabel.GetComponent<TextMesh>().text = GameEngine.GetCurrentMoney().ToString();

        MainCarProvider = (GameObject)Instantiate(
                MainCarProviderPrototype,
                this.transform.position,
                this.transform.rotation
            );

        WeaponProvider = (GameObject)Instantiate(
                WeaponProviderPrototype,
                this.transform.position,
                this.transform.rotation
            );

        // This call must come before WeaponController is read, because the weapon provider creates
        // its controller on its first SetWeapon.
        SetWeapon(GameEngine.GetCurrentWeapon());
        WeaponController = WeaponProvider.GetComponent<WeaponProviderScript>().WeaponController;

        CurrentMainCarInstance = MainCarProvider.GetComponent<MainCarProviderScript>().SetMainCar(GameEngine.GetCurrentCar());
        
        



        // GameEngine.ChangeHealth instantiates these prefabs, so they must be set before any
        // damage arrives.
        GameEngine.Dialog = this.Dialog;
        GameEngine.Blood = this.Blood;

        // Time.timeScale is global in Unity, so a value left by an earlier scene would otherwise
        // carry over.
        Time.timeScale = 1;

        this.GetComponent<AudioSource>().enabled = GameEngine.GetSoundEnabled();
        
	}

    void Start()
    {
        BonusProvider = GameObject.FindGameObjectWithTag("BonusProvider").GetComponent<BonusProviderScript>();

        HealthScale = HealthIndicator.GetComponent<SpriteRenderer>().renderer.transform.localScale;
        // Keeps the full-health scale, which later health updates multiply by the current health.
        DefaultScale = HealthScale;

        DefaultHealth = GameEngine.GetHealth();

        WeaponController.EnableWeapon(true);

        MainCamera = Camera.main;
        float width = MainCamera.GetComponent<CameraController>().GetWidth();
        float size = Background.GetComponent<SpriteRenderer>().sprite.bounds.size.x;

        // Uniform scale that makes the background sprite's width match the camera width, e.g.
        // width 10 and sprite 5 give 2.
        MainControls.transform.localScale = new Vector3(width / size, width / size, 1);
    }

	public void ChangeMoney(int delta)
    {
        // The bonus factor is applied before the cast truncates, e.g. 15 × 1.5 = 22.5 adds 22.
        GameEngine.ChangeMoney((int)(delta * BonusProvider.MoneyFactor));
        MoneyLabel.GetComponent<TextMesh>().text = GameEngine.GetCurrentMoney().ToString();
    }

    public void	ChangeFrags(float delta)
    {
        GameEngine.ChangeFrags(delta * BonusProvider.FragFactor);
        FragsLabel.GetComponent<TextMesh>().text = GameEngine.GetCurrentFrags().ToString();
    }

    public void ChangeHealth(float delta)
    {
        GameEngine.ChangeHealth(delta);
        HealthScale = DefaultScale;
        // Health runs from 0 to 1, so 0.4 health draws the bar at 40% of full width.
        HealthScale.x = HealthScale.x * GameEngine.GetHealth();
        HealthIndicator.GetComponent<SpriteRenderer>().renderer.transform.localScale = HealthScale;
    }

    /// <summary>
    /// percent is a fraction of full health, e.g. 0.25 restores a quarter. A positive amount is not
    /// scaled by the car's Persistance.
    /// </summary>
    public void AddHealth(float percent)
    {
        GameEngine.ChangeHealth(GameEngine.DefaultHealth * percent);
        HealthScale = DefaultScale;
        HealthScale.x = HealthScale.x * GameEngine.GetHealth();
        HealthIndicator.GetComponent<SpriteRenderer>().renderer.transform.localScale = HealthScale;
    }

    public void SetWeapon(int Index)
    {
        CurrentWeaponInstance = WeaponProvider.GetComponent<WeaponProviderScript>().SetWeapon(Index);
        CurrentWeaponScript = CurrentWeaponInstance.GetComponent<WeaponScript>();
    }
}
