using UnityEngine;
using System.Collections;

public class WeaponManager : MonoBehaviour 
{
	/// <summary>
	/// Switching cycles primary → secondary → meele → spetial → primary, skipping empty slots. If
	/// every other slot is empty, the current slot stays selected.
	/// </summary>
	public enum 			CurrentWeapon {primary, secondary, meele, spetial}
	public GameObject 		primaryWeapon;
	public GameObject 		secondaryWeapon;
	public GameObject 		spetial;
	public GameObject 		meele;
	public GameObject 		detector;
	public GameObject 		bolt;	
	public GameObject 		ak;
	public GameObject 		pm;
	public GameObject 		knife;
	public GameObject 		akBulletPrefab;
	public GameObject 		pmBulletPrefab;	
	public GameObject 		invAK;
	public GameObject 		invPM;	
	public GameObject 		invKnife;
	public GameObject 		invDetector;
	public GameObject 		invBolt;
	public CurrentWeapon 	weaponType;
	public AudioClip 		soundDraw;
	public string 			animDraw;	
	public GameObject 		curWeapon;
	private bool 			switching;

	/// <summary>
	/// SelectWeapon dereferences its argument, so curWeapon must be assigned before Awake runs.
	/// </summary>
	void Awake()
	{
		//Select the weapon
		SelectWeapon(curWeapon);
	}

	/// <summary>
	/// Input is accepted only when no putaway is pending and the weapon's animDraw clip is not
	/// playing.
	/// </summary>
	void Update () 
	{
		//Check for input 
		//if we press change weapon
		//If we don't switch the new weapon
		if(InputManager.changeWeapon && !switching)
		{
			//If we have cur weapon avialable
			if(curWeapon)
			{
				//If we have no animation or the current weapon draw animation is not playing
				if(curWeapon.GetComponent<Animation>() == null || !curWeapon.GetComponent<Animation>().IsPlaying(animDraw))	
				{
					// switch to the new weapon
					WeaponSwitch();
				}
			}
			else
			{
				// switch to the new weapon
				WeaponSwitch();
			}
		}
	}

