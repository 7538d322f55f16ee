using UnityEngine;
using UnityEngine.UI;

public class WeaponMeele : MonoBehaviour 
{
	private AudioSource 		source;
	private Animation 			anim;
	private RaycastHit 			rayHit;
	private Ray 				ray;
	/// <summary>
	/// Minimum seconds between swings. saveTime starts at 0, so the first swing is possible only
	/// after 0.75 s.
	/// </summary>
	private float 				delay;
	private float 				saveTime;

	public float 				damage = 100f;
	public AnimationClip 		animationClip;
	public AudioClip[] 			emptyHit;
	public AudioClip[] 			hit;
	public Image 				weaponImage;
	public Sprite 				sprite;
	public Text 				bullets;
	public GameObject 			bloodParticle;

	void Awake()
	{
		//Set the audio source
		source = gameObject.GetComponent<AudioSource>();
		//Set the animation
		anim = gameObject.GetComponent<Animation>();
		//Set the delay between hits
		delay = 0.75f;
	}

	void Update () 
	{
		//Check if we have fired and the time is over the delay
		if(InputManager.fireSingle && saveTime > delay)
		{	
			//If we have set an animation
			if(animationClip)
				//Play it
				anim.Play(animationClip.name);
			//If we don't have an invoke already set
			if(!IsInvoking("Hit"))
				//Invoke hit with a little delay
				Invoke("Hit", 0.15f);
			//Reset the save time
			saveTime = 0;
		}
		//Update the weapon UI => might be an overkill but it works
		weaponImage.sprite = sprite;
		//1 bullet for we have 1 shot
		bullets.text = "1/1";
		// Accumulated after the check, so a swing resets the count for the full delay.
		saveTime += Time.deltaTime;
	}

	/// <summary>
	/// Straight from screen center, with no spread and a 3-unit reach. Any collider hit also plays
	/// an emptyHit sound, and enemies get a hit sound on top of it.
	/// </summary>
	void Hit()
	{
		//Make a ray from the center of the screen
		ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 1f));
		//If we hit something
		if(Physics.Raycast(ray, out rayHit, 3f))
		{
			//If we hit someting and we have set a missing hir sound
			if(rayHit.collider && emptyHit.Length > 0)
				//Play the empty sound
				source.PlayOneShot(emptyHit[Random.Range(0, emptyHit.Length)]);
			//Play force on the object
			if(rayHit.rigidbody)
				rayHit.rigidbody.AddForceAtPosition(Camera.main.transform.forward * 500f, rayHit.point);
			//If the hit object has "Enemy" tag
			if(rayHit.collider.tag == "Enemy")
			{
				//If we have set a hit sound
				if(hit.Length > 0)
					//Play the hit sound
					source.PlayOneShot(hit[Random.Range(0, hit.Length)]);
				//Send a message to the object to apply damage
				rayHit.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
				//Get the object rotation upon hit
				Vector3 p_angles = Quaternion.LookRotation(rayHit.normal).eulerAngles;
				//If we have set a blood particle
				if(bloodParticle)
				{
					//Instantiate a blood particle
					GameObject clone = Instantiate(bloodParticle, rayHit.point, Quaternion.Euler(90f + p_angles.x, p_angles.y, p_angles.z));
					////Destroy particle after 7 sec
					Destroy(clone, 7f);
				}
			}
		}
		//Else if we havent hit something but we have a set a missing hit
		else if(emptyHit.Length > 0)
		{
			//Play the missing hit sound
			source.PlayOneShot(emptyHit[Random.Range(0, emptyHit.Length)]);
		}
	}
}
