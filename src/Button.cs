/*
 * Shows a pressed sprite and runs Callback while the left mouse button is held over the button's
 * sprite area, with a short lockout after each Callback. Subclasses override Callback and Init,
 * and Enabled shows or hides the whole button.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
    public GameObject   ButtonDownSprite;
    protected Camera    MainCamera; 
    protected Vector3   ButtonSize;
    protected Vector3   Position;
    protected bool      Tap;
    private float       DelayTime;

	void Start ()
	{
        Init();
	}
	void Update ()
	{
        // A positive DelayTime is a lockout: it grows by frame time until it reaches 0.5 seconds,
        // then resets to 0 and input is read again.
        if(DelayTime > 0)
        {
            DelayTime += Time.deltaTime;
            if(DelayTime >= 0.5f)
                DelayTime = 0;
            return;
        }
        Tap = false;
        ButtonDownSprite.GetComponent<SpriteRenderer>().enabled = false;

        Position = MainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

		if (Input.GetMouseButton(0))
			Tap = true;

        // The hit test uses the pointer in world space, the button's position and the pressed
        // sprite's size.
        if((Tap)&&(Stuff.PointInRect(Position,transform.position, ButtonSize)))
        {
            ButtonDownSprite.GetComponent<SpriteRenderer>().enabled = true;

            Callback();
        }
	}
    protected virtual void Callback()
    {
        // Starts the lockout; an override that skips base.Callback runs every frame while the
        // button is held.
        DelayTime += Time.deltaTime;
    }
    protected virtual void Init()
    {
        MainCamera      = Camera.main;
        ButtonSize      = ButtonDownSprite.GetComponent<SpriteRenderer>().sprite.bounds.size;
    }
    public virtual void Enabled(bool en)
    {
        DelayTime = 0;

        if(ButtonDownSprite != null)
            ButtonDownSprite.GetComponent<SpriteRenderer>().enabled = en;

        enabled = en;

        SpriteRenderer[] Objs = GetComponentsInChildren<SpriteRenderer>();
        foreach(SpriteRenderer R in Objs)
            R.enabled = en;
        MeshRenderer[] Objs2 = GetComponentsInChildren<MeshRenderer>();
        foreach(MeshRenderer R in Objs2)
            R.enabled = en;

        // Shows every child renderer, then hides the pressed sprite again so that an enabled
        // button starts unpressed.
        if((en == true)&&(ButtonDownSprite != null))
            ButtonDownSprite.GetComponent<SpriteRenderer>().enabled = false;
    }
}