	/// <summary>
	/// weaponType and curWeapon change at once. The model swap happens in Putaway after a short
	/// wait, so for that moment curWeapon points to the new slot while the old model is still
	/// shown.
	/// </summary>
	public void WeaponSwitch()
	{
		if(weaponType == CurrentWeapon.spetial)
		{
			//If there is a weapon in the 1 slot
			if(primaryWeapon != null)
			{
				//Putaway the current weapon
				StartCoroutine(Putaway(primaryWeapon));
				//Swap to 1 slot
				weaponType = CurrentWeapon.primary;
			}
			//Else if there is a wepaon in the 2 slot
			else if(secondaryWeapon != null)
			{
				//Putaway the current weapon
				StartCoroutine(Putaway(secondaryWeapon));
				//Swap to 2 slot
				weaponType = CurrentWeapon.secondary;
			}
			//Else if there is a weapon in the meele slot
			else if(meele != null)
			{
				//Putaway the current weapon
				StartCoroutine(Putaway(meele));
				//Swap to meele slot
				weaponType = CurrentWeapon.meele;
			}
			//Else if there is a weapon in the sppetial slot
			else if(spetial != null)
			{
				//Swap to spetial slot
				weaponType = CurrentWeapon.spetial;
			}
		}

		else if(weaponType == CurrentWeapon.primary)
		{
			//If there is a weapon in the 2 slot
			if(secondaryWeapon != null)
			{
				//Putaway the current weapon
				StartCoroutine(Putaway(secondaryWeapon));
				//Swap to 2 slot
				weaponType = CurrentWeapon.secondary;
			}
			//Else if there is a weapon in the meele slot
			else if(meele != null)
			{
				//Putaway the current weapon
				StartCoroutine(Putaway(meele));
				//Swap to meele slot
				weaponType = CurrentWeapon.meele;
			}
			//Else if there is a weapon in the sppetial slot
			else if(spetial != null)
			{
				//Putaway the current weapon
				StartCoroutine(Putaway(spetial));
				//Swap to spetial slot
				weaponType = CurrentWeapon.spetial;
			}
			//Else if there is a weapon in the 1 slot
			else if(primaryWeapon != null)
			{
				//Swap to 1 slot
				weaponType = CurrentWeapon.primary;
			}
		}

		// Handle switching from the secondary weapon
		else if(weaponType == CurrentWeapon.secondary)
		{
			//If there is a weapon in the meele slot
			if(meele != null)
			{
				//Putaway the current weapon
				StartCoroutine(Putaway(meele));
				//Swap to meele slot
				weaponType = CurrentWeapon.meele;
			}
			//Else if there is a weapon in the sppetial slot
			else if(spetial != null)
			{
				//Putaway the current weapon
				StartCoroutine(Putaway(spetial));
				//Swap to spetial slot
				weaponType = CurrentWeapon.spetial;
			}
			//Else if there is a weapon in the 1 slot
			else if(primaryWeapon != null)
			{
				//Putaway the current weapon
				StartCoroutine(Putaway(primaryWeapon));
				//Swap to 1 slot
				weaponType = CurrentWeapon.primary;
			}
			//Else if there is a weapon in the 2 slot
			else if(secondaryWeapon != null)
			{
				//Swap to 2 slot
				weaponType = CurrentWeapon.secondary;
			}
		}

		// Handle switching from the meele weapon
		else if(weaponType == CurrentWeapon.meele)
		{
			//If there is a weapon in the spetial slot
			if(spetial != null)
			{
				//Putaway the current weapon
				StartCoroutine(Putaway(spetial));
				//Swap to spetial slot
				weaponType = CurrentWeapon.spetial;
			}
			//Else if there is a weapon in the 1 slot
			else if(primaryWeapon != null)
			{
				//Putaway the current weapon
				StartCoroutine(Putaway(primaryWeapon));
				//Swap to 1 slot
				weaponType = CurrentWeapon.primary;
			}
			//Else if there is a weapon in the 2 slot
			else if(secondaryWeapon != null)
			{
				//Putaway the current weapon
				StartCoroutine(Putaway(secondaryWeapon));
				//Swap to 2 slot
				weaponType = CurrentWeapon.secondary;
			}
			//Else if there is a weapon in the meele
			else if(meele != null)
			{
				//Swap to meele slot
				weaponType = CurrentWeapon.meele;
			}
		}

		// Set the a appropriate weapon object based on the new value of weaponType
		if(weaponType == CurrentWeapon.meele)
		{
			//Select the meele
			curWeapon = meele;
		}
		else if(weaponType == CurrentWeapon.primary)
		{
			//Select the 1 slot
			curWeapon = primaryWeapon;
		}
		else if(weaponType == CurrentWeapon.secondary)
		{
			//Select the 2 slot
			curWeapon = secondaryWeapon;	
		}
		else if(weaponType == CurrentWeapon.spetial)
		{
			//Select the spetial slot
			curWeapon = spetial;
		}
	}

	//This method deselect the 3d models in the player slot holder
	void DeselectAll()
	{
		//for each child in player slot holder
		for (int i = 0; i< transform.childCount; i++) 
		{
			//if the child has active gameobject
			if(transform.GetChild(i).gameObject.activeSelf)
				//Deactivate it
		        transform.GetChild(i).gameObject.SetActive(false);
		}
	}

	// Putaway animation
	IEnumerator Putaway(GameObject weapon) 
	{
		//While the weapon swap => enable switching
		switching = true;
		// While waiting, switching stays true and blocks further input. SelectWeapon clears it, so
		// no clear happens if the holder has one child or curWeapon is empty.
		yield return new WaitForSeconds(0.01f);
		//if we have 3d gameobject inthe hldder && the cur weapon is set
		if(transform.childCount > 1 && curWeapon)
		{
			//Select weapon
			SelectWeapon(weapon);
		}
	}

