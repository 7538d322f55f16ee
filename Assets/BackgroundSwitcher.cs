/*
 * Shows randomly chosen sprites on a UI Image and fades its alpha each frame. Update moves alpha
 * toward 0 or maxAlpha, as set by FadeIn or FadeOut. After changeTime seconds it fades toward
 * zero, and one second later SetTexture swaps the sprite, resets the timer and fades back up.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundSwitcher : MonoBehaviour {

    public float changeTime = 5f;
    private float currentTime;
	 
	public Image image;
	public Sprite[] backgrounds;
	public float maxAlpha = 0.8f;

	private int current;
	private int last;

	private float fadeSpeed = 0.5f;

	private int fadeDir = -1;
	
	private float alpha = 0.5f;
	private Color fadeColor = Color.red;
	
	void  Awake ()
	{
		SetTexture ();
	}
	
	void  Update ()
	{
		// The IsInvoking check stops a pending swap from being scheduled again on every frame of
		// the one-second wait.
		if (currentTime > changeTime && !IsInvoking("SetTexture"))
			CallSetTexture();
		
		alpha += fadeDir * fadeSpeed * Time.deltaTime;	
		alpha = Mathf.Clamp(alpha, 0f, maxAlpha);	
		
		fadeColor = new Color(fadeColor.r, fadeColor.g, fadeColor.b, alpha);
		
		image.color = fadeColor;

		currentTime += Time.deltaTime;
	}

	void CallSetTexture()
	{
		FadeIn(Color.white, 1f);
		Invoke("SetTexture", 1f);
	}

	void  SetTexture ()
	{
		currentTime = 0f;

		current = Random.Range(0, backgrounds.Length);

		// Picks again until the sprite differs from the last one; with a single sprite, repeats
		// are allowed.
		if (current != last || backgrounds.Length == 1) {

			image.sprite = backgrounds[current];
			last = current;

			FadeOut(Color.white, 1f);
		} else {
			SetTexture();
		}
	}

	public void  FadeOut ( Color color ,   float speed  ) {
		fadeDir = 1;
		fadeSpeed = speed;
		fadeColor = color;
	}

	public void  FadeIn ( Color color ,   float speed  ){ 
		fadeDir = -1;
		fadeSpeed = speed;
		fadeColor = color;
	}
}
