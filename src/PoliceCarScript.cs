/*
 * Uses the police-car parameters whatever its CharacterType, and re-reads
 * Parameters.PoliceActivate on every SetPosition to decide whether it counts as an enemy.
 */
using UnityEngine;

public class PoliceCarScript : CarWithEnemyController
{
    public override void Init()
    {
        base.Init();

        Persistance = Parameters.PoliceCarPersistance;
        Frags       = Parameters.PoliceCarFrags;
        MyDamage    = Parameters.PoliceCarDamage;
    }

    public override void SetPosition(Vector3 Position, bool Move = true)
    {
        // Only an enemy once the police are called
        IsEnemy = Parameters.PoliceActivate;

        base.SetPosition(Position, Move);
    }
}
