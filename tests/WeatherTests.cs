/*
 * Reads the UniStormWeatherSystem on "Weather" through its clock counters, renderer materials,
 * lights, RenderSettings and the main camera. The tests set its fields and let time pass. Expected
 * values are ranges where the frame timing or the fades make exact numbers unsafe.
 */
using UnityEngine;
using Xunit;

// Jobs 1 to 4: the day clock, the sky, the weather states and the blowout.
public class WeatherTests : SceneTest
{
	UniStormWeatherSystem weather { get { return Get<UniStormWeatherSystem>("Weather"); } }

	Renderer Renderer(GameObject o) { return o.GetComponent<Renderer>(); }

	[Fact]
	public void DayClock_MovesTheTimeTheSunAndTheMoon()
	{
		Run("1");
		// One second adds 1/120 of a day: 0.25 becomes about 0.2583.
		Assert.Equal(0.25f + 1f / 120f, weather.startTime, 4);
		Assert.Equal(6, weather.hourCounter);
		// A day fraction of 0.2583 is 6.2 hours, which is 6:12. The range allows for frame timing.
		Assert.InRange(weather.minuteCounter, 10, 12);
		// Three degrees is 1/120 of 360, matching the clock's step.
		Assert.InRange(weather.sun.transform.eulerAngles.x, 2.5f, 3.5f);
		Assert.InRange(weather.sun.intensity, 0.15f, 0.17f);
		Assert.Equal("MoonPhase0", Renderer(weather.moonObject).sharedMaterial.name);
		// The heavy clouds scroll at 0.003 per second of game time.
		Assert.Equal(Time.time * 0.003f, Renderer(weather.heavyClouds).sharedMaterial.mainTextureOffset.y, 5);
		// Starting just before 1 makes the next step cross midnight, so the day counter becomes 1
		// and the hour becomes 0. The moon then takes phase 3.
		Run("set Weather moonPhaseChangeTime 3");
		Run("set Weather startTime 0.9999");
		Run("0.1");
		Assert.Equal("MoonPhase3", Renderer(weather.moonObject).sharedMaterial.name);
		Assert.Equal(1, weather.dayCounter);
		Assert.Equal(0, weather.hourCounter);
	}

	[Fact]
	public void DayClock_RollsDaysIntoMonthsAndMonthsIntoYears()
	{
		// Day 30 wraps to 0, and month 12 wraps to 1 and adds a year.
		Run("set Weather dayCounter 30");
		Run("set Weather monthCounter 12");
		Run("0.1");
		Assert.Equal(0, weather.dayCounter);
		Assert.Equal(1, weather.monthCounter);
		Assert.Equal(1, weather.yearCounter);
	}

	[Fact]
	public void DayClock_StandsStillWithNoMoonPhases()
	{
		// With no moon phases the clock stays still: even the hour stays 0 instead of 6.
		weather.moonPhases = new Material[0];
		Run("1");
		Assert.Equal(0.25f, weather.startTime);
		Assert.Equal(0, weather.hourCounter);
	}

	[Fact]
	public void DayClock_ScrollsTheCloudsAtTheSpeedOfDayLengthsBand()
	{
		// With this day length the light clouds are expected to scroll at 0.4 per second, only
		// along y.
		Run("set Weather dayLength 15");
		Run("1");
		Assert.Equal(Time.time * 0.4f, Renderer(weather.lightClouds1).sharedMaterial.mainTextureOffset.y, 4);
		Assert.Equal(0f, Renderer(weather.heavyClouds).sharedMaterial.mainTextureOffset.x);
	}

	[Fact]
	public void SkyByTimeOfDay_MovesToTheBandsColoursAndStars()
	{
		// A time of 0.05 (about 1:12) gives the exact night colours and turns the stars on.
		Run("set Weather startTime 0.05");
		Run("1");
		Assert.Equal(weather.backgroundNightColor, Camera.main.backgroundColor);
		Assert.Equal(weather.fogNightColor, RenderSettings.fogColor);
		Assert.Equal(weather.SunNight, weather.sun.color);
		Assert.InRange(RenderSettings.ambientLight.b, 0.001f, 0.1f);
		Assert.True(Renderer(weather.starSphere).enabled);
		// A time of 0.4 (about 9:36) turns the stars off and puts the colours between their
		// morning and day values.
		Run("set Weather startTime 0.4");
		Run("1");
		Assert.False(Renderer(weather.starSphere).enabled);
		Assert.InRange(weather.sun.color.b, weather.SunMorning.b + 0.1f, weather.SunDay.b);
		Assert.InRange(Camera.main.backgroundColor.b, weather.backgroundMorningColor.b, weather.backgroundMiddayColor.b);
	}

	[Fact]
	public void SkyByTimeOfDay_FadesTheStarsInAtDuskAndOutInTheMorning()
	{
		// A second at 0.4 leaves the stars hidden. Two seconds at 0.2 (about 4:48) fade them to an
		// alpha of 0.2–0.3.
		Run("set Weather startTime 0.4");
		Run("0.5");
		Run("set Weather startTime 0.2");
		Run("2");
		float dusk = Renderer(weather.starSphere).sharedMaterial.colors["_TintColor"].a;
		Assert.InRange(dusk, 0.2f, 0.3f);
		// At 0.3 (about 7:12) they fade lower but stay enabled.
		Run("set Weather startTime 0.3");
		Run("1");
		Assert.InRange(Renderer(weather.starSphere).sharedMaterial.colors["_TintColor"].a, 0.05f, dusk - 0.1f);
		Assert.True(Renderer(weather.starSphere).enabled);
	}

