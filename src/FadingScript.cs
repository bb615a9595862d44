/*
 * Fades the player UI's fade screen from opaque to transparent when the scene starts, using a
 * static flag so only one fade runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadingScript : MonoBehaviour
{
    #region Variables

    CanvasGroup fadeScreen;
    public float fadeSpeed = 0.8f;
    public static bool startFade;

    #endregion

    #region Unity Functions
    void Start()
    {
        fadeScreen = PlayerUIManager.instance.fadeScreen;
        if (!startFade)
        {
            StartCoroutine(Fade());
            // Any other FadingScript that starts while this fade runs sees the flag and skips its
            // own fade.
            startFade = true;
        }
    }
    #endregion

    #region Functions

    IEnumerator Fade()
    {
        fadeScreen.transform.SetAsLastSibling();
        fadeScreen.alpha = 1;

        while (fadeScreen.alpha > 0)
        {
            // At fadeSpeed 0.8, alpha drops from 1 to 0 in about 1.25 seconds.
            fadeScreen.alpha -= fadeSpeed * Time.deltaTime;
            yield return null;
        }
        startFade = false;
    }

    #endregion
}
