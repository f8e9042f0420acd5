/*
 * Makes this object a clickable banner: a press on its own 2D collider opens an external page and
 * deactivates the object, so it reacts only once until re-enabled.
 */
using UnityEngine;

public class BannerLogic : MonoBehaviour {

    // Use this for initialization
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(point))
            {
               Application.OpenURL("http://www.windowsphone.com/ru-ru/store/app/high-bunny/e80ed74a-921e-436f-818b-65120d7d5848");
               gameObject.SetActive(false);
            }
        }
    }
}
