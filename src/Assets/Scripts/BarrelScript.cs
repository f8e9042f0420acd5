/*
 * A passive barrel obstacle whose sprite bounds become its size, and which places and scales
 * itself relative to its own inspector offset and scale factor.
 */
using UnityEngine;

public class BarrelScript : ObjectsMainScript {

    public Vector3 DefaultPosition;
    public float Scale = 1.0f;

	void Awake () {
        Init();
	}

    public override void Init()
    {
        base.Init();
        ObjectSize = GetComponent<SpriteRenderer>().sprite.bounds.size;
    }

    public override void Enable()
    {
        base.Enable();
        GetComponent<SpriteRenderer>().enabled = true;
    }

    public override void Disable()
    {
        base.Disable();
        GetComponent<SpriteRenderer>().enabled = false;
    }
	
    public override void SetPosition(Vector3 Position, bool Move = true)
    {
        if ( !Enabled ) 
            return;
  
        // The incoming position is treated as an offset from DefaultPosition; disabled barrels
        // ignore the call and stay where they are.
        base.SetPosition(DefaultPosition + Position);
    }

    public override void SetScale(float scale)
    {
        // The per-object Scale multiplies the shared scale, e.g. 2 × 0.5 passes 1 to the base.
        base.SetScale(scale * Scale);
    }
}
