/*
 * Loads nextScene after timer seconds, then puts the timer back to its starting value.
 */
using UnityEngine.SceneManagement;

using UnityEngine;

public class SplashScreenScript : MonoBehaviour
{
    public float timer;
    float resetTimer;
    public string nextScene;

    void Start()
    {
        resetTimer = timer;
    }

    void Update()
    {
        timer -= Time.deltaTime;

        if (timer <= 0)
        {
            SceneManager.LoadScene(nextScene);
            timer = resetTimer;
        }
    }
}
