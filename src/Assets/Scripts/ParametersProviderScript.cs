/*
 * Shared tuning values (speed and per-object damage, persistence and frags) plus kill-streak
 * handling. Start saves the inspector MainSpeed as DefaultSpeed. IncrementSpeed, called on each
 * enemy kill, raises MainSpeed, counts the streak and, once the count reaches the CountsForBonuses
 * thresholds, shows a popup and awards bonus frags on every further kill. DecrementSpeed lowers
 * speed one step, not below DefaultSpeed, and ends the streak.
 */
using UnityEngine;

public class ParametersProviderScript : MonoBehaviour {

    public GameObject MessagePrototype;

    public float MainSpeed;
    public float SpeedIncrement;
    public float DefaultSpeed;

    public bool PoliceActivate;

    //Params for enemy cars

    public float FirstEnemyDamage;
    public float FirstEnemyPersistance;
    public float FirstEnemyFrags;

    public float SecondEnemyDamage;
    public float SecondEnemyPersistance;
    public float SecondEnemyFrags;

    //Params for police cars

    public float PoliceDamage;
    public float PolicePersistance;
    public float PoliceFrags;

    //Params for civilian cars


    public float FirstCivilianPersistance;
    public float FirstCivilianFrags;

    public float SecondCivilianPersistance;
    public float SecondCivilianFrags;

    //Params for main car

    public float FirstCarDamage;
    public float FirstCarPersistance;
    public float FirstCarFrags;

    public float SecondCarDamage;
    public float SecondCarPersistance;
    public float SecondCarFrags;

    public float ThirdCarDamage;
    public float ThirdCarPersistance;
    public float ThirdCarFrags;

    public float PoliceCarDamage;
    public float PoliceCarPersistance;
    public float PoliceCarFrags;

    public float FiveCarDamage;
    public float FiveCarPersistance;
    public float FiveCarFrags;

    /// <summary>
    /// Current kill streak; zeroed by DecrementSpeed.
    /// </summary>
    public int DeadCounter;

    private MainScript Main;

    /// <summary>
    /// Indexes 0 to 2 are read, so at least three ascending thresholds are needed.
    /// </summary>
    public int[] CountsForBonuses;


    private GameObject Temp;

	// Use this for initialization
	void Start () {
        DefaultSpeed = MainSpeed;
        DeadCounter = 0;

        Main = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<MainScript>();


    }
	
    public void IncrementSpeed()
    {
        MainSpeed += SpeedIncrement;
        DeadCounter++;

        // The tiers do not overlap. With {3,6,10}, kills 3–5 each give +100, 6–9 give +200 and 10
        // or more give +500. The bonus goes through Main.ChangeFrags, so FragFactor applies to it.
        if ((DeadCounter >= CountsForBonuses[0]) && (DeadCounter < CountsForBonuses[1]))
        {
            // Replaces any popup still on screen, so only one is shown at a time.
            if (Temp != null)
            {
                GameObject.Destroy(Temp);
            }
            Temp = (GameObject)GameObject.Instantiate(MessagePrototype, new Vector3(0, 0, -15), this.transform.rotation);
            Temp.GetComponent<MessageScript>().SetMessage("GOOOOD +100 points");
            Temp.GetComponent<MessageScript>().SetColor(MaterialsEnum.Good);
            Main.ChangeFrags(100);
        }

        if ((DeadCounter >= CountsForBonuses[1]) && (DeadCounter < CountsForBonuses[2]))
        {
            if (Temp != null)
            {
                GameObject.Destroy(Temp);
            }
            Temp = (GameObject)GameObject.Instantiate(MessagePrototype, new Vector3(0, 0, -15), this.transform.rotation);
            Temp.GetComponent<MessageScript>().SetMessage("EXCELLENT + 200 points");
            Temp.GetComponent<MessageScript>().SetColor(MaterialsEnum.Excelent);
            Main.ChangeFrags(200);
        }

        if (DeadCounter >= CountsForBonuses[2])
        {
            if (Temp != null)
            {
                GameObject.Destroy(Temp);
            }
            Temp = (GameObject)GameObject.Instantiate(MessagePrototype, new Vector3(0, 0, -15), this.transform.rotation);
            Temp.GetComponent<MessageScript>().SetMessage("GREAT + 500 points");
            Temp.GetComponent<MessageScript>().SetColor(MaterialsEnum.Great);
            Main.ChangeFrags(500);
        }
    }

    /// <summary>
    /// E.g. speed 12, increment 1 and default 10 give 11, while 10.5 drops to 9.5 and is clamped to
    /// 10.
    /// </summary>
    public void DecrementSpeed()
    {
        MainSpeed -= SpeedIncrement;
        DeadCounter = 0;
        if (MainSpeed <= DefaultSpeed)
        {
            MainSpeed = DefaultSpeed;
        }
    }
}
