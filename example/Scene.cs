// The host's part that Unity's editor plays: the scene, built in code as a scene file would hold it.
// Each object is made inactive, its fields are set as the Inspector would, then it is activated.
// Sprites, clips and materials are blank named placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Scene
{
	// Builds and starts the scene; the objects by name.
	public static Dictionary<string, GameObject> Build()
	{
		// Seeding the random generator before any script wakes makes every random draw repeat from
		// one run to the next.
		UnityEngine.Random.InitState(1);
		// Maps each name to its object for callers. An object made again under the same name
		// replaces the entry, while the earlier object stays in made.
		Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
		// Creation order puts each parent before its children, because Add takes an existing
		// parent; the activation loop at the end depends on this.
		List<GameObject> made = new List<GameObject>();
		GameObject Add(string name, GameObject parent = null, bool rect = false)
		{
			// UI objects get a RectTransform in place of a plain transform;
			// crosshair.rectTransform and the cast on Grid's transform rely on it.
			GameObject o = new GameObject(name, rect ? new[] { typeof(RectTransform) } : new Type[0]);
			// Objects stay inactive until the end, so no Awake runs while fields are still unset.
			o.SetActive(false);
			if (parent != null)
				o.transform.SetParent(parent.transform);
			made.Add(o);
			return objects[name] = o;
		}
		AnimationClip Clip(string name, float length) { return new AnimationClip { name = name, length = length }; }
		AudioClip Sound(string name) { return new AudioClip { name = name }; }
		Color Rgb(float r, float g, float b) { return new Color(r, g, b, 1f); }
		// Every animated object gets a 0.5 s clip registered as draw, which is its default, plus
		// the given clips under their own names.
		Animation Animated(GameObject o, params AnimationClip[] clips)
		{
			Animation anim = o.AddComponent<Animation>();
			anim.clip = Clip("draw", 0.5f);
			anim.AddClip(anim.clip, "draw");
			foreach (AnimationClip clip in clips)
				anim.AddClip(clip, clip.name);
			return anim;
		}

		//Camera, player and HUD
		GameObject mainCamera = Add("Main Camera");
		// The tag is how Camera.main finds this camera.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>().fieldOfView = 60f;
		mainCamera.AddComponent<VignetteAndChromaticAberration>();
		// One CameraShake on the camera is shared by both firearms as cameraShake.
		CameraShake cameraShake = mainCamera.AddComponent<CameraShake>();
		PlayerController player = Add("Player").AddComponent<PlayerController>();
		Image crosshair = Add("Crosshair", null, true).AddComponent<Image>();
		crosshair.rectTransform.sizeDelta = new Vector2(70f, 70f);
		Image hitMarker = Add("HitMarker", null, true).AddComponent<Image>();
		// The hit marker starts fully transparent.
		hitMarker.color = new Color(1f, 1f, 1f, 0f);
		Image weaponImage = Add("WeaponImage", null, true).AddComponent<Image>();
		Text bullets = Add("Bullets", null, true).AddComponent<Text>();

		//Targets and particle prefabs
		GameObject enemy = Add("Enemy");
		enemy.tag = "Enemy";
		enemy.layer = 8;
		// At 2.5 along z, the 1 × 2 × 1 box spans z 2 to 3, x -0.5 to 0.5 and y -1 to 1.
		enemy.transform.position = new Vector3(0f, 0f, 2.5f);
		enemy.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
		// RaycastHit.rigidbody finds this body, and its velocity is what State prints for the
		// enemy.
		enemy.AddComponent<Rigidbody>();
		GameObject wall = Add("Wall");
		wall.tag = "Concrete";
		// The wall's 10 × 10 × 1 box spans z 19.5 to 20.5, behind the enemy on the same axis.
		wall.transform.position = new Vector3(0f, 0f, 20f);
		wall.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 1f);
		string[] particles = { "GroundParticle", "BloodParticle", "ConcreteParticle", "MetalParticle", "WoodParticle", "UntaggedParticle" };
		// The particle objects are templates. They are kept out of the final activation and stay
		// inactive; the firearms reach them by these names.
		List<GameObject> stayInactive = particles.Select(p => Add(p)).ToList();

		//Weapons under the camera
		GameObject weapons = Add("Weapons", mainCamera);
		// A second CameraShake, on Weapons, goes to each firearm as weaponShake and moves the
		// weapons apart from the camera.
		CameraShake weaponShake = weapons.AddComponent<CameraShake>();
		WeaponManager manager = weapons.AddComponent<WeaponManager>();
		// Builds one firearm under Weapons, wired to the shared HUD, particle templates and
		// shakes. The values set here are the AK's; the PM changes some afterwards.
		Weapon Firearm(string name)
		{
			GameObject o = Add(name, weapons);
			Weapon weapon = o.AddComponent<Weapon>();
			weapon.reload = Clip("reload", 1.5f);
			weapon.shoot = new[] { Clip("shoot1", 0.2f), Clip("shoot2", 0.2f) };
			// The Animation holds draw, reload, shoot1 and shoot2, and draw is the 0.5 s default
			// clip from Animated.
			weapon.anim = Animated(o, weapon.reload, weapon.shoot[0], weapon.shoot[1]);
			weapon.draw = weapon.anim.clip;
			weapon.player = player;
			weapon.runRotation = new Vector3(10f, 40f, 0f);
			weapon.hipPosition = new Vector3(0.2f, -0.2f, 0.4f);
			weapon.aimPosition = new Vector3(0f, -0.15f, 0.3f);
			weapon.groundParticle = objects["GroundParticle"].transform;
			weapon.bloodParticle = objects["BloodParticle"].transform;
			weapon.concreteParticle = objects["ConcreteParticle"].transform;
			weapon.metalParticle = objects["MetalParticle"].transform;
			weapon.woodParticle = objects["WoodParticle"].transform;
			weapon.untaggedParticle = objects["UntaggedParticle"].transform;
			weapon.crosshairObj = crosshair;
			weapon.hitMarker = hitMarker;
			weapon.weaponImg = weaponImage;
			weapon.bulletText = bullets;
			weapon.weaponSprite = new Sprite { name = name };
			weapon.shootSound = new[] { Sound(name + " shot") };
			weapon.reloadSound = Sound(name + " reload");
			weapon.fireLight = o.AddComponent<Light>();
			weapon.muzzle = o.AddComponent<ParticleSystem>();
			weapon.weaponShake = weaponShake;
			weapon.cameraShake = cameraShake;
			return weapon;
		}
		Weapon ak = Firearm("AK");
		Weapon pm = Firearm("PM");
		// The PM differs from the defaults the AK keeps: single fire, no auto fire, 8 rounds in
		// the magazine and 16 spare.
		pm.fireMode = Weapon.FireMode.single;
		pm.canAutoFire = false;
		pm.currentAmmo = pm.maxAmmo = 8;
		pm.ammoInInventory = 16;
		GameObject knife = Add("Knife", weapons);
		knife.AddComponent<AudioSource>();
		// The knife's Animation is not kept. It holds draw and the 0.4 s slash, and WeaponMeele is
		// handed the slash clip itself.
		WeaponMeele meele = knife.AddComponent<WeaponMeele>();
		meele.animationClip = Clip("slash", 0.4f);
		Animated(knife, meele.animationClip);
		meele.emptyHit = new[] { Sound("swing") };
		meele.hit = new[] { Sound("stab") };
		meele.weaponImage = weaponImage;
		meele.sprite = new Sprite { name = "Knife" };
		meele.bullets = bullets;
		meele.bloodParticle = objects["BloodParticle"];
		GameObject special = Add("Special", weapons);
		Animated(special);
		// Detector and Bolt stay inactive under Special, which itself is activated.
		stayInactive.Add(Add("Detector", special));
		stayInactive.Add(Add("Bolt", special));
		// draw is the name Animated registers on every animated weapon, so the draw clip is found
		// on each one.
		manager.animDraw = "draw";
		manager.soundDraw = Sound("draw");
		// The AK starts as both the current and the primary weapon. Secondary and spetial are left
		// empty, and the PM sits in no slot.
		manager.curWeapon = manager.primaryWeapon = ak.gameObject;
		manager.meele = knife;

		//Weather and day cycle
		GameObject weather = Add("Weather");
		weather.AddComponent<Light>();
		weather.AddComponent<UniStorm>();
		UniStormWeatherSystem system = weather.AddComponent<UniStormWeatherSystem>();
		// Each rendered part gets its own Material named after it, so State can print the moon's
		// material name and the heavy clouds' offset and alpha.
		GameObject Rendered(string name)
		{
			GameObject o = Add(name, weather);
			o.AddComponent<Renderer>().sharedMaterial = new Material { name = name };
			return o;
		}
		system.dayLength = 120f;
		system.startTime = 0.25f;
		system.sunIntensity = system.maxSunIntensity = 1f;
		system.weatherForecaster = 4f;
		// Eight moon materials, MoonPhase0 to MoonPhase7; State prints whichever one the moon
		// renders.
		system.moonPhases = Enumerable.Range(0, 8).Select(i => new Material { name = "MoonPhase" + i }).ToArray();
		system.BlowoutAmbientLight = Rgb(0.5f, 0.2f, 0.1f);
		system.NightAmbientLight = Rgb(0.05f, 0.05f, 0.1f);
		system.DuskAmbientLight = Rgb(0.3f, 0.2f, 0.25f);
		system.MorningAmbientLight = Rgb(0.5f, 0.45f, 0.4f);
		system.MiddayAmbientLight = Rgb(0.9f, 0.9f, 0.85f);
		system.backgroundBlowoutColor = Rgb(0.6f, 0.25f, 0.1f);
		system.backgroundNightColor = Rgb(0f, 0f, 0.05f);
		system.backgroundDuskColor = Rgb(0.4f, 0.25f, 0.3f);
		system.backgroundMorningColor = Rgb(0.5f, 0.6f, 0.7f);
		system.backgroundMiddayColor = Rgb(0.4f, 0.6f, 0.9f);
		system.SunMorning = Rgb(1f, 0.8f, 0.6f);
		system.SunDay = Rgb(1f, 1f, 0.95f);
		system.SunDusk = Rgb(0.9f, 0.5f, 0.3f);
		system.SunNight = Rgb(0.1f, 0.1f, 0.2f);
		system.fogBlowoutColor = Rgb(0.55f, 0.3f, 0.15f);
		system.fogNightColor = Rgb(0.05f, 0.05f, 0.1f);
		system.fogMorningColor = Rgb(0.6f, 0.6f, 0.65f);
		system.fogDayColor = Rgb(0.75f, 0.8f, 0.85f);
		system.fogDuskColor = Rgb(0.45f, 0.3f, 0.3f);
		system.starBrightness = Color.white;
		system.sun = Add("Sun", weather).AddComponent<Light>();
		system.sunCloudy = Add("SunCloudy", weather).AddComponent<Light>();
		system.starSphere = Rendered("Stars");
		system.moonObject = Rendered("Moon");
		system.lightClouds1 = Rendered("LightClouds1");
		system.lightClouds2 = Rendered("LightClouds2");
		system.heavyClouds = Rendered("HeavyClouds");
		// Heavy clouds start with alpha 0, the value State prints as heavy clouds.
		system.heavyClouds.GetComponent<Renderer>().sharedMaterial.color = new Color(1f, 1f, 1f, 0f);
		system.rain = Add("Rain", weather);
		system.rain.AddComponent<ParticleEmitter>();
		system.windZone = Add("WindZone", weather);
		// The wind zone is kept inactive through the final activation; State shows it as on or
		// off.
		stayInactive.Add(system.windZone);
		system.rainSound = Add("RainSound", weather);
		// Rain and wind sounds start silent.
		system.rainSound.AddComponent<AudioSource>().volume = 0f;
		system.windSound = Add("WindSound", weather);
		system.windSound.AddComponent<AudioSource>().volume = 0f;
		system.lightsForNight = Add("NightLights", weather);

		//UI and ads
		GameObject grid = Add("Grid", null, true);
		((RectTransform)grid.transform).sizeDelta = new Vector2(400f, 300f);
		AutoGridLayout layout = grid.AddComponent<AutoGridLayout>();
		// These column settings go through Program.Set, which reaches public or [SerializeField]
		// fields by name as the Inspector does; any message it returns is dropped here.
		Program.Set(grid, "m_IsColumn", "true");
		Program.Set(grid, "m_Column", "3");
		layout.padding = new RectOffset { left = 5, right = 5, top = 5, bottom = 5 };
		layout.spacing = new Vector2(10f, 10f);
		// Seven cells for the 400 × 300 grid to lay out, with 5 of padding on each side and 10 of
		// spacing.
		for (int i = 1; i <= 7; i++)
			Add("Cell" + i, grid, true);
		GameObject background = Add("Background", null, true);
		BackgroundSwitcher switcher = background.AddComponent<BackgroundSwitcher>();
		switcher.image = background.AddComponent<Image>();
		// Three sprites, Background1 to Background3, for the switcher; State prints the name of
		// the one shown.
		switcher.backgrounds = Enumerable.Range(1, 3).Select(i => new Sprite { name = "Background" + i }).ToArray();
		Add("Ads").AddComponent<Adsscript>();

		//Children first, so each root wakes its whole tree at once
		for (int i = made.Count - 1; i >= 0; i--)
			if (!stayInactive.Contains(made[i]))
				made[i].SetActive(true);
		// Callers look objects up by the names passed to Add, such as scene["Enemy"]. The particle
		// templates, Detector, Bolt and WindZone come back still inactive.
		return objects;
	}
}
