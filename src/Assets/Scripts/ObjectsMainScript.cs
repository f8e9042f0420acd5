/*
 * Base for road objects that other code enables, positions and disables. Init caches the screen
 * size and finds MainScript and ParametersProviderScript by tag, then starts the object hidden.
 * ObjectSize, IsEnemy, Persistance and Frags are protected fields for subclasses to fill.
 * WeaponDetection tests whether the aim is inside the object's hit box and, while firing, builds
 * up Damage by deltaTime until Persistance is reached. It then awards frags and adjusts the game
 * speed through the parameters provider.
 */
using UnityEngine;

public class ObjectsMainScript : MonoBehaviour {

    public float AddedSpeed;
    public int CharacterType;
    public bool IsRightDirection;

    protected float ScreenWidth;
    protected float ScreenHeight;
    protected bool Enabled;
    protected Vector3 ObjectSize;
    protected MainScript Main;

    public bool DeadFlag;

    protected bool IsEnemy;
    protected float Damage;

    protected float Persistance;
    protected float Frags;
    protected float MyDamage;

    protected ParametersProviderScript Parameters;


	// Use this for initialization
	void Start () {
	
	}

    public virtual void Init()
    {
        CameraController MainCamera = Camera.main.GetComponent<CameraController>();
        Main = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<MainScript>();
        Parameters = GameObject.FindGameObjectWithTag("ParametersProvider").GetComponent<ParametersProviderScript>();

        ScreenWidth = MainCamera.GetWidth();
        ScreenHeight = MainCamera.GetHeight();
        
        Enabled = false;
        this.GetComponent<SpriteRenderer>().enabled = false;
    }

    public virtual void Enable()
    {
        Enabled = true;
        DeadFlag = false;
        Damage = 0;
    }

    /// <summary>
    /// An enemy leaving while still alive breaks the kill streak: DecrementSpeed lowers the speed
    /// one step and resets the counter.
    /// </summary>
    public virtual void Disable()
    {
        Enabled = false;
        if ((IsEnemy) && (!DeadFlag))
        {
            Parameters.DecrementSpeed();
        }
    }

    public virtual void SetPosition(Vector3 Position, bool Move = true)
    {
        if (Move)
        {
            this.transform.position = Position;
        }
    }

    public virtual Vector3 GetSize()
    {
        return ObjectSize;
    }

    public virtual bool IsEnabled()
    {
        return Enabled;
    }

    public virtual void SetScale(float scale)
    {
        this.transform.localScale = new Vector3(scale, scale, 1);
    }

    public bool WeaponDetection()
    {
        // The hit box spans ±Accuracy·width/4 across, and from Accuracy·height/2 below to
        // Accuracy·height above the position. For Accuracy 1, size (2,1) at the origin, x runs
        // -0.5..0.5 and y -0.5..1.
        if ((MainScript.WeaponController.Position.x >= this.transform.position.x - MainScript.CurrentWeaponInstance.GetComponent<WeaponScript>().Accuracy * ObjectSize.x / 4)
            && (MainScript.WeaponController.Position.x <= this.transform.position.x + MainScript.CurrentWeaponInstance.GetComponent<WeaponScript>().Accuracy * ObjectSize.x / 4)
            && (MainScript.WeaponController.Position.y >= this.transform.position.y - MainScript.CurrentWeaponInstance.GetComponent<WeaponScript>().Accuracy * ObjectSize.y / 2)
            && (MainScript.WeaponController.Position.y <= this.transform.position.y + MainScript.CurrentWeaponInstance.GetComponent<WeaponScript>().Accuracy * ObjectSize.y)
        )
        {
            if (IsEnemy)
            {
                MainScript.WeaponController.OnEnemy();
            }
            else
            {    
                MainScript.WeaponController.OnCivilian(); 
            }

            if (MainScript.WeaponController.IsShot)
            {
                // Weapon Damage acts per second of firing, e.g. 10 against Persistance 5 kills
                // after 0.5 s. The method returns true only while firing on target.
                Damage += Time.deltaTime * MainScript.CurrentWeaponInstance.GetComponent<WeaponScript>().Damage;
                if (Damage >= Persistance)
                {
                    DeadFlag = true;
                    // An enemy kill scales frags by MainSpeed/DefaultSpeed, e.g. 12/10 gives 1.2×.
                    // A civilian kill gives unscaled Frags, resets the streak and sets
                    // PoliceActivate.
                    if (IsEnemy)
                    {
                        Parameters.IncrementSpeed();
                        Main.ChangeFrags(Frags * Parameters.MainSpeed / Parameters.DefaultSpeed);
                    }
                    else
                    {
                        Parameters.DecrementSpeed();
                        Main.ChangeFrags(Frags);
                        Parameters.PoliceActivate = true;
                    }
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Kills the object outside any weapon check, with the same streak and reward as an enemy kill.
    /// </summary>
    public void ExciteDeath()
    {
        DeadFlag = true;
        Parameters.IncrementSpeed();
        Main.ChangeFrags(Frags * Parameters.MainSpeed / Parameters.DefaultSpeed);
    }
}
