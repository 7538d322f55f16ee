using System;
using UnityEngine;

/// <summary>
/// Shakes its own transform about its resting local position. A call while a shake runs restarts
/// it from the same resting point, so calling it every frame neither drifts nor piles shakes up.
/// </summary>
public class CameraShake : MonoBehaviour 
{
	private Vector3 		restPosition;
	private float 			endTime;
	private float 			duration;
	private float 			speed;
	private float 			magnitude;
	private bool 			shaking;

	public void PlayShake(float duration, float speed, float magnitude)
	{
		//Keep the resting point of the shake that is already running
		if(!shaking)
			restPosition = transform.localPosition;
		shaking = true;
		this.duration = duration;
		this.speed = speed;
		this.magnitude = magnitude;
		endTime = Time.time + duration;
	}

	void Update () 
	{
		if(!shaking)
			return;
		float left = endTime - Time.time;
		//Back at rest once the shake is over
		if(left <= 0f)
		{
			transform.localPosition = restPosition;
			shaking = false;
			return;
		}
		//Swing about the resting point, speed setting how fast, easing out towards the end
		float phase = Time.time * speed * 50f;
		float amount = magnitude * left / duration;
		transform.localPosition = restPosition + new Vector3((float)Math.Sin(phase), (float)Math.Cos(phase * 1.3f), 0f) * amount;
	}
}
