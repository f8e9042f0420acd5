/*
 * Counterpart of the car provider for weapons: it spawns weapon prefabs by index, answers shop
 * image and price queries, and keeps a static unlock table. The first Awake in a run loads that
 * table from "UnlockedWeapon"+index keys. It also owns the WeaponController, which it creates on
 * the first SetWeapon and reuses afterwards. SetWeapon destroys the previous weapon before
 * spawning the next, so each provider holds at most one. An index at or above the array length is
 * logged and answered with null or -1.
 */
using UnityEngine;

public class WeaponProviderScript : MonoBehaviour
{
    private static bool IsInit;
    
    public GameObject[] WeaponPrototypes;
    public GameObject WeaponControllerPrototype;
    /// <summary>
    /// Null until the first SetWeapon; MainScript reads it only after that call.
    /// </summary>
    public WeaponController1 WeaponController;

    private static bool[] Unlocked = null;

    private GameObject CurrentWeapon;

	void Awake()
    {
        if (IsInit) 
        {
            return;
        }
        IsInit = true;
        Unlocked = new bool[WeaponPrototypes.Length];
        for (int x = 0; x < WeaponPrototypes.Length; x++)
        {
            if (PlayerPrefs.GetInt("UnlockedWeapon" + x) == 1)
            {
                Unlocked[x] = true;
            }
        }
	}

    public GameObject SetWeapon(int WeaponIndex)
    {
        if (WeaponController == null)
        {
            WeaponController = ((GameObject)Instantiate(
                WeaponControllerPrototype,
                this.transform.position,
                this.transform.rotation
            )).GetComponent<WeaponController1>();
        }

        if (CurrentWeapon != null)
        {
            GameObject.Destroy(CurrentWeapon);
        }

        // For an index at or above the array length, the old weapon has already been destroyed and
        // null is returned.
        CurrentWeapon = GetInstanceOfWeapon(WeaponIndex);
        return CurrentWeapon;
    }

    public GameObject GetInstanceOfWeapon(int Index)
    {
        if (Index >= WeaponPrototypes.Length)
        {
            Debug.Log("Weapon index out of range");
            return null;
        }

        return (GameObject)Instantiate(
                WeaponPrototypes[Index],
                this.transform.position,
                this.transform.rotation
            );
    }

    public GameObject GetImage(int Index)
    {
        if (Index >= WeaponPrototypes.Length)
        {
            Debug.Log("Weapon index out of range");
            return null;
        }

        return WeaponPrototypes[Index].GetComponent<WeaponScript>().GetImageForShop();
    }

    public int GetPrice(int Index)
    {
        if (Index >= WeaponPrototypes.Length)
        {
            Debug.Log("Weapon index out of range");
            return -1;
        }
        // A price of 0 marks an unlocked weapon.
        if (Unlocked[Index])
        {
            return 0;
        }

        return WeaponPrototypes[Index].GetComponent<WeaponScript>().GetPrice();
    }

    public void Unlock(int Index)
    {
        if (Index >= WeaponPrototypes.Length)
        {
            Debug.Log("Weapon index out of range");
            return;
        }
        Unlocked[Index] = true;
        PlayerPrefs.SetInt("UnlockedWeapon" + Index, 1);
    }
}
