/*
 * Modal warning. On Start it freezes game time and disables the scene's MenuUIManager. DespawnMenu
 * restores both and destroys the dialog, and GoNextLevel calls the linked LoadScene's SceneLoad.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarnMessage : MonoBehaviour
{
    public LoadScene loadSceneTrigger;

    private MenuUIManager menuUIRef;

    private void Start ()
    {
        menuUIRef = FindObjectOfType (typeof (MenuUIManager)) as MenuUIManager;
        menuUIRef.enabled = false;
        Time.timeScale = 0.0f;
    }

    public void GoNextLevel ()
    {
        loadSceneTrigger.SceneLoad ();
    }

    public void DespawnMenu()
    {
        Time.timeScale = 1.0f;
        menuUIRef.enabled = true;
        Destroy (this.gameObject);
    }
}
