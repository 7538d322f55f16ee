using UnityEngine;

/// <summary>
/// The storm component beside UniStormWeatherSystem. The weather system enables it in a storm and
/// reads blowout to hold the blowout weather; StartBlowout and StopBlowout set it.
/// </summary>
public class UniStorm : MonoBehaviour
{
	public bool blowout;
}
