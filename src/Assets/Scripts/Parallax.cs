/*
 * Endlessly scrolling background strip. Start clones the prototype ArraySize times and scales each
 * copy so its height is SpriteRelationScaleY of the camera height. It lays the copies side by side
 * starting one width left of x 0. Update moves them left at the shared MainSpeed and wraps any
 * copy that reaches one width left of zero forward by ArraySize widths. The AudioSource follows
 * the music setting.
 */
using UnityEngine;

public class Parallax : MonoBehaviour {
    public int ArraySize = 2;

    public GameObject Prototype;

    public float SpriteRelationScaleY = 0.5f;
    public float ScreenRelationPositionY;

    private Camera ActiveCamera;

    private GameObject[] Sprites;

    private Vector3[] CurrentPositions;

    private float SpriteWidth;

    public float Z;

    private ParametersProviderScript Parameters;

    void Start()
    {
        ActiveCamera = UnityEngine.Camera.main;

        CameraController Camera = ActiveCamera.GetComponent<CameraController>();
        float height = Camera.GetHeight();

        Sprites = new GameObject[ArraySize];

        CurrentPositions = new Vector3[ArraySize];

        float size = Prototype.GetComponent<SpriteRenderer>().sprite.bounds.size.y;

        // E.g. camera height 10, ratio 0.5 and sprite height 2 give scale 2.5 and a scaled height
        // of 5.
        float scale = SpriteRelationScaleY * height / size;

        size *= scale;

        SpriteWidth = Prototype.GetComponent<SpriteRenderer>().sprite.bounds.size.x * scale;

        for (int x = 0; x < ArraySize; x++)
        {
            Sprites[x] = (GameObject)Instantiate(
                Prototype,
                this.transform.position,
                this.transform.rotation
            );

            CurrentPositions[x].z = Z;
            // For three copies of width W this gives x = -W, 0, W.
            CurrentPositions[x].x = (x - 1) * SpriteWidth;
            // A value of 0.5 centres vertically. With scaled height 5 on a screen of 10, a value
            // of 1 shifts the strip up by 2.5.
            CurrentPositions[x].y = Mathf.Abs(size - height) * (ScreenRelationPositionY - 0.5f);

            Sprites[x].transform.position = CurrentPositions[x];
            Sprites[x].transform.localScale = new Vector3(scale, scale, 1);
        }

        Parameters = GameObject.FindGameObjectWithTag("ParametersProvider").GetComponent<ParametersProviderScript>();

        this.GetComponent<AudioSource>().enabled = GameEngine.GetMusicEnabled();
    }

	void Update ()
    {
        for (int x = 0; x < ArraySize; x++)
        {
            CurrentPositions[x].x -= Time.deltaTime * Parameters.MainSpeed;

            Sprites[x].transform.position = CurrentPositions[x];

            if (CurrentPositions[x].x <= -SpriteWidth * 1)
            {
                // E.g. ArraySize 2 and width 10: a copy at -10 jumps to +10, behind the other
                // copy.
                CurrentPositions[x].x += SpriteWidth * ArraySize;
            }
        }
	}
}
