using System.Collections;
using UnityEngine;

/// <summary>
/// instance is assigned in Awake so other scripts can reach it before Start. If several exist, the
/// last one to wake wins.
/// </summary>
public class FadeScreenBehaviour : MonoBehaviour {
	CanvasGroup fadeScreen;
	public static bool startFade;
	public static FadeScreenBehaviour instance;

	public float fadeSpeed = 0.8f;

	void Awake()
	{
		instance = this;
	}
	
	void Start () {
		fadeScreen = GetComponent<CanvasGroup> ();
	}

    // increase the opacity value on the black screen image
    // to cause the screen to slowly to get darker, but only when the function
    // is called
    public IEnumerator FadeOut()
	{
		fadeScreen.alpha = 0;
		
		// CanvasGroup clamps alpha to 1, which ends the loop. With fadeSpeed 0.8 the fade takes
		// about 1.25 seconds of scaled time.
		while (fadeScreen.alpha < 1) {
			fadeScreen.alpha += fadeSpeed * Time.deltaTime;
			yield return null;
		}

		// startFade is cleared only after the screen is fully black.
		startFade = false;
	}

    // call to start the fading out process
	public void CallFadeOut () {
		StartCoroutine (FadeOut ());
	}

    // returns the transparency value
    // used to find dertermine if the fade function has started or not
    public float GetAlphaValue()
    {
        return fadeScreen.alpha;
    }
}
