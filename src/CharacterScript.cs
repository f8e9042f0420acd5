/*
 * Base for on-screen characters. It adds a fixed offset, a blood object that follows the
 * character, and a dead pose once that blood reports Complete.
 */
using UnityEngine;

public class CharacterScript : ObjectsMainScript
{
    public Vector3  Size;
    public Vector3  DefaultPosition;
    public GameObject       BloodPrototype;
    public GameObject       Blood;

    protected float DeadOffset;
    public float    Scale = 1f;

    public override void Init()
    {
        base.Init();

        ObjectSize = Size;

        // Destroying the old blood first keeps one blood object per character when Init runs more
        // than once.
        if(Blood != null)
            Destroy(Blood);
        Blood       = (GameObject)Instantiate(BloodPrototype, transform.position, transform.rotation);
    }
    public override void Enable()
    {
        base.Enable();

        GetComponent<SpriteRenderer>().enabled = true;

        DeadOffset = 0;

        Blood.GetComponent<BloodScript>().Complete = false;
    }
    public override void Disable()
    {
        base.Disable();

        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<Animator>().SetBool("IsDead", false);
    }

    public override void SetPosition(Vector3 Position, bool Move = true)
    {
        // Callers pass positions relative to DefaultPosition, and the blood is placed one z unit
        // lower. The DeadOffset set below applies from the next call on.
        Vector3 Pos = DefaultPosition + Position;
        Pos.y += DeadOffset;
        base.SetPosition(Pos, Move);

        Pos.z -= 1;
        Blood.transform.position = Pos;

        if(Blood.GetComponent<BloodScript>().Complete == true)
        {
            GetComponent<Animator>().SetBool("IsDead", true);
            DeadOffset = -0.5f;
        }
    }

    public override void SetScale(float scale)
    {
        // The per-character Scale multiplies the scale the caller passes.
        base.SetScale(scale*Scale);
    }

}
