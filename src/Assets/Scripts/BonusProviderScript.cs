/*
 * Spawns bonus pickups from a prototype list and applies or reverts their effects. Each spawned
 * object gets its prototype index as ProviderID and reports it back through SetBonus when
 * collected and RemoveBonus when destroyed. Per-ID counters let copies of one bonus overlap, and
 * IDs above 3 also show an icon while any copy is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class BonusProviderScript : MonoBehaviour {

    public GameObject[] Prototypes;
    public GameObject[] Icons;
    
    protected ParametersProviderScript Parameters;
    protected MainScript MainCounters;
    
    private GameObject Temp;

    public float FragFactor;
    public float MoneyFactor;    
    public int[] BonusCounters;
    private float XPositionDecrement = 1.5f;

    private Vector3 BasePosition;
    private ArrayList ActiveBonusID; 

    void Start () {            
        Parameters = GameObject.FindGameObjectWithTag("ParametersProvider").GetComponent<ParametersProviderScript>();
        MainCounters = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<MainScript>();

        MoneyFactor = 1.0f;
        FragFactor = 1.0f;
        
        // One counter per prototype; IDs index Prototypes directly and, from 4 up, Icons with an
        // offset of 4.
        BonusCounters = new int[Prototypes.Length];
        for(int i = 0; i < BonusCounters.Length; i++)
        	BonusCounters[i] = 0;
        
        BasePosition.x = 5.0f;
        BasePosition.y = -3;
        BasePosition.z = -19;

        ActiveBonusID = new ArrayList();
    }
    
    public void GetSmallMoney(Vector3 Position, Quaternion Rotation) 
    {
        AddObject(0, Position, Rotation);        
    }
    
    public void GetMiddleMoney(Vector3 Position, Quaternion Rotation) 
    {
        int r = 0;
        // Range(0,100) yields 0 to 99, so 51 to 99 picks prototype 1, a 49 in 100 chance, and
        // anything else picks prototype 0.
        if ( Random.Range(0, 100) > 50 ) 
            r = 1;
        AddObject(r, Position, Rotation);
    }
    
    public void GetMaxMoney(Vector3 Position, Quaternion Rotation) 
    {
        int r = Random.Range(0, 100);
        int idx = 2;
        // r 0–19 gives prototype 0 (20%), 20–49 prototype 1 (30%), and 50–99 prototype 2 (50%).
        if ( r < 20 ) 
            idx = 0;
        else if ( r < 50 ) 
            idx = 1;
        AddObject(idx, Position, Rotation);
    }

    public void GetAll(Vector3 Position, Quaternion Rotation)
    {
        // The int overload excludes the upper bound, so each prototype index is equally likely.
        AddObject(Random.Range(0, Prototypes.Length), Position, Rotation);
    }

    public void SetBonus(int ID)
    {
        BonusCounters[ID]++;
        MainCounters.ChangeMoney(Prototypes[ID].GetComponent<BonusScript>().MoneyCount);
		MainCounters.AddHealth(Prototypes[ID].GetComponent<BonusScript>().HPFactor);

		// Only non-neutral factors override the current value, so a later bonus with a different
		// factor replaces an earlier one; FreezeFactor changes Time.timeScale for the whole game.
		if (Prototypes [ID].GetComponent<BonusScript> ().FragFactor != 1.0f) {
			FragFactor = Prototypes[ID].GetComponent<BonusScript>().FragFactor;
		}
		if (Prototypes [ID].GetComponent<BonusScript> ().MoneyFactor != 1.0f) {
			MoneyFactor = Prototypes [ID].GetComponent<BonusScript> ().MoneyFactor;
		}
		if (Prototypes [ID].GetComponent<BonusScript> ().FreezeFactor != 1.0f) {
			Time.timeScale = Prototypes[ID].GetComponent<BonusScript>().FreezeFactor;
		}

		// The icon is added only for the first active copy, so the list holds each ID once.
		if (ID > 3 && BonusCounters[ID] == 1)
		{
			ActiveBonusID.Add(ID);
			IconRefactoring();
		}
    }

    public void RemoveBonus(int ID)
    {
        // Effects are reverted only when the last copy of this ID ends, and the changed factors go
        // back to 1.
        BonusCounters[ID]--;
        if ( BonusCounters[ID] > 0 )
            return;

		if (Prototypes [ID].GetComponent<BonusScript> ().FragFactor != 1.0f) {
			FragFactor = 1.0f;
		}
		if (Prototypes [ID].GetComponent<BonusScript> ().MoneyFactor != 1.0f) {
			MoneyFactor = 1.0f;
		}
		if (Prototypes [ID].GetComponent<BonusScript> ().FreezeFactor != 1.0f) {
			Time.timeScale = 1.0f;
		}

		if (ID > 3) {
			ActiveBonusID.Remove(ID);
			IconRefactoring();
		}
    }

    private void AddObject(int Index, Vector3 Position, Quaternion Rotation) 
    {
        Temp = (GameObject)Instantiate(Prototypes[Index], Position, Rotation);
        Temp.GetComponent<BonusScript>().ProviderID = Index;
    }

    private void IconRefactoring()
    {
        
        foreach(GameObject item in Icons)
        {
            if ( item != null && item.GetComponent<SpriteRenderer>() != null)
                item.GetComponent<SpriteRenderer>().enabled = false;
        }
        
        Vector3 pos = BasePosition;
        
        foreach(int item in ActiveBonusID)
        {
            // Icons are laid out right to left from BasePosition in activation order, e.g. x = 5,
            // 3.5, 2 for the first three.
            Icons[item - 4].GetComponent<SpriteRenderer>().enabled = true;
            Icons[item - 4].transform.position = pos;
            pos.x -= XPositionDecrement;
        }
    }
}
