using UnityEngine;
using System.Linq;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

/// <summary>
/// The AudioSource is fetched with GetComponent on every shot and reload with no null check, so
/// this attribute keeps one attached.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Weapon : MonoBehaviour 
{
	//Aiming
	[Header("Aiming")]
	[Space(2)]
	[Space(10)]
	public float 			defaultFOV = 60.0f;
	public float 			aimedFOV = 45.0f;
	public float 			smoothFOV = 10.0f;
	public float			smoothAim = 12.5f;
	//Shooting mode
	[Header("Shooting Mode")]
	public FireMode 		fireMode = FireMode.auto;
	public KeyCode 			fireModeSwitchKey = KeyCode.X;
	[Space(4)]
	public bool 			canAutoFire = true;
	public bool 			canSemiFire = true;
	//Weapon stats
	[Header("Weapon Stats")]
	public float 			damage = 60.0f;
	/// <summary>
	/// Seconds between counted shots. Ammo, sound, spread and Hit() are gated by this, but the
	/// shake, muzzle and animation effects are not.
	/// </summary>
	public float 			fireRate = 0.1f;
	[Space(4)]
	private float 			baseSpread =5.0f;
	public  float 			aimSpread = 1.0f;
	public  float 			hipSpread = 5.0f;
	public  float 			maxSpread = 45.0f;
	/// <summary>
	/// Pixels added per counted shot and removed per decay step. With hip 5 and multiplier 4, three
	/// shots give 17 pixels. The spread then falls back to 5 in about 0.45 s.
	/// </summary>
	public  float 			spreadMultiplier = 4.0f;
	[Space(4)]
	public int 				currentAmmo = 30;
	public int 				maxAmmo = 30;
	[Space(4)]
	public int 				ammoInInventory = 120;
	public float 			reloadTime = 1.7f;

	public LayerMask 		mask;
	public PlayerController player;
	public Vector3 			runRotation;
	public Vector3 			hipPosition;
	public Vector3 			aimPosition;
	
	private Vector3 		rot;
	private Vector3 		origRotation;
	private bool 			aim;
	//Animation
	[Header("Animation")]
	[Space(10)]
	[Space(2)]
	public Animation 		anim;
	public AnimationClip 	draw;
	public AnimationClip 	reload;
	public AnimationClip[] 	shoot;
	//Particles
	[Header("Particles")]
	public  Transform 		groundParticle;
	public  Transform 		bloodParticle;
    public  Transform 		concreteParticle;
    public  Transform 		metalParticle;
    public  Transform 		woodParticle;
    public  Transform 		untaggedParticle;    
	//HUD
	public Image 			crosshairObj;
	public Image 			hitMarker; 
	public Image 			weaponImg;  
	public Text 			bulletText; 
	public Sprite 			weaponSprite; 
	//Sounds
	[Header("Sounds")]
	public AudioClip[] 		shootSound;
	public AudioClip 		reloadSound;
	public Light 			fireLight;
	public ParticleSystem 	muzzle;
	public CameraShake 		weaponShake; 
	public CameraShake 		cameraShake; 
	private bool 			isShooting;
	private float 			fireRateTimer = 0.0f;
	private float 			spreadTimer = 0.0f;
	private float 			currentSpread;
	private VignetteAndChromaticAberration blur;
	private float 			radialBlur;
	private float 			vignette;
	private float 			blurDistance;
	private RaycastHit 		hit;
	private bool 			canShoot = true;
	private Ray 			ray;

	public enum FireMode
	{
		single,
		auto
	}

	void Awake()
	{
		// Captured before Update starts lerping the rotation. Leaving run mode returns to this
		// angle.
		origRotation = transform.localEulerAngles;
		blur = Camera.main.gameObject.GetComponent<VignetteAndChromaticAberration>();	
	}

	void Start () 
	{
		aim = false;	
		// While this clip plays, Update forces aim off.
		anim.CrossFade(draw.name, 0.3f);  
	}

	void Update () 
	{
		//Update the HUD
		weaponImg.sprite = weaponSprite;
		bulletText.text = currentAmmo + " / " + ammoInInventory;
		//Rotate the weapon
		transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, rot, Time.deltaTime * smoothAim);
		//Fade out the hit marker
		hitMarker.color = Color.Lerp(hitMarker.color, new Color(1.0f, 1.0f, 1.0f, 0.0f), Time.deltaTime * 5.0f);
		//If player is running make the weapon rotation to run mode
		if (player.playerState == PlayerState.Run) 
		{
			rot = runRotation;
			if(crosshairObj && !crosshairObj.enabled)
				crosshairObj.enabled = true;
		}
		else 
		{
			//Else set it to original rotation
			rot = origRotation;
			//Lerp the crosshair spread
			while(currentSpread > baseSpread && spreadTimer < Time.time && !isShooting)
			{
				// The timer is pushed 0.15 s ahead inside the loop, so the loop body runs at most
				// once per frame. Spread decays one step per 0.15 s, and only while not shooting.
				spreadTimer = Time.time + 0.15f;
				currentSpread -= spreadMultiplier;
			}
			//Clamp base spread
			if(currentSpread < baseSpread)
				currentSpread = baseSpread;

			//Clamp crosshair spread
			if(currentSpread > maxSpread)
				currentSpread = maxSpread;

			//Lerp the crosshair to it's new spread size
			crosshairObj.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Lerp(crosshairObj.rectTransform.sizeDelta.y,70f + currentSpread,Time.deltaTime * 15f));	
			//Switch firemode
			if(Input.GetKeyDown(fireModeSwitchKey))
			{
			    // A switch only happens if the target mode is allowed. If the target mode's flag
			    // is off, the key does nothing.
                if (fireMode == FireMode.single && canAutoFire)
                    fireMode = FireMode.auto;
                else if(fireMode == FireMode.auto && canSemiFire)
                    fireMode = FireMode.single;
            }
			//Make a forward ray from the scren center
			ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f + UnityEngine.Random.Range(-currentSpread,currentSpread), Screen.height * 0.5f + UnityEngine.Random.Range(-currentSpread,currentSpread), 0f)); 
			//Update fire
			if(InputManager.fire && currentAmmo > 0 && canShoot && fireMode == FireMode.auto)
			{
				//Shake the weapon
				if(weaponShake)
					weaponShake.PlayShake(0.1f, 1f, 0.001f);

				//Shake the camera
				if(cameraShake)
					cameraShake.PlayShake(0.1f, 1f, 0.01f);
				
				// This is set every frame the trigger is held, which pauses spread decay. The
				// effects below repeat each frame; only the block gated by fireRateTimer uses
				// ammo.
				isShooting = true;
				//Emit one bullet per click
				muzzle.Emit(1);
				//Enable muzzle light
				fireLight.enabled = true;
				//Rewind the shot the animation
				string _animName = shoot[UnityEngine.Random.Range(0, shoot.Length)].name;
				// Random.Range with int arguments excludes the upper bound, so this index stays
				// inside shoot.
				anim.Rewind(_animName);
				//Play the shoot animation
				anim.CrossFade(_animName, 0.1f);
				//Update the time
				if(fireRateTimer < Time.time)
				{
					//Play the shoot sound
					GetComponent<AudioSource>().PlayOneShot(shootSound[UnityEngine.Random.Range(0, shootSound.Length)]);
					//Update the time
					fireRateTimer = Time.time + fireRate;
					//Update the spread
					currentSpread += spreadMultiplier;
					//Update the ammo
					currentAmmo--;
					//Make the hit
					Hit();
				}
			}
			//Update SINGLE FIRE
			else if(InputManager.fireSingle && currentAmmo > 0 && canShoot && fireMode == FireMode.single)
			{
				//Shake the weapon
				if(weaponShake)
					weaponShake.PlayShake(0.1f, 1f, 0.001f);

				//Shake the camera
				if(cameraShake)
					cameraShake.PlayShake(0.1f, 1f, 0.01f);
				
				isShooting = true;
				//Emit one bullet per click
				muzzle.Emit(1);
				///Enable muzzle light
				fireLight.enabled = true;
				//Rewind the shot the animation
				string _animName = shoot[UnityEngine.Random.Range(0, shoot.Length)].name;
				anim.Rewind(_animName);
				//Play the shoot animation
				anim.CrossFade(_animName, 0.1f);
				//Update the time
				if(fireRateTimer < Time.time)
				{
					//Play the shoot sound
					GetComponent<AudioSource>().PlayOneShot(shootSound[UnityEngine.Random.Range(0, shootSound.Length)]);
					//Update the time
					fireRateTimer = Time.time + fireRate;
					//Update the spread
					currentSpread += spreadMultiplier;
					//Update the ammo
					currentAmmo--;
					//Make the hit
					Hit();
				}
			}
			else
			{
				//Else disable muzzle light
				isShooting = false;
				// The light stays on only during frames with fire input and ammo.
				fireLight.enabled = false;
			}
			//If we press the reload key and we have ammo && we don't have full ammo
			if(InputManager.reload && ammoInInventory > 0 && currentAmmo < maxAmmo)
			{
				// Two paths. If current plus inventory fills the magazine, ReloadOverall runs;
				// otherwise Reload takes everything left. canShoot stays false until the invoked
				// method runs. IsInvoking stops a held key from stacking reloads.
				//Calculate the addition between the current ammo + inventory ammo
				int addition = currentAmmo + ammoInInventory;
				//if the adition is bigger than our full ammo
				if(addition >= maxAmmo)
				{
					//If we are not already invoke ReloadOverall
					if(!IsInvoking("ReloadOverall"))
					{
						//Play reload sound
						GetComponent<AudioSource>().PlayOneShot(reloadSound);
						//Disable shooting while reload
						canShoot = false;
						//Rewind the reload animation
						anim.Rewind(reload.name);
						//Play the reload animation
						anim.CrossFade(reload.name, 0.3f);
						//Invoke the reload method over reloadTime => 1.7
						Invoke("ReloadOverall", reloadTime);
					}
				}
				else if(addition < maxAmmo)
				{
					//If we are not already invoke Reload
					if(!IsInvoking("Reload"))
					{
						//Play reload sound
						GetComponent<AudioSource>().PlayOneShot(reloadSound);
						//Disable shooting while reload
						canShoot = false;
						//Rewind the reload animation
						anim.Rewind(reload.name);
						//Play the reload animation
						anim.CrossFade(reload.name, 0.3f);
						//Invoke the reload method over reloadTime => 1.7
						Invoke("Reload", reloadTime);
					}
				}
			}
			//if we press the fire key and we have ammo && current ammo is 0
			if(InputManager.fire && ammoInInventory > 0 && currentAmmo == 0)
			{
				//Calculate the addition between the current ammo + inventory ammo
				int addition = currentAmmo + ammoInInventory;
				//if the adition is bigger than our full ammo
				if(addition >= maxAmmo)
				{
					//If we are not already invoke ReloadOverall
					if(!IsInvoking("ReloadOverall"))
					{
						//Play reload sound
						GetComponent<AudioSource>().PlayOneShot(reloadSound);
						//Disable shooting while reload
						canShoot = false;
						//Rewind the reload animation
						anim.Rewind(reload.name);
						//Play the reload animation
						anim.CrossFade(reload.name, 0.3f);
						//Invoke the reload method over reloadTime => 1.7
						Invoke("ReloadOverall", reloadTime);
					}
				}
				else if(addition < maxAmmo)
				{
					//If we are not already invoke Reload
					if(!IsInvoking("Reload"))
					{
						//Play the reload sound
						GetComponent<AudioSource>().PlayOneShot(reloadSound);
						//Disable shooting while reload
						canShoot = false;
						//Rewind the reload animation
						anim.Rewind(reload.name);
						//Play the reload animation
						anim.CrossFade(reload.name, 0.3f);
						//Invoke the reload method over reloadTime => 1.7
						Invoke("Reload", reloadTime);
					}
				}
			}
		}
		//If we press the aim button
		if(InputManager.aim)
		{
			//Change the aim value
			aim = !aim;
		}
		//If we are reloading, drawing or running
		if(anim.IsPlaying(reload.name) || anim.IsPlaying(draw.name) || player.playerState == PlayerState.Run)
			//Disable the aim
			aim = false;

		//If we are in aim
		if(aim)
		{
			//Change the base spread to aim spread
			baseSpread = aimSpread;
			//If we have set a blur effect
			if(blur)
			{
				//Change the blur and vignette values
				vignette = 0.2f;
				// These are the targets while aiming. The lerp below eases the camera effect
				// toward them at a rate of 10 per second.
				blurDistance = 1.0f;
				radialBlur = 0.4f;
			}
		}
		else
		{
			//Change the base spread to hip spread
			baseSpread = hipSpread;
			//If we have set a blur effect
			if(blur)
			{
				//Change the blur and vignette values
				vignette = 0f;
				blurDistance = 0f;
				radialBlur = 0f;
			}
		}
		//If we have set a blur effect
		if(blur)
		{
			//Lerp the effects 
			blur.intensity = Mathf.Lerp(blur.intensity, vignette, Time.deltaTime * 10f);			
			blur.blurSpread = Mathf.Lerp(blur.blurSpread, blurDistance, Time.deltaTime * 10f);			
			blur.blur = Mathf.Lerp(blur.blur, radialBlur, Time.deltaTime * 10f);	
		}
		//if we are aiming and we are not running
		if(aim && player.playerState != PlayerState.Run)
		{
			//If we have set a crosshair object and the crosshair object enable is true
			if(crosshairObj && crosshairObj.enabled)
				//Disable crosshair object
				crosshairObj.enabled = false;

			//Lerp weapon position to the aim position
			transform.localPosition = Vector3.Lerp(transform.localPosition, aimPosition, Time.deltaTime * smoothAim);		
			//Lerp the camera field of view to aimed field of view
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, aimedFOV, Time.deltaTime * smoothFOV);
		}
		else
		{
			//If we have set a crosshair object and we are not running
			if(crosshairObj && player.playerState != PlayerState.Run)
			{
				//if the crosshair object is not enable
				if(!crosshairObj.enabled)
					//Enable the crosshair object
					crosshairObj.enabled = true;
			}
			else if(player.playerState == PlayerState.Run && crosshairObj && crosshairObj.enabled)
			{
				//Else disable the crosshair object
				crosshairObj.enabled = false;
			}
			//Lerp the weapon position to the hip position
			transform.localPosition = Vector3.Lerp(transform.localPosition, hipPosition, Time.deltaTime * smoothAim);	
			//Lerp the camera field of view to default field of view
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, defaultFOV, Time.deltaTime * smoothFOV);
		}
	}

	/// <summary>
	/// Reached only when current plus inventory is at least maxAmmo, so inventory stays
	/// non-negative. With current 10, inventory 50 and max 30, inventory becomes 30 and current
	/// becomes 30.
	/// </summary>
	void ReloadOverall()
	{
		//Refill from the inventory extract the current ammo
		ammoInInventory -= maxAmmo - currentAmmo;
		//Refill weapon
		currentAmmo = maxAmmo;
		//Enable shoot after reload is over
		canShoot = true;
	}

	/// <summary>
	/// Reached only when current plus inventory is below maxAmmo, so the subtraction goes negative
	/// and adding its absolute value brings inventory to 0. With current 5, inventory 10 and max
	/// 30, inventory goes 10 → -15 → 0 and current becomes 15.
	/// </summary>
	void Reload()
	{
		//Return the current ammo
		int addition = currentAmmo + ammoInInventory;
		//Remove the ammo from inventory
		ammoInInventory -= maxAmmo - currentAmmo;
		//Make sure the ammo is bigger than 0
		ammoInInventory += Mathf.Abs(ammoInInventory);
		//set the inventory ammo in the new current ammo
		currentAmmo = addition;
		//Enable shoot after reload is over
		canShoot = true;
	}

	/// <summary>
	/// Uses the ray built earlier this frame, spread offset included, with a 100-unit range.
	/// Surface effects depend on the hit transform's tag; every branch except Enemy also requires
	/// groundParticle to be set.
	/// </summary>
	void Hit()
	{
		//If the ray hit somthing
		if(Physics.Raycast(ray, out hit, 100f))		
		{
			//Play force on the object
			if(hit.rigidbody)
				hit.rigidbody.AddForceAtPosition(Camera.main.transform.forward * 500f, hit.point);
			//If we hit a collider with an "Untagged" tag
			if(hit.transform.tag == "Untagged" && groundParticle)
			{
				//Instantiate an untagged particle
				Vector3 p_angles = Quaternion.LookRotation(hit.normal).eulerAngles;
				// LookRotation of the surface normal is tilted 90° on X to orient the effect
				// against the surface. Each clone is destroyed after 7 s.
				Transform clone = Instantiate(untaggedParticle, hit.point, Quaternion.Euler(90f + p_angles.x, p_angles.y, p_angles.z));
				//Destroy particle after 7 sec
				Destroy(clone.gameObject, 7f);			
			}
			//If we hit a collider with an "Concrete" tag
			if(hit.transform.tag == "Concrete" && groundParticle)
			{
				//Instantiate a concrete particle
				Vector3 p_angles = Quaternion.LookRotation(hit.normal).eulerAngles;
				Transform clone = Instantiate(concreteParticle, hit.point, Quaternion.Euler(90f + p_angles.x, p_angles.y, p_angles.z));
				//Destroy particle after 7 sec
				Destroy(clone.gameObject, 7f);			
			}
			//If we hit a collider with an "Asphalt" tag
			if(hit.transform.tag == "Asphalt" && groundParticle)
			{
				//Instantiate a concrete particle
				Vector3 p_angles = Quaternion.LookRotation(hit.normal).eulerAngles;
				Transform clone = Instantiate(concreteParticle, hit.point, Quaternion.Euler(90f + p_angles.x, p_angles.y, p_angles.z));
				//Destroy particle after 7 sec
				Destroy(clone.gameObject, 7f);			
			}
			//If we hit a collider with an "Wood" tag
			if(hit.transform.tag == "Wood" && groundParticle)
			{
				//Instantiate a wood particle
				Vector3 p_angles = Quaternion.LookRotation(hit.normal).eulerAngles;
				Transform clone = Instantiate(woodParticle, hit.point, Quaternion.Euler(90f + p_angles.x, p_angles.y, p_angles.z));
				//Destroy particle after 7 sec
				Destroy(clone.gameObject, 7f);			
			}
			//If we hit a collider with an "Dirt" tag
			if(hit.transform.tag == "Dirt" && groundParticle)
			{
				//Instantiate a ground particle
				Vector3 p_angles = Quaternion.LookRotation(hit.normal).eulerAngles;
				Transform clone = Instantiate(groundParticle, hit.point, Quaternion.Euler(90f + p_angles.x, p_angles.y, p_angles.z));
				//Destroy particle after 7 sec
				Destroy(clone.gameObject, 7f);			
			}
			//If we hit a collider with an "Metal" tag
			if(hit.transform.tag == "Metal")
			{
				//If we have set a ground particle
				if(groundParticle)
				{
					//Instantiate a metal particle
					Vector3 p_angles = Quaternion.LookRotation(hit.normal).eulerAngles;
					Transform clone = Instantiate(metalParticle, hit.point, Quaternion.Euler(90f + p_angles.x, p_angles.y, p_angles.z));
					//Destroy particle after 7 sec
					Destroy(clone.gameObject, 7f);			
				}
			}
			//If the hit object has "Enemy" tag
			else if(hit.transform.tag == "Enemy")
			{
				//Send message to the object to apply damage
				hit.collider.gameObject.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);				
				//If we have set a blood particle and the object we hit is on none of the layers we set to hit
				if(bloodParticle && ((int)mask & (1 << hit.transform.gameObject.layer)) == 0)
				{
					//Instantiate a blood particle
					Vector3 p_angles = Quaternion.LookRotation(hit.normal).eulerAngles;
					Transform clone = Instantiate(bloodParticle, hit.point, Quaternion.Euler(90f + p_angles.x, p_angles.y, p_angles.z));
					//Destroy particle after 7 sec
					Destroy(clone.gameObject, 7f);
				}
				//Show hitmarker
				// Setting the marker to full alpha makes it visible. Update then fades it
				// toward zero at a rate of 5 per second.
				hitMarker.color = new Color(1,1,1,1);

			}
		}		
	}
}
