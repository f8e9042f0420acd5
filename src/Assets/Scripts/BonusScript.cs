/*
 * A bonus pickup that sits still until a collision sets it drifting along x at the negated main
 * speed. Each frame it tests the weapon position against its rectangle; a shot, or mere contact
 * for Money, collects it through the provider, hides it and, for money, spawns a floating amount
 * message. It destroys itself LifeTime seconds after collection, and OnDestroy hands its
 * ProviderID back so the provider can revert its effects, so LifeTime also bounds how long a bonus
 * acts.
 */
using UnityEngine;

public class BonusScript : MonoBehaviour {

    public int MoneyCount;
    public float LifeTime;
    public float Speed;
    public Vector3 position;
    public Vector3 Size;
    public int ProviderID;

    protected ParametersProviderScript Parameters;
    protected BonusProviderScript BonusProvider;
    protected bool DestoryFlag;
    public float DestoryTimer;

	public GameObject MessagePrototype;
	
	public float HPFactor = 1.0f;
	public float FragFactor = 1.0f;
	public float MoneyFactor = 1.0f;
	public float FreezeFactor = 1.0f;

	void Awake () {
        Speed = 0;
        Size = GetComponent<SpriteRenderer>().sprite.bounds.size;
        Parameters = GameObject.FindGameObjectWithTag("ParametersProvider").GetComponent<ParametersProviderScript>();
        BonusProvider = GameObject.FindGameObjectWithTag("BonusProvider").GetComponent<BonusProviderScript>();
        DestoryFlag = false;
        DestoryTimer = 0;
	}
    
    void OnCollisionEnter(Collision collision)
    {
        Speed = -Parameters.MainSpeed;
        position = transform.position;
    }

    void Update()
    {
        if ( Speed != 0 ) {
            position.x += Time.deltaTime * Speed;
            transform.position = position;
        }

        if ( Stuff.PointInRect(MainScript.WeaponController.Position, this.transform.position, Size) && !DestoryFlag ) {
            MainScript.WeaponController.OnEnemy();
            if ( MainScript.WeaponController.IsShot || this.tag == "Money" ) {
                if ( GameEngine.GetSoundEnabled() )
                    GetComponent<AudioSource>().Play();

                BonusProvider.SetBonus(ProviderID);
                // Setting DestoryFlag blocks further pickups and starts the lifetime timer below.
                DestoryFlag = true;
                GetComponent<SpriteRenderer>().enabled = false;

				if (tag  == "Money")
				{
					GameObject Temp = (GameObject)Instantiate(MessagePrototype, MainScript.WeaponController.Position, transform.rotation);
					Temp.GetComponent<MessageScript>().SetText("$ " + MoneyCount.ToString());
					Temp.GetComponent<MessageScript>().Fly = true;

					Vector3 scale = new Vector3();
					scale.z = 1.0f;
					// Sizes the message to a tenth of the camera height relative to this sprite,
					// e.g. height 10 and sprite height 0.5 give 10 × 0.1 / 0.5 = 2.
					float newheight = Camera.main.GetComponent<CameraController>().GetHeight() * 0.1f / transform.renderer.bounds.size.y;
					scale.x = newheight;
					scale.y = newheight;
					Temp.GetComponent<MessageScript>().transform.localScale = scale;
					Temp.GetComponent<MessageScript>().SetColor(MaterialsEnum.Green);
				}
            }
        }

        if ( DestoryFlag ) {
            DestoryTimer += Time.deltaTime;
            if ( DestoryTimer >= LifeTime )
                Object.Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        BonusProvider.RemoveBonus(ProviderID);
    }
}
