/*
 * A breakable box enemy, sized by its inspector Size, that checks for weapon hits while being
 * positioned and plays a crash animation when killed. OnCrash hides it and, on its first crash,
 * usually drops a random bonus.
 */
using UnityEngine;

public class BoxController : ObjectsMainScript {
	
	public Vector3 Size;
    public Vector3 DefaultPosition;
    public float Scale = 1.0f;

    private BonusProviderScript BonusScript;
    private GameObject BonusProvider;
    private Vector3 BonusPosition;
    private bool CrashFlag;
    
    void Awake () {
        Init();
    }

    // Use this for initialization
    void Start()
    {
        Init();
        BonusProvider = GameObject.FindGameObjectWithTag("BonusProvider");
        BonusScript = BonusProvider.GetComponent<BonusProviderScript>();
        CrashFlag = false;

        IsEnemy = true;
    }

    public override void Init()
    {
        base.Init();

        ObjectSize = Size;
    }

    public override void Enable()
    {
        // The guard makes repeated Enable calls do nothing, so the animator is reset only when the
        // box actually turns on; Disable is guarded the same way.
        if ( Enabled ) 
            return;

        base.Enable();
        GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<Animator>().SetBool ("IsCrash", false);
    }

    public override void Disable()
    {
        if ( !Enabled ) 
            return;

        base.Disable();
        GetComponent<SpriteRenderer> ().enabled = false;
        // Clearing CrashFlag lets a reused box drop a bonus again.
        CrashFlag = false;
    }

    public override void SetPosition(Vector3 Position, bool Move = true)
    {
        if ( !Enabled ) 
            return;
        	
        Vector3 NewPos = DefaultPosition + Position;
        base.SetPosition(NewPos);

        if ( DeadFlag )
            return;
        
        WeaponDetection();

        // Only the call that first kills the box sets IsCrash, since dead boxes return above.
        if ( DeadFlag ) 
            GetComponent<Animator>().SetBool ("IsCrash", true);
    }

    public override void SetScale(float scale)
    {
        base.SetScale(scale * Scale);
    }

    public void OnCrash()
    {
        if ( !Enabled ) 
            return;

        GetComponent<SpriteRenderer>().enabled = false;

        if ( !CrashFlag ) {
            CrashFlag = true;
            // Range(0,100) above 90 means 91–99, so 9 in 100 crashes drop nothing and the other 91
            // spawn a bonus at z = -12.
            if ( Random.Range(0, 100) > 90 )
                return;
            BonusPosition = transform.position;
            BonusPosition.z = -12;
            BonusScript.GetAll(BonusPosition, transform.rotation);
        }
    }
}
