// The host's part that Unity's player plays: builds the scene, then runs frames, Inspector changes
// and script calls from typed commands, one a line, printing the state after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Reads commands from standard input until it closes. Each line is echoed after "&gt; ",
	/// followed by either the reason it was refused or, once it has run, the whole state; blank
	/// lines print nothing.
	/// </summary>
	public static void Main()
	{
		// Formats such as "0.00" in State follow the current culture, so fixing it to the
		// invariant culture keeps a dot as the decimal mark on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The first state is printed before any frame, so no script's Start or Update has run yet.
		Dictionary<string, GameObject> scene = Scene.Build();
		Console.WriteLine(State(scene));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0)
				continue;
			Console.WriteLine("> " + line);
			// A refused line prints only its message and not the state, because Run returns null
			// only after the line has run.
			Console.WriteLine(Run(scene, line) ?? State(scene));
		}
	}

	// SECONDS [KEY ...], set OBJECT FIELD VALUE or call OBJECT METHOD [OBJECT2]. Returns why the line
	// can't be read, or null once it has run.
	public static string Run(Dictionary<string, GameObject> scene, string line)
	{
		// Main passes only lines holding some non-space character, so words has at least one
		// entry, and runs of spaces make no empty words.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject target = null;
		if (words[0] == "set" || words[0] == "call")
		{
			// Both set and call need the object and the field or method name, hence at least three
			// words.
			if (words.Length < 3)
				return words[0] + " takes an OBJECT and a " + (words[0] == "set" ? "FIELD" : "METHOD");
			if (!scene.TryGetValue(words[1], out target))
				return "no object " + words[1];
			if (words[0] == "set")
				return words.Length == 4 ? Set(target, words[2], words[3]) : "set takes OBJECT FIELD VALUE";
			GameObject argument = null;
			// The optional fourth word names a second object sent as the message argument. Without
			// it the argument stays null, and words past the fourth are ignored.
			if (words.Length > 3 && !scene.TryGetValue(words[3], out argument))
				return "no object " + words[3];
			target.SendMessage(words[2], argument);
			return null;
		}
		float seconds;
		// Seconds parse with a dot as the decimal mark; a negative count is refused, and zero is
		// allowed.
		if (!float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0f)
			return "not a command: " + words[0];
		KeyCode[] keys = new KeyCode[words.Length - 1];
		// Enum.TryParse is case-sensitive and also takes numbers, so IsDefined refuses one outside
		// the enum: "3" passes as LeftShift, "9" is refused. Every word is checked before any key
		// is held.
		for (int i = 1; i < words.Length; i++)
			if (!Enum.TryParse(words[i], out keys[i - 1]) || !Enum.IsDefined(keys[i - 1]))
				return "no key " + words[i];
		// Keys go down before the first frame and stay held through all of them, so a script sees
		// each as pressed on the first frame only and as held on every frame of the run.
		foreach (KeyCode key in keys)
			Host.Hold(key, true);
		// Frames are fixed at 1/60 s, and their count is seconds × 60 rounded: 0.5 runs 30 frames,
		// 0.01 rounds 0.6 up to 1, and 0.005 rounds 0.3 down to none, so the keys are pressed and
		// released unseen.
		for (int frame = 0; frame < Math.Round(seconds * 60f); frame++)
			Host.Frame(1f / 60f);
		// Keys are released after the last frame, so the next command starts with nothing held.
		foreach (KeyCode key in keys)
			Host.Hold(key, false);
		return null;
	}

	// What the Inspector does: active or tag of the object, else a public or [SerializeField] field
	// of one of its components, the value read as the field's type.
	public static string Set(GameObject o, string field, string value)
	{
		// Active and tag belong to the GameObject, not to a component, so they are handled before
		// the field search.
		bool active;
		if (field == "active")
		{
			// bool.TryParse ignores case, so True and FALSE work too.
			if (!bool.TryParse(value, out active))
				return "active takes true or false";
			o.SetActive(active);
			return null;
		}
		if (field == "tag")
		{
			o.tag = value;
			return null;
		}
		// Components are searched in the order they were added, each through its class chain; the
		// first qualifying field wins, so a name shared by two components reaches only the first.
		foreach (Component component in o.components)
			for (Type type = component.GetType(); type != null; type = type.BaseType)
			{
				// DeclaredOnly together with the walk up BaseType is what finds private fields
				// declared in a base class, which GetField on the derived type alone doesn't
				// return.
				FieldInfo info = type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				// A private field counts only with [SerializeField], as in the Inspector; a field
				// that doesn't qualify lets the search go on.
				if (info == null || !(info.IsPublic || info.IsDefined(typeof(SerializeField))))
					continue;
				try
				{
					// Enums are read by member name. Other types go through Convert.ChangeType, so
					// "0.5" becomes a float and "3" an int, while a type with no conversion from
					// string, such as Vector3, throws into the catch.
					info.SetValue(component, info.FieldType.IsEnum ? Enum.Parse(info.FieldType, value) : Convert.ChangeType(value, info.FieldType, CultureInfo.InvariantCulture));
					return null;
				}
				catch (Exception)
				{
					// A value the first qualifying field can't take ends the search, even if a
					// later component has a field of that name that would take it.
					return "can't read " + value + " as " + info.FieldType.Name;
				}
			}
		// This is also the answer for a field that exists but is private without [SerializeField].
		return "no field " + field + " on " + o.name;
	}

	/// <summary>
	/// Reads objects by the names Scene.Build gives them; a name not in the dictionary throws
	/// KeyNotFoundException.
	/// </summary>
	static string State(Dictionary<string, GameObject> scene)
	{
		UniStormWeatherSystem w = scene["Weather"].GetComponent<UniStormWeatherSystem>();
		WeaponManager slots = scene["Weapons"].GetComponent<WeaponManager>();
		// The current slot may be empty or hold an object without a Weapon, such as the knife;
		// then the fire mode and aim parts read as absent or off.
		Weapon weapon = slots.curWeapon ? slots.curWeapon.GetComponent<Weapon>() : null;
		Image crosshair = scene["Crosshair"].GetComponent<Image>();
		Image background = scene["Background"].GetComponent<Image>();
		Vector2 cell = scene["Grid"].GetComponent<AutoGridLayout>().cellSize;
		Vector3 sun = w.sun.transform.eulerAngles, velocity = scene["Enemy"].GetComponent<Rigidbody>().velocity;
		// aim is private to Weapon, so it is read through reflection.
		bool aim = weapon && (bool)typeof(Weapon).GetField("aim", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(weapon);
		string On(bool on) { return on ? "on" : "off"; }
		string Rgb(Color c) { return c.r.ToString("0.00") + "," + c.g.ToString("0.00") + "," + c.b.ToString("0.00"); }
		string Name(GameObject o) { return o ? o.name : "-"; }
		string Volume(GameObject o) { return o.GetComponent<AudioSource>().volume.ToString("0.00"); }
		// Minutes are printed modulo 60, so a count of 75 shows as 15. The clone count covers
		// every object in the host's list whose name ends in (Clone).
		return
			"clock   day " + w.dayCounter + " month " + w.monthCounter + " year " + w.yearCounter + " " + w.hourCounter.ToString("00") + ":" + (w.minuteCounter % 60).ToString("00")
				+ " | sun " + sun.x.ToString("0") + "," + sun.y.ToString("0") + " intensity " + w.sun.intensity.ToString("0.00")
				+ " | moon " + w.moonObject.GetComponent<Renderer>().sharedMaterial.name + " | clouds " + w.heavyClouds.GetComponent<Renderer>().sharedMaterial.mainTextureOffset.y.ToString("0.000") + "\n"
			+ "sky     ambient " + Rgb(RenderSettings.ambientLight) + " | background " + Rgb(Camera.main.backgroundColor) + " | fog " + Rgb(RenderSettings.fogColor)
				+ " | sun " + Rgb(w.sun.color) + " | stars " + On(w.starSphere.GetComponent<Renderer>().enabled) + "\n"
			+ "weather forecast " + w.weatherForecaster + " | heavy clouds " + w.heavyClouds.GetComponent<Renderer>().sharedMaterial.color.a.ToString("0.00")
				+ " | light clouds " + On(w.lightClouds1.GetComponent<Renderer>().enabled) + "/" + On(w.lightClouds2.GetComponent<Renderer>().enabled)
				+ " | rain " + w.rain.GetComponent<ParticleEmitter>().minEmission.ToString("0.##") + " volume " + Volume(w.rainSound) + " | wind volume " + Volume(w.windSound)
				+ " | wind zone " + On(w.windZone.activeSelf) + " " + w.windZone.transform.eulerAngles.y.ToString("0")
				+ " | unistorm " + On(w.GetComponent<UniStorm>().enabled) + " | blowout " + On(w.GetComponent<UniStorm>().blowout) + " | night lights " + On(w.lightsForNight.activeSelf) + "\n"
			+ "weapon  " + Name(slots.curWeapon) + " \"" + scene["Bullets"].GetComponent<Text>().text + "\"" + (weapon ? " " + weapon.fireMode : "")
				+ " | aim " + On(aim) + " fov " + Camera.main.fieldOfView.ToString("0.0") + " | crosshair " + On(crosshair.enabled) + " " + crosshair.rectTransform.sizeDelta.y.ToString("0.0")
				+ " | hit marker " + scene["HitMarker"].GetComponent<Image>().color.a.ToString("0.00") + "\n"
			+ "targets enemy velocity " + velocity.x.ToString("0.00") + "," + velocity.y.ToString("0.00") + "," + velocity.z.ToString("0.00")
				+ " | particle clones " + Host.objects.Count(o => o.name.EndsWith("(Clone)")) + "\n"
			+ "slots   primary " + Name(slots.primaryWeapon) + " | secondary " + Name(slots.secondaryWeapon) + " | meele " + Name(slots.meele)
				+ " | spetial " + Name(slots.spetial) + " | type " + slots.weaponType + "\n"
			+ "ui      background " + (background.sprite ? background.sprite.name : "-") + " alpha " + background.color.a.ToString("0.00")
				+ " | grid cell " + cell.x.ToString("0.0") + " x " + cell.y.ToString("0.0") + "\n"
			+ "ads     shown " + Advertisement.shown;
	}
}
