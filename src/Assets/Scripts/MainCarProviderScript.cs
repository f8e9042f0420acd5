/*
 * Spawns the player's car from an array of prefab prototypes and answers shop queries (image,
 * price, descriptions) by index. Whether each car is unlocked is held in a static array. The first
 * Awake in a run builds that array from "UnlockedCar"+index keys, and later instances skip loading
 * because IsInit is static too. An index at or above the array length is logged and answered with
 * null, -1 or "Error".
 */
using UnityEngine;

public class MainCarProviderScript : MonoBehaviour
{
    /// <summary>
    /// Static, so the unlock table is loaded only once even though MainScript instantiates a new
    /// provider in each scene's Awake.
    /// </summary>
    private static bool IsInit;
    
    public GameObject[] MainCarPrototypes;
    
    private GameObject CurrentMainCar;

    /// <summary>
    /// Shared by all instances and sized from the first instance's prototype array.
    /// </summary>
    private static bool[] Unlocked = null;

	void Awake()
    {
        if (IsInit) 
        {
            return;
        }
        IsInit = true;
        Unlocked = new bool[MainCarPrototypes.Length];
        for (int x = 0; x < MainCarPrototypes.Length; x++)
        {
            if (PlayerPrefs.GetInt("UnlockedCar" + x) == 1)
            {
                Unlocked[x] = true;
            }
        }
	}

    /// <summary>
    /// Destroys this provider's previous car before spawning the new one at the provider's pose, so
    /// each provider holds at most one car. MainScript stores the returned instance as
    /// CurrentMainCarInstance.
    /// </summary>
    public GameObject SetMainCar(int CarIndex)
    {
        if (CarIndex >= MainCarPrototypes.Length)
        {
            Debug.Log("Car index out of range");
            return null;
        }

        if (CurrentMainCar != null)
        {
            GameObject.Destroy(CurrentMainCar);
        }

        CurrentMainCar = (GameObject)Instantiate(
                MainCarPrototypes[CarIndex],
                this.transform.position,
                this.transform.rotation
            );

        return CurrentMainCar;
    }

    public GameObject GetImage(int Index)
    {
        if (Index >= MainCarPrototypes.Length)
        {
            Debug.Log("Car index out of range");
            return null;
        }

        return MainCarPrototypes[Index].GetComponent<CarJolt>().GetImageForShop();
    }

    /// <summary>
    /// A return of 0 marks a car that is already unlocked, and -1 marks a bad index.
    /// </summary>
    public int GetPrice(int Index)
    {
        if (Index >= MainCarPrototypes.Length)
        {
            Debug.Log("Car index out of range");
            return -1;
        }
        if(Unlocked[Index])
        {
            return 0;
        }

        return MainCarPrototypes[Index].GetComponent<CarJolt>().GetPrice();
    }

    public string GetDescription_1(int Index)
    {
        if (Index >= MainCarPrototypes.Length)
        {
            Debug.Log("Car index out of range");
            return "Error";
        }

        return MainCarPrototypes[Index].GetComponent<CarJolt>().Description_1;
    }

    public string GetDescription_2(int Index)
    {
        if (Index >= MainCarPrototypes.Length)
        {
            Debug.Log("Car index out of range");
            return "Error";
        }

        return MainCarPrototypes[Index].GetComponent<CarJolt>().Description_2;
    }

    /// <summary>
    /// Updates both memory and PlayerPrefs, so the unlock holds for later runs.
    /// </summary>
    public void Unlock(int Index)
    {
        if (Index >= MainCarPrototypes.Length)
        {
            Debug.Log("Car index out of range");
            return;
        }
        Unlocked[Index] = true;
        PlayerPrefs.SetInt("UnlockedCar" + Index, 1);
    }
}