	//This method selects the weapon
	void SelectWeapon(GameObject weapon) 
	{
		//Set the cur weapon
		curWeapon = weapon;		
		//If the weapon has animation && the weapon animation clip is the draw animation
		if(curWeapon.GetComponent<Animation>() != null && curWeapon.GetComponent<Animation>().clip && curWeapon.GetComponent<Animation>().clip.name == animDraw)
		{
			//Rewind the draw animation
			curWeapon.GetComponent<Animation>().Rewind(animDraw);
			//Play the draw animation
			curWeapon.GetComponent<Animation>().Play(animDraw);
		}
		//Deselect all 3d models in player slot holder
		DeselectAll();
		//Activate the weapon
		weapon.SetActive(true);
		//If the weapon have audio source
		if(curWeapon.GetComponent<AudioSource>() != null)
		{
			//Play the draw sound
			curWeapon.GetComponent<AudioSource>().clip = soundDraw;
			// This replaces the source's clip, so whatever clip the weapon had assigned is lost
			// after a draw.
			curWeapon.GetComponent<AudioSource>().Play();
		}
		//disable switching
		switching = false;
	}

	//This method picks up the weapon and selects it in the weapon holder
	public void SetPrimary(GameObject go)
	{
		//If we have primary weapon
		if(primaryWeapon != null)
			//Disable the current one
			primaryWeapon.SetActive(false);
		//Set reference of the weapon
		primaryWeapon = go;
	   	//Set the current weapon to primary
		weaponType = CurrentWeapon.primary;
		//Select the weapon
		SelectWeapon(primaryWeapon);
	}

	//This method picks up the weapon and selects it in the weapon holder
	public void SetSecondary(GameObject go)
	{
		//If we have secondary weapon
		if(secondaryWeapon != null)
			//Disable the current one
			secondaryWeapon.SetActive(false);
		//Set reference of the weapon  
		secondaryWeapon = go;
		//Set the current weapon to secondary
		weaponType = CurrentWeapon.secondary;
		//Select the weapon
		SelectWeapon(secondaryWeapon);
	}
	//This method picks up the weapon and selects it in the weapon holder
	public void SetMeele(GameObject go)
	{
		//If we have meele weapon
		if(meele != null)
			//Disable the current one
			meele.SetActive(false);
		//Set reference of the weapon 
		meele = go;
		//Set the current weapon to meele
		weaponType = CurrentWeapon.meele;
		//Select the weapon
		SelectWeapon(meele);
	}
	//This method picks up the weapon and selects it in the weapon holder
	public void SetDetector(GameObject go)
	{
		//If we have the weapon
		if(detector != null)
			//Disable the current one
			detector.SetActive(false);
		//Set reference of the weapon 
		detector = go;
		// Detector and bolt share the special slot through their parent. The parent becomes
		// spetial, and the picked item is activated under it.
		detector.SetActive(true);

		//Set the spetial weapon as the holder of detector
		spetial = detector.transform.parent.gameObject;

		//Set the current weapon to spetial slot
		weaponType = CurrentWeapon.spetial;
		//Select the weapon
		SelectWeapon(spetial);
	}

	//This method picks up the weapon and selects it in the weapon holder
	public void SetBolt(GameObject go)
	{
		//If we have the weapon
		if(bolt != null)
			//Disable the current one
			bolt.SetActive(false);
		//Set reference of the weapon 
		bolt = go;
		// The special slot becomes this item's parent, replacing any earlier detector holder
		// reference.
		bolt.SetActive(true);

		//Set the spetial weapon as the holder of bolt
		spetial = bolt.transform.parent.gameObject;

		//Set the current weapon to spetial slot
		weaponType = CurrentWeapon.spetial;
		//Select the weapon
		SelectWeapon(spetial);
	}
}
