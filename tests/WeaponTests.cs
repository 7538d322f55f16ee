/*
 * Drives the weapons of the scene built by SceneTest. These are firing, with its damage, push and
 * impact effects, then reloading, aiming and running, the knife, slot switching and pick-ups. The
 * AK starts current with 30 rounds and 120 in the inventory. Most tests open with a second of idle
 * time, because input is ignored while a weapon's draw plays.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using Xunit;

// Jobs 5 to 10: firing, reload, aim and run, the knife, switching and pick-ups.
public class WeaponTests : SceneTest
{
	/// <summary>
	/// These accessors look the component up on each use, so every assert reads the current state.
	/// </summary>
	Weapon ak { get { return Get<Weapon>("AK"); } }
	WeaponManager slots { get { return Get<WeaponManager>("Weapons"); } }
	Vector3 enemyVelocity { get { return Get<Rigidbody>("Enemy").velocity; } }
	float crosshairHeight { get { return Get<Image>("Crosshair").rectTransform.sizeDelta.y; } }

	[Fact]
	public void Firing_SpendsARoundPerFireRateAndHitsTheEnemy()
	{
		// Adding DamageTaken first lets the enemy take the ApplyDamage messages and add them up.
		DamageTaken damage = scene["Enemy"].AddComponent<DamageTaken>();
		Run("1 Mouse0");
		// The range 8 to 10 allows for where the first and last shot fall inside the one second.
		int shots = 30 - ak.currentAmmo;
		Assert.InRange(shots, 8, 10);
		// Each hit is expected to give 60 damage, 10 units of z velocity and one blood clone. For
		// example, 9 shots give 540 damage and a z velocity of 90.
		Assert.Equal(60f * shots, damage.total);
		Assert.Equal(10f * shots, enemyVelocity.z, 3);
		Assert.Equal(shots, Clones("BloodParticle"));
		Assert.True(Get<Image>("HitMarker").color.a > 0.5f);
		// The extra 0.1 s lets the ammo text refresh as "magazine / inventory", with the inventory
		// still 120.
		Run("0.1");
		Assert.Equal(ak.currentAmmo + " / 120", Get<Text>("Bullets").text);
	}

	[Fact]
	public void Firing_GrowsTheSpreadAndShakesWhileShootingThenSettles()
	{
		Run("1");
		// The crosshair rests at 75, grows past 95 while firing and settles back within 2 s. By
		// then the camera and weapon holder are back at the zero local position.
		Assert.Equal(75f, crosshairHeight, 1);
		Run("1 Mouse0");
		Assert.True(crosshairHeight > 95f);
		Assert.NotEqual(new Vector3(), scene["Main Camera"].transform.localPosition);
		Run("2");
		Assert.Equal(75f, crosshairHeight, 1);
		Assert.Equal(new Vector3(), scene["Main Camera"].transform.localPosition);
		Assert.Equal(new Vector3(), scene["Weapons"].transform.localPosition);
	}

	[Fact]
	public void Firing_SwitchesModeOnlyWhereAllowedAndSingleFiresOncePerPress()
	{
		// X turns auto into single. Then a held second of fire spends one round, and each new
		// press spends one more.
		Run("0.1 X");
		Assert.Equal(Weapon.FireMode.single, ak.fireMode);
		Run("1 Mouse0");
		Assert.Equal(29, ak.currentAmmo);
		Run("0.2 Mouse0");
		Assert.Equal(28, ak.currentAmmo);
		// With one mode disallowed, X must leave the weapon in the other mode.
		Run("set AK canAutoFire false");
		Run("0.1 X");
		Assert.Equal(Weapon.FireMode.single, ak.fireMode);
		Run("set AK fireMode auto");
		Run("set AK canSemiFire false");
		Run("0.1 X");
		Assert.Equal(Weapon.FireMode.auto, ak.fireMode);
	}

	[Theory]
	[InlineData("Untagged", "UntaggedParticle")]
	[InlineData("Concrete", "ConcreteParticle")]
	[InlineData("Asphalt", "ConcreteParticle")]
	[InlineData("Wood", "WoodParticle")]
	[InlineData("Dirt", "GroundParticle")]
	[InlineData("Metal", "MetalParticle")]
	public void Firing_LeavesTheSurfaceEffectOfTheTagItHits(string tag, string particle)
	{
		// Hiding the enemy lets the shot reach the wall. Asphalt shares the concrete effect and
		// Dirt uses the ground effect. No enemy hit means the hit marker stays clear.
		Run("set Enemy active false");
		Run("set Wall tag " + tag);
		Run("0.1 Mouse0");
		Assert.Equal(1, Clones(particle));
		Assert.Equal(0f, Get<Image>("HitMarker").color.a);
		// Eight seconds later the impact clone is expected to be gone.
		Run("8");
		Assert.Equal(0, Clones(particle));
	}

	[Fact]
	public void Firing_ReloadsWhenTheMagazineIsEmpty()
	{
		// On an empty magazine, fire shoots nothing and starts a reload. That reload moves 30
		// rounds, leaving 120 − 30 = 90.
		Run("set AK currentAmmo 0");
		Run("0.5 Mouse0");
		Assert.Equal(0, ak.currentAmmo);
		Run("2");
		Assert.Equal(30, ak.currentAmmo);
		Assert.Equal(90, ak.ammoInInventory);
	}

	[Fact]
	public void Reload_FillsTheMagazineAfterReloadTimeWithNoShooting()
	{
		// Fire held during the reload spends nothing. The inventory loses exactly the rounds
		// added: with 25 left it drops by 5, to 115.
		Run("0.5 Mouse0");
		int left = ak.currentAmmo;
		Run("0.1 R");
		Run("1 Mouse0");
		Assert.Equal(left, ak.currentAmmo);
		Run("1");
		Assert.Equal(30, ak.currentAmmo);
		Assert.Equal(120 - (30 - left), ak.ammoInInventory);
	}

	[Fact]
	public void Reload_TakesAllThatIsLeftWhenTheInventoryCannotFillTheMagazine()
	{
		// Filling needs 25 rounds but only 10 remain, so all 10 move: 15 in the magazine and 0
		// left.
		Run("set AK currentAmmo 5");
		Run("set AK ammoInInventory 10");
		Run("0.1 R");
		Run("2");
		Assert.Equal(15, ak.currentAmmo);
		Assert.Equal(0, ak.ammoInInventory);
	}

	[Fact]
	public void Reload_DoesNothingWithAFullMagazineOrAnEmptyInventory()
	{
		// R on a full magazine starts no reload, so 0.3 s of fire spends between 1 and 5 rounds.
		Run("0.1 R");
		Run("0.3 Mouse0");
		Assert.InRange(ak.currentAmmo, 25, 29);
		int left = ak.currentAmmo;
		// With an empty inventory, R must change nothing.
		Run("set AK ammoInInventory 0");
		Run("0.1 R");
		Run("2");
		Assert.Equal(left, ak.currentAmmo);
		Assert.Equal(0, ak.ammoInInventory);
	}

	[Fact]
	public void AimAndRun_TogglesAimAndTurnsTheWeaponWhileRunning()
	{
		VignetteAndChromaticAberration blur = Get<VignetteAndChromaticAberration>("Main Camera");
		// The first second lets the draw end, and the second after Mouse1 lets the aim settle.
		Run("1");
		Run("0.1 Mouse1");
		Run("1");
		// Aimed, the camera should read 45° of view, the crosshair should be hidden, the blur
		// should be at its aim values, the weapon at its aim z, and the crosshair height at 71
		// rather than 75.
		Assert.Equal(45f, Camera.main.fieldOfView, 0);
		Assert.False(Get<Image>("Crosshair").enabled);
		Assert.Equal(0.2f, blur.intensity, 2);
		Assert.Equal(1f, blur.blurSpread, 2);
		Assert.Equal(0.4f, blur.blur, 2);
		Assert.Equal(ak.aimPosition.z, ak.transform.localPosition.z, 2);
		Assert.Equal(71f, crosshairHeight, 0);
		// Mouse1 toggles, so a second press restores the 60° view and the crosshair.
		Run("0.1 Mouse1");
		Run("1");
		Assert.Equal(60f, Camera.main.fieldOfView, 0);
		Assert.True(Get<Image>("Crosshair").enabled);
		// Holding LeftShift for a second turns the weapon to its run yaw, and a second after
		// release brings it back to 0.
		Run("1 LeftShift");
		Assert.Equal(ak.runRotation.y, ak.transform.localEulerAngles.y, 0);
		Run("1");
		Assert.Equal(0f, ak.transform.localEulerAngles.y, 0);
	}

	[Fact]
	public void AimAndRun_AimsWhenTheCameraHasNoBlurEffect()
	{
		// The weapon wakes to a main camera that has no blur effect.
		scene["Main Camera"].components.Remove(Get<VignetteAndChromaticAberration>("Main Camera"));
		// Sending Awake makes the weapon look up the camera again, now without the effect, before
		// aiming.
		scene["AK"].SendMessage("Awake", null);
		Run("1");
		Run("0.1 Mouse1");
		Run("1");
		Assert.Equal(45f, Camera.main.fieldOfView, 0);
	}

	[Fact]
	public void AimAndRun_AimIsDroppedWhileDrawingReloadingOrRunning()
	{
		// Mouse1 pressed during the draw has no lasting effect, so the view stays at 60.
		Run("0.1 Mouse1");
		Run("1");
		Assert.Equal(60f, Camera.main.fieldOfView, 0);
		// With 20 rounds the magazine is not full, so R really reloads and cancels the aim.
		Run("set AK currentAmmo 20");
		Run("0.1 Mouse1");
		Run("0.1 R");
		Run("3");
		Assert.Equal(60f, Camera.main.fieldOfView, 0);
		// The aim is also dropped by running.
		Run("0.1 Mouse1");
		Run("1 LeftShift");
		Run("1");
		Assert.Equal(60f, Camera.main.fieldOfView, 0);
	}

	[Fact]
	public void Melee_SwingsTheKnifeAndHitsWithinReach()
	{
		DamageTaken damage = scene["Enemy"].AddComponent<DamageTaken>();
		// After the first second, Q selects the knife, and the second second lets its draw end.
		// The knife's ammo text reads "1/1".
		Run("1");
		Run("0.1 Q");
		Run("1");
		Assert.Equal("1/1", Get<Text>("Bullets").text);
		// The knife hit lands after a delay: none after 0.1 s, and 100 damage with one blood clone
		// after 0.2 s.
		Run("0.1 Mouse0");
		Assert.Equal(0f, damage.total);
		Run("0.1");
		Assert.Equal(100f, damage.total);
		Assert.Equal(10f, enemyVelocity.z, 3);
		Assert.Equal(1, Clones("BloodParticle"));
		// With an empty hit sound list the next swing must still hit and bleed.
		Get<WeaponMeele>("Knife").hit = new AudioClip[0];
		Run("1");
		Run("0.1 Mouse0");
		Run("0.1");
		Assert.Equal(200f, damage.total);
		Assert.Equal(2, Clones("BloodParticle"));
	}

	[Fact]
	public void Melee_SwingsAtMostEvery075SecondsAndReachesThreeUnits()
	{
		DamageTaken damage = scene["Enemy"].AddComponent<DamageTaken>();
		Run("1");
		Run("0.1 Q");
		Run("1");
		Run("0.1 Mouse0");
		Run("0.3");
		// This press comes about 0.4 s after the first, inside 0.75 s, so it adds nothing. The
		// next press, about 1 s after the first, adds another 100.
		Run("0.1 Mouse0");
		Run("0.5");
		Assert.Equal(100f, damage.total);
		Run("0.1 Mouse0");
		Run("0.5");
		Assert.Equal(200f, damage.total);
		// At 3.6 units the enemy is beyond the knife's reach of 3, so this swing adds nothing.
		scene["Enemy"].transform.position = new Vector3(0f, 0f, 3.6f);
		Run("0.1 Mouse0");
		Run("0.5");
		Assert.Equal(200f, damage.total);
	}

	[Fact]
	public void WeaponSwitching_PutsAwayAndDrawsTheNextFilledSlot()
	{
		// With the secondary and special slots empty, Q skips them: AK goes to the knife, then
		// back to the AK. The knife's draw clip and draw sound start with it.
		Run("1");
		Run("0.1 Q");
		Assert.Equal(WeaponManager.CurrentWeapon.meele, slots.weaponType);
		Assert.True(scene["Knife"].activeSelf);
		Assert.False(scene["AK"].activeSelf || scene["PM"].activeSelf || scene["Special"].activeSelf);
		Assert.True(Get<Animation>("Knife").IsPlaying("draw"));
		Assert.Equal(slots.soundDraw, Get<AudioSource>("Knife").clip);
		Run("1");
		Run("0.1 Q");
		Assert.Equal(scene["AK"], slots.curWeapon);
		Assert.True(scene["AK"].activeSelf);
		Assert.False(scene["Knife"].activeSelf);
	}

	[Fact]
	public void WeaponSwitching_IsBlockedWhileTheDrawClipPlays()
	{
		// Q during the opening draw is ignored, so the AK stays.
		Run("0.1 Q");
		Assert.Equal(scene["AK"], slots.curWeapon);
		Assert.False(scene["Knife"].activeSelf);
	}

	[Fact]
	public void WeaponSwitching_CyclesPrimarySecondaryMeeleSpetial()
	{
		Run("call Weapons SetSecondary PM");
		Run("call Weapons SetDetector Detector");
		// The detector pick-up leaves the special slot current, so the first Q wraps to the AK,
		// and then runs through PM, the knife and the special slot.
		string[] order = { "AK", "PM", "Knife", "Special" };
		foreach (string next in order)
		{
			Run("1");
			Run("0.1 Q");
			Assert.Equal(scene[next], slots.curWeapon);
			Assert.True(scene[next].activeSelf);
		}
	}

	[Fact]
	public void PickUps_PutTheObjectInItsSlotAndSelectIt()
	{
		// Each pick-up fills its slot, selects it and hides the weapon that was out.
		Run("call Weapons SetSecondary PM");
		Assert.Equal(scene["PM"], slots.secondaryWeapon);
		Assert.Equal(WeaponManager.CurrentWeapon.secondary, slots.weaponType);
		Assert.True(scene["PM"].activeSelf);
		Assert.False(scene["AK"].activeSelf);
		// The detector goes into the special slot and shows both Special and Detector.
		Run("call Weapons SetDetector Detector");
		Assert.Equal(scene["Special"], slots.spetial);
		Assert.True(scene["Special"].activeSelf && scene["Detector"].activeSelf);
		Assert.False(scene["PM"].activeSelf);
		// The bolt shares the special slot with the detector.
		Run("call Weapons SetBolt Bolt");
		Assert.Equal(scene["Special"], slots.spetial);
		Assert.True(scene["Bolt"].activeSelf);
		Run("call Weapons SetMeele Knife");
		Assert.Equal(WeaponManager.CurrentWeapon.meele, slots.weaponType);
		Assert.True(scene["Knife"].activeSelf);
		// PM then replaces the AK as the primary weapon, and the knife and special slot are
		// hidden.
		Run("call Weapons SetPrimary PM");
		Assert.Equal(scene["PM"], slots.primaryWeapon);
		Assert.Equal(WeaponManager.CurrentWeapon.primary, slots.weaponType);
		Assert.True(scene["PM"].activeSelf);
		Assert.False(scene["Knife"].activeSelf || scene["Special"].activeSelf);
	}
}
