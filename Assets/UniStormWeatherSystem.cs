/*
 * Runs a day-night clock and a weather state machine for a Unity scene, once per frame from
 * Update. Update first calls WeatherForecaster, which moves cloud alpha, rain emission, sound
 * volumes, wind and sun intensity toward the targets of the current weatherForecaster value. It
 * then advances the clock and rolls a random chance of picking a new weather value. Last, it
 * colours ambient light, fog, the camera background, the sun and the stars from the time of day.
 * The two methods share state through private fields such as fade, sunIntensity and
 * minRainIntensity, so each weather step works on values the previous frame left behind. A sibling
 * UniStorm component supplies the blowout flag that pins the weather to value 3.
 */
using System;
using UnityEngine;
[Serializable]
public class UniStormWeatherSystem : MonoBehaviour
{
	/// <summary>
	/// Clock fields rebuilt in Update: hourCounter and minuteCounter come from Hour, and the day,
	/// month and year counters roll over at 30 days and 12 months.
	/// </summary>
	public int minuteCounter;
	public int hourCounter;
	public int dayCounter;
	public int monthCounter;
	public int yearCounter;
	/// <summary>
	/// Seconds of play per in-game day, because startTime gains Time.deltaTime / dayLength each
	/// frame. It also picks the cloud scroll tier and the odds of a weather change. A value from 0
	/// to 15 makes cloud fades jump straight to their end value.
	/// </summary>
	public float dayLength;
	/// <summary>
	/// Fraction of the current day, reset to 0 once Hour reaches 24; it drives the sun rotation,
	/// Hour and timeFromMidnight.
	/// </summary>
	public float startTime;
	/// <summary>
	/// Offset in days added before a moon material is picked, so it shifts which phase shows on a
	/// given day.
	/// </summary>
	public float moonPhaseChangeTime;
	/// <summary>
	/// Selects the WeatherForecaster branch: 1, 2, 3, 4 to 5, 6 to 8 and 9 each have one, and any
	/// other value, such as 5.5, leaves every weather value as it is.
	/// </summary>
	public float weatherForecaster;
	/// <summary>
	/// Multiplier for the sun light. Weather branches change it by 0.005 per frame, and Update
	/// clamps it to 0 to maxSunIntensity, disabling the sun at 0.
	/// </summary>
	public float sunIntensity;
	public float maxSunIntensity;
	public float sunAngle;
	public Color BlowoutAmbientLight;
	public Color NightAmbientLight;
	public Color DuskAmbientLight;
	public Color MorningAmbientLight;
	public Color MiddayAmbientLight;
	public Color backgroundBlowoutColor;
	public Color backgroundNightColor;
	public Color backgroundDuskColor;
	public Color backgroundMorningColor;
	public Color backgroundMiddayColor;
	public Color SunMorning;
	public Color SunDay;
	public Color SunDusk;
	public Color SunNight;
	public Color fogBlowoutColor;
	public Color fogNightColor;
	public Color fogMorningColor;
	public Color fogDayColor;
	public Color fogDuskColor;
	/// <summary>
	/// Static, so one value is shared by every instance of the class.
	/// </summary>
	[NonSerialized]
	public static float fogEndDistance = default;
	[NonSerialized]
	public static float fogStartDistance = default;
	public GameObject starSphere;
	public Color starBrightness;
	public GameObject moonObject;
	/// <summary>
	/// Materials cycled one per in-game day; when the array is empty, Update skips the whole block
	/// that advances time and colours the scene.
	/// </summary>
	public Material[] moonPhases;
	public GameObject lightClouds1;
	public GameObject lightClouds2;
	public GameObject heavyClouds;
	/// <summary>
	/// Caps on minRainIntensity, which is written to both the minimum and maximum emission of the
	/// rain emitter: 400 in value 2 and 1000 in value 3. The mist cap limits minFogIntensity in
	/// value 2.
	/// </summary>
	public float maxLightRainIntensity = 400f;
	public float maxLightRainMistCloudsIntensity = 4f;
	public float maxStormRainIntensity = 1000f;
	public GameObject rain;
	public GameObject windZone;
	public Light sun;
	public Light sunCloudy;
	public GameObject rainSound;
	public GameObject windSound;
	/// <summary>
	/// Two random draws made each frame; when they are equal, a new weather value is chosen.
	/// </summary>
	private float random;
	private float random2;
	private int sunRotate;
	private float stormClouds;
	/// <summary>
	/// Alpha of the heavy cloud material, kept from 0 to 1 by the weather branches.
	/// </summary>
	private float fade;
	private float fadeStormClouds;
	/// <summary>
	/// Multiplier for the star tint, kept from 0 to 1.
	/// </summary>
	private float fadeStars;
	private float time;
	private float sunShaftFade;
	private float fadeCloudsNight;
	private float windControl;
	private float windControlUp;
	/// <summary>
	/// Timer from 0 to 10 that hides the light cloud layers in values 6 to 8 and brings them back
	/// in values 4 to 5.
	/// </summary>
	private float clearClouds;
	private float minRainIntensity;
	private float minFogIntensity;
	private float timeFromMidnight;
	private int moonPhaseCalculator;
	private int moonPhaseCalculator2;
	private float lockAxisZ;
	private float lockAxisY;
	private float Hour;
	private float minuteCounterCalculator;
	private float yearCounterCalculator;
	private float cloudSpeedY;
	/// <summary>
	/// dayLength × 28, truncated; its size sets the chance of a weather change each frame.
	/// </summary>
	private int weatherOdds;
	private float timeOfDay;
	public GameObject lightsForNight;
	/// <summary>
	/// Copy of hourCounter, stored boxed because the field is typed object.
	/// </summary>
	public object hourWeatherCounter;
	public virtual void Start()
	{
		// Reading material gives this renderer its own material instance, which WeatherForecaster
		// later edits. Taking its alpha here lets the first fade start from the scene's value
		// instead of 0.
		fade = heavyClouds.GetComponent<Renderer>().material.color.a;
	}

