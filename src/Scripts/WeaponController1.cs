/*
 * Aims and fires the current weapon each frame. A sight sprite follows the mouse or a lower-left
 * touch, and the gun moves a fifth of that offset from its default spot. A held fire input shoots
 * once the weapon's delay has passed. Shots play sound, animate the weapon, start recoil and may
 * wake police cars.
 */
using UnityEngine;
using System;

public class WeaponController1 : MonoBehaviour {			
	public GameObject SightPrototype;
	public Vector3 Position;

    private GameObject Sight;
	private float ResetTime;
	private float ResetInterval;
    public bool IsShot;
	private bool SecondTap;
	private Vector3 DefaultGunPosition;
	private Vector3 CurrentGunPosition;
	protected float ScreenWidth;
	protected float ScreenHeight;
	protected Camera MainCamera;	
	private Vector3 TapPosition;
	private float RecoilIncrement;
	private bool RecoilFlag;
	private float RecoilTimer;
	
	void Start () {		
		Sight = (GameObject)Instantiate(SightPrototype, transform.position, transform.rotation);
		ResetTime = 0f;
		// Delay is read only once, at start.
		ResetInterval = MainScript.CurrentWeaponInstance.GetComponent<WeaponScript>().Delay;
		IsShot = false;		
		DefaultGunPosition = MainScript.CurrentWeaponScript.DefaultPosition;
		
		MainCamera = Camera.main;
		CameraController cameraController = MainCamera.GetComponent<CameraController>();

		ScreenWidth = cameraController.GetWidth();
		ScreenHeight = cameraController.GetHeight();
	}
	
	void Update () {
		if (RecoilFlag) {
			// The timer gains 60 per scaled second. Once it passes pi, about 0.05 s, sine turns
			// negative and recoil ends. With Recoil 1 and ScreenWidth 10 the peak offset is 1.
			RecoilTimer += Time.deltaTime * 60;
			RecoilIncrement = (float)Math.Sin(RecoilTimer) * MainScript.CurrentWeaponInstance.GetComponent<WeaponScript>().Recoil * ScreenWidth / 10;
			if (RecoilIncrement < 0f) {
				RecoilFlag = false;
				RecoilIncrement = 0f;
				RecoilTimer = 0f;
			}
		}
		// The per-frame flags and the white sight tint reset here, so an OnEnemy or OnCivilian
		// tint lasts only one frame.
		SecondTap = false;
		IsShot = false;
		Sight.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
		MainScript.CurrentWeaponInstance.GetComponent<Animator>().SetBool("IsShot", false);
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player)
		{
			foreach(Touch t in Input.touches)
			{
				if(t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
				{
					TapPosition = MainCamera.ScreenToWorldPoint(new Vector3(t.position.x, t.position.y, 0));
					// Lower-left touches aim and any other live touch fires. A quarter-screen
					// shift followed by doubling stretches that quadrant, so (-W/4, -H/4) maps to
					// (0, 0) and the recoil is doubled too.
					if (TapPosition.x < 0f && TapPosition.y < 0f) {
						Position = TapPosition;
						Position.x += RecoilIncrement +  ScreenWidth / 4;
						Position.y += RecoilIncrement + ScreenHeight / 4;	
						Position *= 2;
					} else {
						SecondTap = true;
					}
					
				}
			}
		} else {
			Position = MainCamera.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			Position.x += RecoilIncrement;
			Position.y += RecoilIncrement;
			if (Input.GetMouseButton(0)) {
				SecondTap = true;
			}
		}
		CurrentGunPosition = DefaultGunPosition + Position / 5;
		CurrentGunPosition.z = -19;
		MainScript.CurrentWeaponInstance.transform.position = CurrentGunPosition;
		Position.z = -19;
		Sight.transform.position = Position;
		
		
		// Unscaled time keeps the cooldown counting while Time.timeScale is 0. It keeps growing
		// until a shot resets it.
		ResetTime += Time.unscaledDeltaTime;
		if (ResetTime >= ResetInterval) {
			if (SecondTap) {
				if (GameEngine.GetSoundEnabled()) {
					MainScript.CurrentWeaponInstance.GetComponent<AudioSource>().Play();
				}
				ResetTime = 0f;
				IsShot = true;			
				MainScript.CurrentWeaponInstance.GetComponent<Animator>().SetBool("IsShot", true);
				RecoilFlag = true;

				// While police are inactive, a shot sets the flag and calls Enable on each police
				// car that reports enabled and is not dead.
				if (!GameObject.FindGameObjectWithTag("ParametersProvider").GetComponent<ParametersProviderScript>().PoliceActivate) {
					GameObject[] police = GameObject.FindGameObjectsWithTag("PoliceCar");
					foreach (GameObject p in police) {
						PoliceCarScript policeCar = p.GetComponent<PoliceCarScript>();
						if (policeCar.IsEnabled() && !policeCar.DeadFlag) {
							GameObject.FindGameObjectWithTag("ParametersProvider").GetComponent<ParametersProviderScript>().PoliceActivate = true;
							policeCar.Enable();
						}
					}
				}
			}
		}	
	}

	public void OnEnemy () {
		Sight.GetComponent<SpriteRenderer>().color = new Color(1f, 0f, 0f);
	}	

	public void OnCivilian() {
		Sight.GetComponent<SpriteRenderer>().color = new Color(0f, 1f, 0f);
	}

	public void EnableWeapon (bool enabled) {
		// Returns early when there is no weapon or Start has not yet created the sight.
		if (MainScript.CurrentWeaponInstance == null || Sight == null) {
			return;
		}
		MainScript.CurrentWeaponInstance.GetComponent<SpriteRenderer>().enabled = enabled;
		Sight.GetComponent<SpriteRenderer>().enabled = enabled;
	}
}
