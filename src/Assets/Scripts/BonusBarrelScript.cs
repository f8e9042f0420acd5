/*
 * An explosive barrel enemy that checks for a weapon hit each time it is positioned, and starts
 * its explosion animation and sound on the hit that kills it. When AnimationComplete runs, the
 * barrel disables itself and kills every enabled object tagged Enemy, Car or PoliceCar, also
 * turning on blood for the plain enemies.
 */
using UnityEngine;

public class BonusBarrelScript : ObjectsMainScript {

    public Vector3 Position;
    public Vector3 Size;
    public Vector3 DefaultPosition; 
    public float Scale = 1.0f;
    
    void Awake () {
        Init();
    }

	// Use this for initialization
	void Start () {
        Init();
	}

    public override void Init()
    {
        base.Init();
        ObjectSize = GetComponent<SpriteRenderer>().sprite.bounds.size;
        IsEnemy = true;
    }

    public override void Enable()
    {
        base.Enable();
        GetComponent<SpriteRenderer>().enabled = true;
        // Resetting the animator flag keeps a reused barrel from replaying its explosion when it
        // is shown again.
        GetComponent<Animator>().SetBool("Explosion", false);
    }

    public override void Disable()
    {
        base.Disable();
        GetComponent<SpriteRenderer>().enabled = false;
    }

    public override void SetPosition(Vector3 Position, bool Move = true)
    {
        if ( !Enabled ) 
            return;

        Vector3 NewPos = DefaultPosition + Position;
        base.SetPosition(NewPos);

        // Dead barrels skip detection, so the explosion below starts only on the call where
        // WeaponDetection first sets DeadFlag.
        if ( DeadFlag )
            return;

        WeaponDetection();

        if ( DeadFlag ) {
            GetComponent<Animator> ().SetBool ("Explosion", true);
            if ( GameEngine.GetSoundEnabled() )
                GetComponent<AudioSource>().Play();
        }
    }

    public override void SetScale(float scale)
    {
        base.SetScale(scale * Scale);
    }	

    public void AnimationComplete()
    {
        Disable();

        GameObject[] go = GameObject.FindGameObjectsWithTag("Enemy");
        foreach(GameObject elem in go) {
            // Objects that carry the tag but lack the controller, or are already disabled, are
            // skipped.
            EnemyController1 Temp = elem.GetComponent<EnemyController1>();
            if ( Temp != null && Temp.IsEnabled()) {
                Temp.ExciteDeath();
                Temp.Blood.GetComponent<BloodScript>().Enable();
            }
        }

        go = GameObject.FindGameObjectsWithTag("Car");
        foreach(GameObject elem in go) {
            CarWithEnemyController Temp = elem.GetComponent<CarWithEnemyController>();
            if ( Temp != null && Temp.IsEnabled()) {
                Temp.ExciteDeath();
            }
        }

        go = GameObject.FindGameObjectsWithTag("PoliceCar");
        foreach(GameObject elem in go) {
            PoliceCarScript Temp = elem.GetComponent<PoliceCarScript>();
            if ( Temp.IsEnabled()) {
                Temp.ExciteDeath();
            }
        }
    }
}
