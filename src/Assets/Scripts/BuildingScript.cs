/*
 * A building that carries a pool of enemy objects with it. Init rolls a type for each pool slot
 * and records each slot's starting position; Enable switches on the enemies of non-zero type, and
 * SetPosition moves the building and places each enemy at its recorded offset, fading type 1
 * enemies in while they cross the middle of the screen.
 */
using UnityEngine;

public class BuildingScript : ObjectsMainScript {

    private Vector3[] EnemyPositions;
    public GameObject[] ObjectPool;
    private int[] ObjectTypes;
    private Color[] Colors;
    private Vector3[] PrototypesSize;

	void Awake () {
        Init();
	}

    // Use this for initialization
	void Start () {
	}

    public override void Init()
    {
        base.Init();
        
        // With an empty pool the per-slot arrays stay null, and the loops below run zero times.
        if ( ObjectPool.Length > 0 ) {
            ObjectTypes = new int[ObjectPool.Length];
            EnemyPositions = new Vector3[ObjectPool.Length];
            Colors = new Color[ObjectPool.Length];
            PrototypesSize = new Vector3[ObjectPool.Length];

            for( int idx = 0; idx < ObjectPool.Length; idx++) {
                PrototypesSize[idx] = ObjectPool[idx].GetComponent<SpriteRenderer>().sprite.bounds.size;
                EnemyPositions[idx] = ObjectPool[idx].transform.position;
                ObjectTypes[idx] = 0;
                // 40% of slots reroll evenly into 0, 1 or 2, so type 0 has about a 73% chance and
                // types 1 and 2 about 13% each; the roll happens once per Init, not per Enable.
                if ( Random.Range(0, 100) < 40) 
                    ObjectTypes[idx] = Random.Range(0, 3);
                Colors[idx] = new Color(1, 1, 1, 1);
            }
        }

        ObjectSize = GetComponent<SpriteRenderer>().sprite.bounds.size;
        AddedSpeed = 0;
    }

    public override void Enable()
    {
        if ( Enabled ) 
            return;

        base.Enable();
		GetComponent<SpriteRenderer>().enabled = true;

        for (int idx = 0; idx < ObjectPool.Length; idx++) {
            if ( ObjectTypes[idx] != 0 )
                ObjectPool[idx].GetComponent<EnemyController1>().Enable();
            
            if ( ObjectTypes[idx] == 1 ) {
                // Type 1 enemies start fully transparent.
                Colors[idx].a = 0;
                ObjectPool[idx].GetComponent<SpriteRenderer>().color = Colors[idx];
            }
        }
    }

    public override void Disable()
    {
        if ( !Enabled ) 
            return;

        base.Disable();
        GetComponent<SpriteRenderer>().enabled = false;
        
        for (int idx = 0; idx < ObjectPool.Length; idx++) {
            ObjectPool[idx].GetComponent<EnemyController1>().Disable();
        }
    }

    public override void SetPosition(Vector3 Position, bool Move = true)
    {
        if ( !Enabled ) 
            return;
    
        base.SetPosition(Position);


        Vector3 inc = Position;
        // Enemies sit 2 units further along z than the building.
        inc.z += 2;
        for (int idx = 0; idx < ObjectPool.Length; idx++) {
            Vector3 newpos = EnemyPositions[idx] + inc;
            ObjectPool[idx].GetComponent<EnemyController1>().SetPosition(newpos, false);
            if ( newpos.x > -ScreenWidth / 3 && 
                 newpos.x <  ScreenWidth / 3 && 
                 ObjectTypes[idx] == 1) {
                // Alpha rises by frame time while the enemy is within ±ScreenWidth/3 of x = 0 and
                // is capped at 1, so a full fade takes about one second inside that band.
                Colors[idx].a += Time.deltaTime;
                if ( Colors[idx].a > 1 ) 
                    Colors[idx].a = 1;
                ObjectPool[idx].GetComponent<SpriteRenderer>().color = Colors[idx];
            }
        }
    }
}
