/*
 * Enemy character that hurts the player while near the screen centre, dies through weapon
 * detection, and may drop money a short time after its blood finishes.
 */
using UnityEngine;

public class EnemyController1 : CharacterScript
{
    private BonusProviderScript BonusScript;
    private GameObject          BonusProvider;
    private int                 BonusCounter;
    private Vector3             BonusPosition;

    void Awake()
    {
        Init();
    }
    void Start()
    {
        Init();
    }
    public override void Init()
    {
        base.Init();

        BonusProvider = GameObject.FindGameObjectWithTag("BonusProvider");
        BonusScript = (BonusProviderScript)BonusProvider.GetComponent(typeof (BonusProviderScript));
        BonusCounter = 0;

        IsEnemy = true;

        switch (CharacterType)
        {
        case 0:
            Persistance = Parameters.FirstEnemyPersistance;
            Frags       = Parameters.FirstEnemyFrags;
            MyDamage    = Parameters.FirstEnemyDamage;
            break;
        case 1:
            Persistance = Parameters.SecondEnemyPersistance;
            Frags       = Parameters.SecondEnemyFrags;
            MyDamage    = Parameters.SecondEnemyDamage;
            break;
        }
    }
    public override void Enable()
    {
        base.Enable();

        GetComponent<Animator>().SetBool("IsVisible", true);

        BonusCounter = 0;
    }
    public override void Disable()
    {
        // Repeated Disable calls return early and leave the Animator alone.
        if(Enabled == false)
            return;

        base.Disable();

        GetComponent<Animator>().SetBool("IsVisible", false);
    }

    public override void SetPosition(Vector3 Position, bool Move = true)
    {
        if(Enabled == false)
            return;

        // BonusCounter starts once the blood is Complete and, while it stays so, rises by two per
        // call: 1 after the first complete call, then 2 and 3, 4 and 5, and so on. The check below
        // therefore sees 20 exactly once, ten calls later.
        if(BonusCounter != 0)
            BonusCounter++;

        if(BonusCounter == 20)
        {
            BonusPosition = Position;
            BonusPosition.z = -12;

            switch (CharacterType)
            {
            case 0:
                // Random.Range(0, 100) draws 0 to 99. Type 0 drops middle money on 0 to 30, 31
                // percent of the time; type 1 drops small money on 0 to 40, 41 percent of the
                // time.
                if(Random.Range(0, 100) > 30)
                    break;

                BonusScript.GetMiddleMoney(BonusPosition, transform.rotation);
                break;

            case 1:
                if(Random.Range(0, 100) > 40)
                    break;

                BonusScript.GetSmallMoney(BonusPosition, transform.rotation);
                break;
            }
        }

        base.SetPosition(Position, Move);

        if(Blood.GetComponent<BloodScript>().Complete == true)
            BonusCounter++;

        if(DeadFlag == true)
            return;

        bool Activate = false;
        // Inside the middle third of the screen width the enemy is active and drains health at
        // MyDamage per second.
        if(Position.x > -ScreenWidth/3 && Position.x < ScreenWidth/3)
        {
            Activate = true;
            Main.ChangeHealth(MyDamage*Time.deltaTime);
        }

        GetComponent<Animator>().SetBool("IsActive", Activate);

        WeaponDetection();

        if(DeadFlag == true)
        {   
            Blood.GetComponent<BloodScript>().Enable();

            if(GameEngine.GetSoundEnabled() == true)
                GetComponent<AudioSource>().Play();
        }
    }
}
