/*
 * Non-enemy character that takes its persistence and frags from Parameters by CharacterType. When
 * weapon detection kills it, it bleeds and plays its sound.
 */
using UnityEngine;

public class CivilianController : CharacterScript
{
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

        IsEnemy = false;

        // Types other than 0 and 1 keep the inherited values.
        switch (CharacterType)
        {
        case 0:
            Persistance = Parameters.FirstCivilianPersistance;
            Frags       = Parameters.FirstCivilianFrags;
            break;
        case 1:
            Persistance = Parameters.SecondCivilianPersistance;
            Frags       = Parameters.SecondCivilianFrags;
            break;
        }
    }
    public override void SetPosition(Vector3 Position, bool Move = true)
    {
        if(Enabled == false)
            return;

        base.SetPosition(Position, true);

        if(DeadFlag == true)
            return;

        WeaponDetection();

        // Checked again after WeaponDetection, so blood and sound start only on the call where it
        // dies.
        if(DeadFlag == true)
        {   
            Blood.GetComponent<BloodScript>().Enable();

            if(GameEngine.GetSoundEnabled() == true)
                GetComponent<AudioSource>().Play();
        }
    }
}