	public virtual void StartBlowout()
	{
		// Sets value 3 at once; Update also forces value 3 every frame while the blowout flag is
		// on.
		weatherForecaster = 3f;
		GetComponent<UniStorm>().blowout = true;
	}

	public virtual void StopBlowout()
	{
		// Only clears the flag; weatherForecaster stays at 3 until a later random roll replaces
		// it.
		GetComponent<UniStorm>().blowout = false;
	}

	public virtual void Update()
	{
		// Runs before the clock moves, so this frame's weather step uses the value set last frame,
		// including any blowout override.
		WeatherForecaster();
		weatherOdds = (int)(dayLength * 28f);
		// Random.Range with int arguments excludes the upper bound: random is 0 to N-1 and random2
		// is 1 to N-1, so they match with chance 1/N each frame. For dayLength 10, N is 280.
		random = UnityEngine.Random.Range(0, weatherOdds);
		random2 = UnityEngine.Random.Range(1, weatherOdds);
		// Hour still holds last frame's value here. minuteCounter starts as the total minutes
		// since midnight, and sunRotate keeps that total before the later reduction.
		hourCounter = (int)Hour;
		minuteCounterCalculator = Hour * 60f;
		minuteCounter = (int)minuteCounterCalculator;
		hourWeatherCounter = hourCounter;
		sunRotate = minuteCounter;
		// Between startTime 0.25 and 0.85 the night lights are off unless a blowout is on; outside
		// that window they are on. Checking activeSelf first avoids calling SetActive every frame.
		if (startTime > 0.25f && startTime < 0.85f)
		{
			if (GetComponent<UniStorm>().blowout)
			{
				if (!lightsForNight.activeSelf)
				{
					lightsForNight.SetActive(true);
				}
			}
			else if (lightsForNight.activeSelf)
			{
				lightsForNight.SetActive(false);
			}
		}
		else if (!lightsForNight.activeSelf)
		{
			lightsForNight.SetActive(true);
		}
		// Cloud scroll speed is chosen by dayLength tier. The tiers have whole-number bounds, so a
		// dayLength such as 9.5 matches none and leaves the offsets unchanged. Clouds scroll
		// through sharedMaterial, which changes the material asset for every renderer using it.
		// Offsets grow with Time.time: speed 0.7 at Time.time 10 gives 7.
		if (dayLength >= 0f && dayLength <= 9f)
		{
			cloudSpeedY = 0.7f;
			float offset = Time.time * cloudSpeedY;
			heavyClouds.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0f, offset);
			lightClouds1.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0f, offset);
			lightClouds2.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0f, offset);
			starSphere.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offset, 0f);
		}
		if (dayLength >= 10f && dayLength <= 19f)
		{
			cloudSpeedY = 0.4f;
			float offset = Time.time * cloudSpeedY;
			heavyClouds.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0f, offset);
			lightClouds1.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0f, offset);
			lightClouds2.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0f, offset);
			starSphere.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offset, 0f);
		}
		if (dayLength >= 20f && dayLength <= 29f)
		{
			cloudSpeedY = 0.09f;
			float offset = Time.time * cloudSpeedY;
			heavyClouds.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0f, offset);
			lightClouds1.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0f, offset);
			lightClouds2.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0f, offset);
			starSphere.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offset, 0f);
		}
		if (dayLength >= 30f && dayLength <= 39f)
		{
			cloudSpeedY = 0.04f;
			float offset = Time.time * cloudSpeedY;
			heavyClouds.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0f, offset);
			lightClouds1.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0f, offset);
			lightClouds2.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0f, offset);
			starSphere.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offset, 0f);
		}
		// The slowest tier also scrolls heavy clouds sideways. The stars drift at their own 0.004
		// rate with a fixed 0.02 vertical offset, through sharedMaterial rather than their own
		// instance.
		if (dayLength >= 40f)
		{
			cloudSpeedY = 0.003f;
			float offset = Time.time * cloudSpeedY;
			float starOffset = Time.time * 0.004f;
			heavyClouds.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(offset, offset);
			lightClouds1.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0f, offset);
			lightClouds2.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0f, offset);
			starSphere.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(starOffset, 0.02f);
		}
		// Checked before the day increment below, so day 30 rolls into the next month on the
		// following frame, and the remainder leaves dayCounter at 0.
		if (dayCounter >= 30)
		{
			dayCounter %= 30;
			monthCounter++;
		}
		// Hour is set from startTime later in Update, so this reset runs a frame or two after
		// startTime passes 1; until then startTime can go slightly above 1.
		if (Hour >= 24)
		{
			startTime = 0f;
			timeFromMidnight = 0f;
			Hour = 0f;
			dayCounter++;
		}
		// Everything in this block, including advancing startTime, runs only when at least one
		// moon material is assigned.
		if (moonPhases.Length != 0)
		{
			// Time.time / dayLength counts in-game days since play began, so the phase moves on
			// once per day. With dayLength 10, Time.time 35 and offset 0 the value is 3, which
			// with 8 materials picks index 3.
			int moonPhase = (int)(Time.time / dayLength + moonPhaseChangeTime);
			moonPhase %= moonPhases.Length;
			moonObject.GetComponent<Renderer>().sharedMaterial = moonPhases[moonPhase];
			if (random == random2)
			{
				// Random.Range with int arguments gives 1 to 8 here.
				weatherForecaster = UnityEngine.Random.Range(1, 9);
			}
			// Rotates about an axis tilted by sunAngle, which AngleAxis normalises. startTime 0
			// gives -90 degrees, 0.25 gives 0 and 0.5 gives 90.
			sun.transform.rotation = Quaternion.AngleAxis(startTime * 360f - 90f, Vector3.right + Vector3.up * sunAngle * 0.1f);
			if (minuteCounter >= 60)
			{
				// Keeps only the minutes within the hour: Hour 6.5 gives 390 total minutes, which
				// become 30.
				minuteCounter = (int)(minuteCounterCalculator % 60f);
			}
			if (monthCounter >= 12)
			{
				monthCounter %= 12;
				yearCounter++;
			}
			// Hour and timeOfDay are worked out before startTime moves forward, so they are one
			// frame behind it. timeOfDay uses timeFromMidnight, which peaks at 0.5, so it goes
			// 0→12→0 over the day. For example, startTime 0.25 gives Hour 6 and timeOfDay 6.
			Hour = startTime * 24f;
			timeOfDay = timeFromMidnight * 24f;
			startTime += Time.deltaTime / dayLength;
			// Intensity comes from the previous frame's timeFromMidnight, so light starts once
			// timeFromMidnight is above 0.1. For the cloudy light it starts above 0.35. Below those
			// values the intensity goes negative and Unity clamps it.
			sun.intensity = (timeFromMidnight - 0.1f) * sunIntensity;
			sunCloudy.intensity = (timeFromMidnight - 0.35f) * 3f;
			// The clamps run after the intensity has already been applied this frame, so an
			// out-of-range value is used once before being pulled back. A disabled sun stays off
			// until values 4 to 5, 6 to 8 or 9 re-enable it.
			if (sunIntensity <= 0f)
			{
				sunIntensity = 0f;
				sun.enabled = false;
			}
			if (sunIntensity >= maxSunIntensity)
			{
				sunIntensity = maxSunIntensity;
			}
			// A blowout locks the forecast at storm and lerps towards the blowout colours. The
			// early return skips timeFromMidnight and all time-of-day colouring while it lasts.
			if (GetComponent<UniStorm>().blowout)
			{
				weatherForecaster = 3f;
				RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, BlowoutAmbientLight, Time.deltaTime * 0.15f);
				Camera.main.backgroundColor = Color.Lerp(backgroundBlowoutColor, backgroundBlowoutColor, Time.deltaTime * 0.15f);
				RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, fogBlowoutColor, Time.deltaTime * 0.15f);
				return;
			}
			// timeFromMidnight folds the day into a triangle that peaks at 0.5 at midday. At
			// exactly 0.5 neither branch runs, so it keeps its last value.
			if (startTime < 0.5f)
			{
				timeFromMidnight = startTime;
			}
			if (startTime > 0.5f)
			{
				timeFromMidnight = 1f - startTime;
			}
			// The bands use strict bounds, so timeOfDay of exactly 4, 6 or 8 runs no band, and
			// above 10 none runs, leaving colours as the last band set them. Because timeOfDay
			// rises to 12 and falls back, the evening walks the same bands in reverse.
			if (timeOfDay < 4f)
			{
				// Ambient light moves toward its target by 0.15 × deltaTime of the remaining gap
				// each frame, so it eases in rather than snapping.
				RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, NightAmbientLight, Time.deltaTime * 0.15f);
				Camera.main.backgroundColor = Color.Lerp(backgroundNightColor, backgroundNightColor, Time.deltaTime * 0.15f);
				sun.color = Color.Lerp(SunNight, SunNight, timeOfDay / 2f - 2f);
				// The tint uses fadeStars before the reset to 1 below, so the first night frame
				// can still show a faded value.
				starSphere.GetComponent<Renderer>().sharedMaterial.SetColor("_TintColor", starBrightness * fadeStars);
				RenderSettings.fogColor = Color.Lerp(fogNightColor, fogNightColor, timeOfDay / 2f - 2f);
				starSphere.GetComponent<Renderer>().enabled = true;
				fadeStars = 1f;
			}
			if (timeOfDay > 4f && timeOfDay < 6f)
			{
				RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, DuskAmbientLight, Time.deltaTime * 0.15f);
				// The background Lerp restarts from its first colour every frame with t about
				// 0.0024 at 60 fps, so it shows almost the first colour. Sun and fog use t =
				// timeOfDay / 2 - 2, which runs 0 to 1 across 4 to 6; timeOfDay 5 gives the
				// halfway colour.
				Camera.main.backgroundColor = Color.Lerp(backgroundNightColor, backgroundDuskColor, Time.deltaTime * 0.15f);
				sun.color = Color.Lerp(SunNight, SunDusk, timeOfDay / 2f - 2f);
				RenderSettings.fogColor = Color.Lerp(fogNightColor, fogDuskColor, timeOfDay / 2f - 2f);
				starSphere.GetComponent<Renderer>().enabled = true;
				// Stars brighten at 0.14 per second and are clamped to 1 only after the tint is
				// set.
				fadeStars += Time.deltaTime * 0.14f;
				starSphere.GetComponent<Renderer>().sharedMaterial.SetColor("_TintColor", starBrightness * fadeStars);
				if (fadeStars >= 1f)
				{
					fadeStars = 1f;
				}
			}
			if (timeOfDay > 6f && timeOfDay < 8f)
			{
				RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, MorningAmbientLight, Time.deltaTime * 0.15f);
				Camera.main.backgroundColor = Color.Lerp(backgroundDuskColor, backgroundMorningColor, Time.deltaTime * 0.15f);
				// t = timeOfDay / 2 - 3 maps 6 to 8 onto 0 to 1. Stars fade at 0.17 per second, so
				// a full fade takes about 6 seconds.
				sun.color = Color.Lerp(SunDusk, SunMorning, timeOfDay / 2f - 3f);
				RenderSettings.fogColor = Color.Lerp(fogDuskColor, fogMorningColor, timeOfDay / 2f - 3f);
				starSphere.GetComponent<Renderer>().enabled = true;
				fadeStars -= Time.deltaTime * 0.17f;
				starSphere.GetComponent<Renderer>().sharedMaterial.SetColor("_TintColor", starBrightness * fadeStars);
				if (fadeStars <= 0f)
				{
					fadeStars = 0f;
				}
			}
			if (timeOfDay > 8f && timeOfDay < 10f)
			{
				RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, MiddayAmbientLight, Time.deltaTime * 0.15f);
				Camera.main.backgroundColor = Color.Lerp(backgroundMorningColor, backgroundMiddayColor, Time.deltaTime * 0.15f);
				// t = timeOfDay / 2 - 4 maps 8 to 10 onto 0 to 1. The star renderer is switched
				// off here and back on in the earlier bands.
				sun.color = Color.Lerp(SunMorning, SunDay, timeOfDay / 2f - 4f);
				starSphere.GetComponent<Renderer>().sharedMaterial.SetColor("_TintColor", starBrightness * fadeStars);
				RenderSettings.fogColor = Color.Lerp(fogMorningColor, fogDayColor, timeOfDay / 2f - 4f);
				fadeStars = 0f;
				starSphere.GetComponent<Renderer>().enabled = false;
			}
		}
	}

	/// <summary>
	/// Each branch nudges the shared fields toward one weather's targets and clamps them, so a new
	/// weatherForecaster value blends in over many frames. Some steps scale by Time.deltaTime, but
	/// the rain, fog and sunIntensity steps are fixed per frame, so they move faster at higher
	/// frame rates. Heavy cloud alpha, rain emission and sound volumes are pushed to their
	/// components on every frame a branch runs.
	/// </summary>
	public virtual void WeatherForecaster()
	{
		// Value 3: rain climbs 0.03 per frame to maxStormRainIntensity, about 555 seconds at 60
		// fps for the default 1000. The wind zone turns on once rain reaches 1.
		if (weatherForecaster == 3f)
		{
			fade += Time.deltaTime * 0.04f;
			fadeStormClouds += Time.deltaTime * 0.04f;
			time += Time.deltaTime * 0.0014f;
			windControlUp += 1f;
			sunShaftFade -= Time.deltaTime * 0.14f;
			minRainIntensity += 0.03f;
			minFogIntensity += 0.008f;
			stormClouds += Time.deltaTime * 0.011f;
			sunIntensity -= 0.005f;
			if (minRainIntensity >= 1f)
			{
				windZone.transform.Rotate(Vector3.up * Time.deltaTime * 3f);
				windZone.SetActive(true);
			}
			// eulerAngles.y reads from 0 to 360, so this stops the positive 3 degrees per second
			// turn at 180.
			if (windZone.transform.eulerAngles.y >= 180f)
			{
				Vector3 eulerAngles = windZone.transform.eulerAngles;
				eulerAngles.y = 180f;
				windZone.transform.eulerAngles = eulerAngles;
			}
			Color cloudColor = heavyClouds.GetComponent<Renderer>().material.color;
			cloudColor.a = fade;
			heavyClouds.GetComponent<Renderer>().material.color = cloudColor;
			rain.GetComponent<ParticleEmitter>().minEmission = minRainIntensity;
			rain.GetComponent<ParticleEmitter>().maxEmission = minRainIntensity;
			rainSound.GetComponent<AudioSource>().volume += Time.deltaTime * 0.01f;
			windSound.GetComponent<AudioSource>().volume += Time.deltaTime * 0.01f;
			if (minRainIntensity >= maxStormRainIntensity)
			{
				minRainIntensity = maxStormRainIntensity;
			}
			if (stormClouds >= 0.55f)
			{
				stormClouds = 0.55f;
			}
			// Above 0.6 alpha the heavy layer replaces both light layers. This branch alone
			// enables the UniStorm component; every other branch disables it.
			if (fade >= 0.6f)
			{
				lightClouds1.GetComponent<Renderer>().enabled = false;
				lightClouds2.GetComponent<Renderer>().enabled = false;
				GetComponent<UniStorm>().enabled = true;
			}
			if (fade >= 1f)
			{
				fade = 1f;
			}
			if (fadeStormClouds >= 1f)
			{
				fadeStormClouds = 1f;
			}
			if (sunShaftFade <= 0.1f)
			{
				sunShaftFade = 0f;
			}
			if (time >= 1f)
			{
				time = 1f;
			}
			// Days of 15 seconds or less skip the fade and show full heavy clouds at once.
			if (dayLength >= 0f && dayLength <= 15f)
			{
				fade = 1f;
			}
		}
		// Value 2: rain climbs 0.02 per frame to maxLightRainIntensity, and the wind zone turns
		// the opposite way from value 3.
		if (weatherForecaster == 2f)
		{
			fade += Time.deltaTime * 0.04f;
			fadeStormClouds += Time.deltaTime * 0.04f;
			windControl += Time.deltaTime * 0.009f;
			time += Time.deltaTime * 0.14f;
			sunShaftFade -= Time.deltaTime * 0.14f;
			minRainIntensity += 0.02f;
			minFogIntensity += 0.002f;
			stormClouds += Time.deltaTime * 0.011f;
			sunIntensity -= 0.005f;
			Color cloudColor = heavyClouds.GetComponent<Renderer>().material.color;
			cloudColor.a = fade;
			heavyClouds.GetComponent<Renderer>().material.color = cloudColor;
			rain.GetComponent<ParticleEmitter>().minEmission = minRainIntensity;
			rain.GetComponent<ParticleEmitter>().maxEmission = minRainIntensity;
			rainSound.GetComponent<AudioSource>().volume += Time.deltaTime * 0.01f;
			windSound.GetComponent<AudioSource>().volume += Time.deltaTime * 0.01f;
			if (minRainIntensity >= 1f)
			{
				windZone.transform.Rotate(-Vector3.up * Time.deltaTime * 3f);
			}
			if (windZone.transform.eulerAngles.y <= 10f)
			{
				Vector3 eulerAngles = windZone.transform.eulerAngles;
				eulerAngles.y = 1f;
				windZone.transform.eulerAngles = eulerAngles;
			}
			GetComponent<UniStorm>().enabled = false;
			if (sunShaftFade <= 0f)
			{
				sunShaftFade = 0f;
			}
			if (stormClouds >= 0.55f)
			{
				stormClouds = 0.55f;
			}
			if (minRainIntensity >= maxLightRainIntensity)
			{
				minRainIntensity = maxLightRainIntensity;
			}
			if (minFogIntensity >= maxLightRainMistCloudsIntensity)
			{
				minFogIntensity = maxLightRainMistCloudsIntensity;
			}
			if (fade >= 0.6f)
			{
				lightClouds1.GetComponent<Renderer>().enabled = false;
				lightClouds2.GetComponent<Renderer>().enabled = false;
			}
			if (fade >= 1f)
			{
				fade = 1f;
			}
			if (fadeStormClouds >= 1f)
			{
				fadeStormClouds = 1f;
			}
			// AudioSource volume stays within 0 to 1, so this test always passes and the wind
			// sound stays silent in this value, while the rain sound is capped at 0.3.
			if (windSound.GetComponent<AudioSource>().volume >= 0f)
			{
				windSound.GetComponent<AudioSource>().volume = 0f;
			}
			if (rainSound.GetComponent<AudioSource>().volume >= 0.3f)
			{
				rainSound.GetComponent<AudioSource>().volume = 0.3f;
			}
			if (time >= 0.5f)
			{
				time = 0.5f;
			}
			if (dayLength >= 0f && dayLength <= 15f)
			{
				fade = 1f;
			}
		}
		// Values 4 to 5: heavy clouds fade out and rain drops 0.3 per frame, while clearClouds
		// counts down so lightClouds2 returns at 3 and lightClouds1 at 1. The range test also
		// accepts values such as 4.5. The Light on this GameObject is switched off and the sun on.
		if (weatherForecaster >= 4f && weatherForecaster <= 5f)
		{
			fade -= Time.deltaTime * 0.04f;
			fadeStormClouds -= Time.deltaTime * 0.04f;
			windControl -= Time.deltaTime;
			time -= Time.deltaTime * 0.14f;
			sunShaftFade += Time.deltaTime * 0.14f;
			minRainIntensity -= 0.3f;
			minFogIntensity -= 0.04f;
			clearClouds -= Time.deltaTime * 1f;
			stormClouds -= Time.deltaTime * 0.011f;
			GetComponent<Light>().enabled = false;
			sun.enabled = true;
			sunIntensity += 0.005f;
			Color cloudColor = heavyClouds.GetComponent<Renderer>().material.color;
			cloudColor.a = fade;
			heavyClouds.GetComponent<Renderer>().material.color = cloudColor;
			if (clearClouds <= 1f)
			{
				lightClouds1.GetComponent<Renderer>().enabled = true;
			}
			if (clearClouds <= 3f)
			{
				lightClouds2.GetComponent<Renderer>().enabled = true;
			}
			if (clearClouds <= 0f)
			{
				clearClouds = 0f;
			}
			rain.GetComponent<ParticleEmitter>().minEmission = minRainIntensity;
			rain.GetComponent<ParticleEmitter>().maxEmission = minRainIntensity;
			rainSound.GetComponent<AudioSource>().volume -= Time.deltaTime * 0.04f;
			windSound.GetComponent<AudioSource>().volume -= Time.deltaTime * 0.04f;
			GetComponent<UniStorm>().enabled = false;
			if (stormClouds <= 0f)
			{
				stormClouds = 0f;
			}
			// Once rain is gone, the wind zone is reset to no rotation and deactivated.
			if (minRainIntensity <= 0f)
			{
				minRainIntensity = 0f;
				windZone.transform.rotation = Quaternion.AngleAxis(0f, Vector3.up);
				windZone.SetActive(false);
				if (windZone.transform.eulerAngles.y <= 1f)
				{
					Vector3 eulerAngles = windZone.transform.eulerAngles;
					eulerAngles.y = 0f;
					windZone.transform.eulerAngles = eulerAngles;
					windZone.SetActive(false);
				}
			}
			// While rain remains, the wind zone turns back toward 0 at 12 degrees per second.
			if (minRainIntensity >= 1f)
			{
				windZone.transform.Rotate(-Vector3.up * Time.deltaTime * 12f);
				if (windZone.transform.eulerAngles.y <= 1f)
				{
					Vector3 eulerAngles = windZone.transform.eulerAngles;
					eulerAngles.y = 0f;
					windZone.transform.eulerAngles = eulerAngles;
				}
			}
			if (minFogIntensity <= 0f)
			{
				minFogIntensity = 0f;
			}
			if (fade <= 0f)
			{
				fade = 0f;
			}
			if (fadeStormClouds <= 0f)
			{
				fadeStormClouds = 0f;
			}
			if (time <= 0f)
			{
				time = 0f;
			}
			if (dayLength >= 0f && dayLength <= 15f)
			{
				fade = 0f;
			}
		}
		// Values 6 to 8: rain drops 1 per frame, and clearClouds counts up to 10, hiding
		// lightClouds1 at 1 and lightClouds2 at 3.
		if (weatherForecaster >= 6f && weatherForecaster <= 8f)
		{
			fade -= Time.deltaTime * 0.04f;
			fadeStormClouds -= Time.deltaTime * 0.04f;
			windControl += Time.deltaTime * 0.01f;
			time -= Time.deltaTime * 0.14f;
			sunShaftFade += Time.deltaTime * 0.14f;
			minRainIntensity -= 1f;
			minFogIntensity -= 0.04f;
			GetComponent<Light>().enabled = false;
			stormClouds -= Time.deltaTime * 0.011f;
			clearClouds += Time.deltaTime * 1f;
			sun.enabled = true;
			sunIntensity += 0.005f;
			Color cloudColor = heavyClouds.GetComponent<Renderer>().material.color;
			cloudColor.a = fade;
			heavyClouds.GetComponent<Renderer>().material.color = cloudColor;
			if (clearClouds >= 1f)
			{
				lightClouds1.GetComponent<Renderer>().enabled = false;
			}
			if (clearClouds >= 3f)
			{
				lightClouds2.GetComponent<Renderer>().enabled = false;
			}
			if (clearClouds >= 10f)
			{
				clearClouds = 10f;
			}
			rain.GetComponent<ParticleEmitter>().minEmission = minRainIntensity;
			rain.GetComponent<ParticleEmitter>().maxEmission = minRainIntensity;
			rainSound.GetComponent<AudioSource>().volume -= Time.deltaTime * 0.07f;
			windSound.GetComponent<AudioSource>().volume -= Time.deltaTime * 0.07f;
			GetComponent<UniStorm>().enabled = false;
			// The identity rotation reads back as y 0, so the test below sets y to 1, and unlike
			// values 4 to 5 the wind zone is not deactivated.
			if (minRainIntensity <= 0f)
			{
				minRainIntensity = 0f;
				windZone.transform.rotation = Quaternion.AngleAxis(0f, Vector3.up);
				if (windZone.transform.eulerAngles.y <= 0f)
				{
					Vector3 eulerAngles = windZone.transform.eulerAngles;
					eulerAngles.y = 1f;
					windZone.transform.eulerAngles = eulerAngles;
				}
			}
			if (minRainIntensity >= 1f)
			{
				windZone.transform.Rotate(-Vector3.up * Time.deltaTime * 5f);
				if (windZone.transform.eulerAngles.y <= 1f)
				{
					Vector3 eulerAngles = windZone.transform.eulerAngles;
					eulerAngles.y = 0f;
					windZone.transform.eulerAngles = eulerAngles;
				}
			}
			if (minFogIntensity <= 0f)
			{
				minFogIntensity = 0f;
			}
			if (fadeStormClouds <= 0f)
			{
				fadeStormClouds = 0f;
			}
			if (stormClouds <= 0f)
			{
				stormClouds = 0f;
			}
			if (fade <= 0f)
			{
				fade = 0f;
			}
			if (time <= 0f)
			{
				time = 0f;
			}
			if (dayLength >= 0f && dayLength <= 15f)
			{
				fade = 0f;
			}
		}
		// Value 1: heavy clouds fade in while storm clouds, rain and fog fade out. The sun dims,
		// and the light layers hide once alpha reaches 0.6.
		if (weatherForecaster == 1f)
		{
			fade += Time.deltaTime * 0.04f;
			fadeStormClouds -= Time.deltaTime * 0.04f;
			windControl += Time.deltaTime * 0.01f;
			time += Time.deltaTime * 0.14f;
			sunShaftFade -= Time.deltaTime * 0.14f;
			minRainIntensity -= 1f;
			minFogIntensity -= 0.04f;
			stormClouds -= Time.deltaTime * 0.011f;
			GetComponent<Light>().enabled = false;
			sunIntensity -= 0.005f;
			Color cloudColor = heavyClouds.GetComponent<Renderer>().material.color;
			cloudColor.a = fade;
			heavyClouds.GetComponent<Renderer>().material.color = cloudColor;
			rain.GetComponent<ParticleEmitter>().minEmission = minRainIntensity;
			rain.GetComponent<ParticleEmitter>().maxEmission = minRainIntensity;
			rainSound.GetComponent<AudioSource>().volume -= Time.deltaTime * 0.07f;
			windSound.GetComponent<AudioSource>().volume -= Time.deltaTime * 0.07f;
			GetComponent<UniStorm>().enabled = false;
			if (fadeStormClouds <= 0f)
			{
				fadeStormClouds = 0f;
			}
			if (stormClouds <= 0f)
			{
				stormClouds = 0f;
			}
			if (fade >= 0.6f)
			{
				lightClouds1.GetComponent<Renderer>().enabled = false;
				lightClouds2.GetComponent<Renderer>().enabled = false;
			}
			if (minRainIntensity <= 0f)
			{
				minRainIntensity = 0f;
				windZone.transform.rotation = Quaternion.AngleAxis(0f, Vector3.up);
				if (windZone.transform.eulerAngles.y <= 0f)
				{
					Vector3 eulerAngles = windZone.transform.eulerAngles;
					eulerAngles.y = 1f;
					windZone.transform.eulerAngles = eulerAngles;
				}
			}
			if (minRainIntensity >= 1f)
			{
				windZone.transform.Rotate(-Vector3.up * Time.deltaTime * 5f);
				if (windZone.transform.eulerAngles.y <= 1f)
				{
					Vector3 eulerAngles = windZone.transform.eulerAngles;
					eulerAngles.y = 0f;
					windZone.transform.eulerAngles = eulerAngles;
				}
			}
			if (minFogIntensity <= 0f)
			{
				minFogIntensity = 0f;
			}
			if (fade >= 1f)
			{
				fade = 1f;
			}
			if (time >= 1f)
			{
				time = 1f;
			}
			if (sunShaftFade <= 0f)
			{
				sunShaftFade = 0f;
			}
			if (dayLength >= 0f && dayLength <= 15f)
			{
				fade = 1f;
			}
		}
		// Value 9: like value 1, but the sun is re-enabled and brightens, and time falls to 0
		// instead of rising to 1.
		if (weatherForecaster == 9f)
		{
			windControl += Time.deltaTime * 0.01f;
			fade += Time.deltaTime * 0.04f;
			fadeStormClouds -= Time.deltaTime * 0.04f;
			time -= Time.deltaTime * 0.14f;
			sunShaftFade -= Time.deltaTime * 0.14f;
			minRainIntensity -= 1f;
			minFogIntensity -= 0.04f;
			stormClouds -= Time.deltaTime * 0.011f;
			GetComponent<Light>().enabled = false;
			sun.enabled = true;
			sunIntensity += 0.005f;
			Color cloudColor = heavyClouds.GetComponent<Renderer>().material.color;
			cloudColor.a = fade;
			heavyClouds.GetComponent<Renderer>().material.color = cloudColor;
			rain.GetComponent<ParticleEmitter>().minEmission = minRainIntensity;
			rain.GetComponent<ParticleEmitter>().maxEmission = minRainIntensity;
			rainSound.GetComponent<AudioSource>().volume -= Time.deltaTime * 0.07f;
			windSound.GetComponent<AudioSource>().volume -= Time.deltaTime * 0.07f;
			GetComponent<UniStorm>().enabled = false;
			if (minRainIntensity <= 0f)
			{
				minRainIntensity = 0f;
				windZone.transform.rotation = Quaternion.AngleAxis(0f, Vector3.up);
				if (windZone.transform.eulerAngles.y <= 0f)
				{
					Vector3 eulerAngles = windZone.transform.eulerAngles;
					eulerAngles.y = 1f;
					windZone.transform.eulerAngles = eulerAngles;
				}
			}
			if (minRainIntensity >= 1f)
			{
				windZone.transform.Rotate(-Vector3.up * Time.deltaTime * 5f);
				if (windZone.transform.eulerAngles.y <= 1f)
				{
					Vector3 eulerAngles = windZone.transform.eulerAngles;
					eulerAngles.y = 0f;
					windZone.transform.eulerAngles = eulerAngles;
				}
			}
			if (minFogIntensity <= 0f)
			{
				minFogIntensity = 0f;
			}
			if (fadeStormClouds <= 0f)
			{
				fadeStormClouds = 0f;
			}
			if (fade >= 0.6f)
			{
				lightClouds1.GetComponent<Renderer>().enabled = false;
				lightClouds2.GetComponent<Renderer>().enabled = false;
			}
			if (stormClouds <= 0f)
			{
				stormClouds = 0f;
			}
			if (fade >= 1f)
			{
				fade = 1f;
			}
			if (time <= 0f)
			{
				time = 0f;
			}
			if (sunShaftFade <= 0f)
			{
				sunShaftFade = 0f;
			}
			if (dayLength >= 0f && dayLength <= 15f)
			{
				fade = 1f;
			}
		}
	}

	/// <summary>
	/// Unity calls this for GUI events; the empty body draws nothing.
	/// </summary>
	public virtual void OnGUI()
	{
	}

	public virtual void Main()
	{
	}
	/// <summary>
	/// Repeats the field initialisers. Values serialized with the scene replace them after
	/// construction, so these apply to a newly added component.
	/// </summary>
	public UniStormWeatherSystem() : base()
	{
		maxLightRainIntensity = 400f;
		maxLightRainMistCloudsIntensity = 4f;
		maxStormRainIntensity = 1000f;
	}
}
