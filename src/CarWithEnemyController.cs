/*
 * Drives an enemy car. Init reads its sprite size, finds the bonus provider by tag and copies
 * persistence, frags and damage for its CharacterType from Parameters. Each SetPosition call
 * places it at DefaultPosition plus the given offset. While alive and an enemy, it calls
 * Main.ChangeHealth near the screen's centre and runs WeaponDetection. The first call after death
 * starts the explosion, its sound and a possible money bonus. The explosion clip's
 * AnimationComplete then disables the car, and Enable resets it for reuse.
 */
using UnityEngine;

public class CarWithEnemyController : ObjectsMainScript
{
    public Vector3 DefaultPosition;
    public float   Scale = 1f;

    private BonusProviderScript BonusScript;
    private bool                Exploded;

    void Awake()
    {
        Init();
    }
    public override void Init()
    {
        base.Init();

        ObjectSize  = GetComponent<SpriteRenderer>().sprite.bounds.size;
        BonusScript = GameObject.FindGameObjectWithTag("BonusProvider").GetComponent<BonusProviderScript>();

        IsEnemy = true;

        // A CharacterType outside 0 to 4 matches no case, so whatever base.Init left stays in
        // place.
        switch (CharacterType)
        {
        case 0:
            Persistance = Parameters.FirstCarPersistance;
            Frags       = Parameters.FirstCarFrags;
            MyDamage    = Parameters.FirstCarDamage;
            break;
        case 1:
            Persistance = Parameters.SecondCarPersistance;
            Frags       = Parameters.SecondCarFrags;
            MyDamage    = Parameters.SecondCarDamage;
            break;
        case 2:
            Persistance = Parameters.ThirdCarPersistance;
            Frags       = Parameters.ThirdCarFrags;
            MyDamage    = Parameters.ThirdCarDamage;
            break;
        case 3:
            Persistance = Parameters.PoliceCarPersistance;
            Frags       = Parameters.PoliceCarFrags;
            MyDamage    = Parameters.PoliceCarDamage;
            break;
        case 4:
            Persistance = Parameters.FiveCarPersistance;
            Frags       = Parameters.FiveCarFrags;
            MyDamage    = Parameters.FiveCarDamage;
            break;
        }
    }
    public override void Enable()
    {
        base.Enable();

        GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<Animator>().SetBool("Explosion", false);

        Exploded = false;
    }
    public override void Disable()
    {
        base.Disable();

        GetComponent<SpriteRenderer>().enabled = false;
    }

    public override void SetPosition(Vector3 Position, bool Move = true)
    {
        if(Enabled == false)
            return;

        base.SetPosition(DefaultPosition + Position, Move);

        if((DeadFlag == false)&&(IsEnemy == true))
        {
            // The test uses the offset alone, before DefaultPosition is added. At a 1/30 s frame,
            // FirstCarDamage -0.002 gives about -0.000067 per call.
            if(Position.x > -ScreenWidth/3 && Position.x < ScreenWidth/3)
                Main.ChangeHealth(MyDamage*Time.deltaTime);

            WeaponDetection();
        }

        if((DeadFlag == true)&&(Exploded == false))
        {
            Exploded = true;

            GetComponent<Animator>().SetBool("Explosion", true);

            if(GameEngine.GetSoundEnabled() == true)
                GetComponent<AudioSource>().Play();

            // Random.Range with ints excludes 100, so 0 to 49 out of 100 gives a 50% chance of a
            // bonus.
            if(Random.Range(0, 100) < 50)
            {
                Vector3 BonusPosition = transform.position;
                BonusPosition.z = -12;
                BonusScript.GetMaxMoney(BonusPosition, transform.rotation);
            }
        }
    }

    public override void SetScale(float scale)
    {
        base.SetScale(scale*Scale);
    }

    // Called by the last frame of the explosion animation
    public void AnimationComplete()
    {
        Disable();
    }
}
