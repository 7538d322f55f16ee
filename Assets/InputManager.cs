using UnityEngine;

/// <summary>
/// The player's keys as the weapon scripts read them: the left mouse button fires, R reloads, the
/// right mouse button toggles aim and Q changes the weapon.
/// </summary>
public static class InputManager
{
	//Held fire for auto mode
	public static bool fire 			{ get { return Input.GetMouseButton(0); } }
	//Fire on the frame it is pressed for single mode and the knife
	public static bool fireSingle 		{ get { return Input.GetMouseButtonDown(0); } }
	public static bool reload 			{ get { return Input.GetKeyDown(KeyCode.R); } }
	//Weapon toggles aim on each press
	public static bool aim 				{ get { return Input.GetMouseButtonDown(1); } }
	public static bool changeWeapon 	{ get { return Input.GetKeyDown(KeyCode.Q); } }
}
