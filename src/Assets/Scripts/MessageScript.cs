/*
 * Animated text popup with two modes, both moved a fixed step per frame in Update. With Fly set,
 * it rises 0.02 per frame and destroys itself once above a third of the camera height. After
 * SetMessage, it drops from the top edge at 0.03 per frame until it passes y 0, waits 0.3 s, then
 * falls at 0.09 per frame. It is destroyed below the bottom edge.
 */
using UnityEngine;

public class MessageScript : MonoBehaviour {
    public bool Fly = false;

    public Material[] MaterialSamples;

    private bool MessageFlag = false;
    private bool FallFlag = false;
    /// <summary>
    /// Set once the centre pause has begun; after that the fall speed adds the extra 0.06.
    /// </summary>
    private bool CheckFlag = false;
    private float Timer = 0;

    Vector3 Position;

    CameraController CamController;

    void Awake()
    {
        CamController = Camera.main.GetComponent<CameraController>();
    }

    public void SetText(string text)
    {
        this.gameObject.GetComponentInChildren<TextMesh>().text = text;
    }

	void Update ()
    {
        if (Fly)
        {
            Position = this.transform.position;
            Position.y += 0.02f;
            this.transform.position = Position;
            if (Position.y > CamController.GetHeight() / 3)
            {
                GameObject.Destroy(this.gameObject);
            }
        }

        if (MessageFlag)
        {
            if(FallFlag)
            {
                Position = this.transform.position;
                Position.y -= 0.03f;
                if (CheckFlag)
                {
                    Position.y -= 0.06f;
                }
                this.transform.position = Position;
                // Crossing y 0 the first time stops the fall so the Timer branch can run the
                // pause.
                if ((!CheckFlag) && (Position.y < 0))
                {
                    CheckFlag = true;
                    FallFlag = false;
                }
                if (Position.y < -CamController.GetHeight() / 2)
                {
                    GameObject.Destroy(this.gameObject);
                }
            }
            else
            {
                Timer += Time.deltaTime;
                if (Timer >= 0.3f)
                {
                    FallFlag = true;
                }
            }
        }
	}
    /// <summary>
    /// The enum value indexes MaterialSamples, so the array order must follow the enum.
    /// </summary>
    public void SetColor(MaterialsEnum M)
    {
        this.gameObject.GetComponentInChildren<TextMesh>().renderer.material = MaterialSamples[(int)M];
    }

    /// <summary>
    /// Needs CamController from Awake. Resets every flag and the timer, so calling it again
    /// restarts the drop from the top.
    /// </summary>
    public void SetMessage(string text)
    {
        SetText(text);
        MessageFlag = true;
        Position = this.transform.position;
        Position.y = (CamController.GetHeight() / 2);
        this.transform.position = Position;
        Timer = 0f;
        FallFlag = true;
        CheckFlag = false;
    }
}