	[Fact]
	public void Weather_StormAndClearFadeEverythingTowardsTheirState()
	{
		Run("0.1");
		// Forecast 3 is the storm. After 15.5 s the heavy clouds reach an alpha of 0.6–0.65, and
		// the light clouds, rain, sounds, wind zone and UniStorm follow.
		Run("set Weather weatherForecaster 3");
		Run("15.5");
		Assert.InRange(Renderer(weather.heavyClouds).material.color.a, 0.6f, 0.65f);
		Assert.False(Renderer(weather.lightClouds1).enabled || Renderer(weather.lightClouds2).enabled);
		Assert.True(weather.rain.GetComponent<ParticleEmitter>().minEmission > 1f);
		Assert.True(weather.rainSound.GetComponent<AudioSource>().volume > 0.1f);
		Assert.True(weather.windSound.GetComponent<AudioSource>().volume > 0.1f);
		Assert.True(weather.windZone.activeSelf);
		Assert.True(Get<UniStorm>("Weather").enabled);
		// Forecast 4 clears: within 3 s the clouds thin, the rain and wind stop, and the effects
		// switch off.
		Run("set Weather weatherForecaster 4");
		Run("3");
		Assert.InRange(Renderer(weather.heavyClouds).material.color.a, 0.45f, 0.55f);
		Assert.True(Renderer(weather.lightClouds1).enabled && Renderer(weather.lightClouds2).enabled);
		Assert.True(weather.rain.GetComponent<ParticleEmitter>().maxEmission <= 0f);
		Assert.InRange(weather.rainSound.GetComponent<AudioSource>().volume, 0.01f, 0.1f);
		Assert.False(weather.windZone.activeSelf);
		Assert.False(Get<UniStorm>("Weather").enabled);
		Assert.False(Get<Light>("Weather").enabled);
	}

	[Fact]
	public void Weather_StormEnablesUniStormOnlyPastCloudAlpha06()
	{
		Run("0.1");
		Run("set Weather weatherForecaster 3");
		// After 10 s the cloud alpha is still short of 0.6, so UniStorm stays off and the light
		// clouds remain.
		Run("10");
		Assert.False(Get<UniStorm>("Weather").enabled);
		Assert.True(Renderer(weather.lightClouds1).enabled);
	}

	[Fact]
	public void Weather_LightRainKeepsTheWindSilentAndTheRainSoft()
	{
		weather.rainSound.GetComponent<AudioSource>().volume = 0.29f;
		weather.windSound.GetComponent<AudioSource>().volume = 0.5f;
		Run("set Weather weatherForecaster 2");
		Run("2");
		// From 0.29 the rain volume settles at exactly 0.3, while the wind volume drops from 0.5
		// to 0.
		Assert.Equal(0.3f, weather.rainSound.GetComponent<AudioSource>().volume);
		Assert.Equal(0f, weather.windSound.GetComponent<AudioSource>().volume);
		Assert.True(weather.rain.GetComponent<ParticleEmitter>().minEmission > 1f);
		Assert.False(Get<UniStorm>("Weather").enabled);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(9)]
	public void Weather_CloudyThickensTheCloudsWithNoRain(int forecast)
	{
		// Forecasts 1 and 9 both mean cloudy. The 5 s of storm first start the heavy clouds
		// growing.
		Run("set Weather weatherForecaster 3");
		Run("5");
		Run("set Weather weatherForecaster " + forecast);
		Run("11");
		Assert.InRange(Renderer(weather.heavyClouds).material.color.a, 0.6f, 0.7f);
		Assert.False(Renderer(weather.lightClouds1).enabled);
		Assert.True(weather.rain.GetComponent<ParticleEmitter>().minEmission <= 0f);
		Assert.False(Get<UniStorm>("Weather").enabled);
		Assert.False(Get<Light>("Weather").enabled);
	}

	[Fact]
	public void Weather_DrawsANewForecastAtRandom()
	{
		// Forecast 0 with a very short day is expected to draw a forecast between 1 and 8 within
		// 0.5 s.
		Run("set Weather weatherForecaster 0");
		Run("set Weather dayLength 0.08");
		Run("0.5");
		Assert.InRange(weather.weatherForecaster, 1f, 8f);
	}

	[Fact]
	public void Blowout_HoldsTheStormLightsAndColoursUntilStopped()
	{
		// A blowout forces forecast 3, lights the night lights, and holds the blowout background,
		// ambient and fog colours.
		Run("call Weather StartBlowout");
		Run("5");
		Assert.Equal(3f, weather.weatherForecaster);
		Assert.True(weather.lightsForNight.activeSelf);
		Assert.Equal(weather.backgroundBlowoutColor, Camera.main.backgroundColor);
		Assert.InRange(RenderSettings.ambientLight.r, 0.2f, 0.5f);
		Assert.InRange(RenderSettings.fogColor.r, 0.2f, 0.55f);
		// A second after stopping, the lights are off and the background has left the blowout
		// colour.
		Run("call Weather StopBlowout");
		Run("1");
		Assert.False(weather.lightsForNight.activeSelf);
		Assert.NotEqual(weather.backgroundBlowoutColor, Camera.main.backgroundColor);
	}

	[Fact]
	public void Blowout_HoldsTheForecastAtStorm()
	{
		Run("call Weather StartBlowout");
		// During a blowout a forecast set from outside is put back to 3 on the next step.
		Run("set Weather weatherForecaster 4");
		Run("0.1");
		Assert.Equal(3f, weather.weatherForecaster);
	}
}
