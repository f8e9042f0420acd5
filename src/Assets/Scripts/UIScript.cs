/*
 * Scales the sprite to 90% of camera width and centres it horizontally, e.g. width 10 and sprite 5
 * give 1.8; CameraController.Init runs first.
 */
using UnityEngine;

public class UIScript : MonoBehaviour {

    private float Scale;

	void Awake ()
    {
        Init();
	}

    public void Init()
    {
        
        Camera main = Camera.main;
        CameraController camera = main.GetComponent<CameraController>();
        camera.Init();

        float width = camera.GetWidth();
        float size = this.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        Scale = (width / size) * 0.9f;

        this.transform.localScale = new Vector3(Scale, Scale, 1);

        Vector3 NewPosition = this.transform.position;
        NewPosition.x = 0;

        this.transform.position = NewPosition;

    }
	
}
