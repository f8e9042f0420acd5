/*
 * Enable shows the blood sprite and sets IsBleeding; AnimationComplete hides it and clears the
 * flag, and Complete records which of the two ran last.
 */
using UnityEngine;

public class BloodScript : MonoBehaviour
{
    public bool Complete;

    public void Enable()
    {
        Complete = false;

        GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<Animator>().SetBool("IsBleeding", true);
    }

    // Called by the last frame of the blood animation
    public void AnimationComplete()
    {
        Complete = true;

        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<Animator>().SetBool("IsBleeding", false);
    }
}
