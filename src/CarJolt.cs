/*
 * Scales a full-screen car overlay a little larger than the screen and repeatedly jolts it toward
 * a random nearby offset and back, timed by frame counts. It also holds shop data: a price,
 * descriptions and an image that GetImageForShop copies.
 */
using UnityEngine;

public class CarJolt : MonoBehaviour
{
    public float        XRange;
    public float        YRange;
    public GameObject   Car;
    public GameObject   ImageForShop;
    public int          Price;
    public float        Persistance;
    public string       Description_1;
    public string       Description_2;

    private float       Speed = 2f;

    private Camera      ActiveCamera;

    private float       DX;
    private float       DY;
    private float       Step;

    private Vector3     Position;
    private Vector3     DefaultPosition;
    private int         count = 0;
    private int         StartCount = 0;
    private float       timer = 0;

	void Start ()
    {
        ActiveCamera        = Camera.main;
        CameraController Controller = (CameraController)ActiveCamera.GetComponent(typeof(CameraController));
        float Width  = Controller.GetWidth();
        float Height = Controller.GetHeight();

        float SizeX = Car.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        float SizeY = Car.GetComponent<SpriteRenderer>().sprite.bounds.size.y;

        // The scale leaves an XRange share of the screen width spare on each side. For example,
        // width 16, sprite width 8 and XRange 0.1 give scale 2.4 and a drawn width of 19.2, so
        // shifts of up to DX = 1.6 keep the screen covered.
        float Wd = (Width/SizeX)*(XRange*2+1);
        float Hd = (Height/SizeY)*(YRange*2+1);

        Car.transform.localScale = new Vector3(Wd,Hd,1f);

        DX = (Width)*XRange;
        DY = (Height)*YRange;

        DefaultPosition = ActiveCamera.gameObject.transform.position;
        DefaultPosition.z = -18f;

        Position = DefaultPosition;
        Car.transform.position = DefaultPosition;
	}
	void Update ()
    {
        timer += Time.deltaTime;

        count++;

        // Frames StartCount+1 to StartCount+19 ease toward the target. The lerp factor grows with
        // timer, which keeps running through both phases, and an exact arrival ends the phase
        // early.
        if(( count < 20 + StartCount )&&( count > StartCount ))
        {
            Car.transform.position = Vector3.Lerp(Car.transform.position, Position, timer * Speed);
            if(Car.transform.position == Position)
                count = 20 + StartCount;
        }

        // The car then eases back to DefaultPosition until frame StartCount+99.
        if((count >= 20 + StartCount )&&( count < 100 + StartCount ))
        {
            Car.transform.position = Vector3.Lerp(Car.transform.position, DefaultPosition, timer * Speed);
            if(Car.transform.position == DefaultPosition)
                count = 100 + StartCount;
        }

        // Each cycle ends by snapping home, picking a new target within DX and DY, and setting a
        // start delay of 0 to 19 frames.
        if(count >= 100 + StartCount )
        {
            Car.transform.position = DefaultPosition;
            Position.x = DefaultPosition.x + Random.Range(-DX, DX);
            Position.y = DefaultPosition.y + Random.Range(-DY, DY);
            count = 0;
            StartCount = Random.Range(0, 20);
            timer = 0;
        }
	}
    public GameObject GetImageForShop()
    {
        // Returns a new instance at this object's transform, which the caller then owns.
        return (GameObject)Instantiate(ImageForShop, transform.position, transform.rotation);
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
