using UnityEngine;

/// <summary>
/// Stats and shop data for one weapon prefab. ObjectsMainScript reads Accuracy to scale hit boxes
/// and Damage per second of firing. GetImageForShop spawns a fresh image copy on each call.
/// </summary>
public class WeaponScript : MonoBehaviour {

    public Vector3 DefaultPosition;

    public int Price;
    public float Accuracy;
    public float Recoil;
    public float Damage;
    public float Delay;

    public string Name;
    public string Description1;
    public string Description2;
    
    public GameObject ImageForShop;

    public GameObject GetImageForShop()
    {
        return (GameObject)Instantiate(ImageForShop, this.transform.position, this.transform.rotation);
    }

    public void SetPrice(int price)
    {
        Price = price;
    }
    public int GetPrice()
    {
        return Price;
    }
}
