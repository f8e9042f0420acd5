/*
 * A toggle button for sound effects that works like the music toggle: a held press inside its
 * sprite flips the sound setting and swaps the on and off sprites, and other scripts read the
 * setting through GetSoundEnabled before playing clips.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour {

	public GameObject DisableSprite;
	public GameObject EnableSprite;
	protected Camera MainCamera;
	protected Vector3 ButtonSize;
	protected Vector3 Position;
	protected bool Tap = false;
	float DelayTime = 0;
	
	// Use this for initialization
	void Start () {
		MainCamera = Camera.main;
		ButtonSize = DisableSprite.GetComponent<SpriteRenderer> ().sprite.bounds.size;
		
		SpritesUpdate ();
	}
	
	// Update is called once per frame
	void Update () {
		// Input is ignored until the cooldown started by Callback reaches 0.5 seconds, after which
		// DelayTime returns to 0.
		if (DelayTime > 0) {
			DelayTime += Time.deltaTime;
			if (DelayTime >= 0.5f)
				DelayTime = 0;
			return;
		}

		Tap = false;
		Position = MainCamera.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));

		// GetMouseButton reports a held button, so without the cooldown a single press would
		// toggle every frame.
		if (Input.GetMouseButton (0))
			Tap = true;

		if (Tap) {
			if (Stuff.PointInRect (Position, this.transform.position, ButtonSize)) {
				Callback ();
			}
		}
	}
	
	protected virtual void Callback() {
		DelayTime += Time.deltaTime;

		if (GameEngine.GetSoundEnabled ()) {
			GameEngine.SetSoundEnabled(false);
		} else {
			GameEngine.SetSoundEnabled(true);
		}
		
		SpritesUpdate ();
	}
	
	private void SpritesUpdate() {
		if (GameEngine.GetSoundEnabled ()==true) {
			EnableSprite.GetComponent<SpriteRenderer> ().enabled = true;
			DisableSprite.GetComponent<SpriteRenderer> ().enabled = false;
		}else{
			EnableSprite.GetComponent<SpriteRenderer> ().enabled = false;
			DisableSprite.GetComponent<SpriteRenderer> ().enabled = true;
		}
	}
}
