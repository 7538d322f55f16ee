using UnityEngine;

public enum PlayerState
{
	Idle,
	Run
}

public class PlayerController : MonoBehaviour 
{
	public PlayerState 		playerState;

	void Update () 
	{
		//Run while the run key is held
		playerState = Input.GetKey(KeyCode.LeftShift) ? PlayerState.Run : PlayerState.Idle;
	}
}
