/*
 * Computes the orthographic camera's visible world height and width for other scripts, and loads
 * the MainMenu scene on Escape when Exit is set.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    private float CameraHeight;
    private float CameraWidth;

    public GameObject Temp;
    public bool Exit;

    void Awake()
    {
        Init();
    }
    void Update()
    {
        if(Input.GetKey(KeyCode.Escape)&&(Exit == true))
			Application.LoadLevel("MainMenu");
    }

    public float GetHeight(){return CameraHeight;}
    public float GetWidth(){return CameraWidth;}

    public void Init()
    {
        Camera CameraOrtho = GetComponent<Camera>();

        // Visible height is twice orthographicSize; for example, size 5 and aspect 1.6 give 10 by
        // 16.
        CameraHeight = 2f * CameraOrtho.orthographicSize;
        CameraWidth = CameraHeight * CameraOrtho.aspect; 
    }
}
