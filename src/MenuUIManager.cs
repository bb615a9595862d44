using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu state lives in Time.timeScale: 0 means paused and 1 means running. Each panel is a group of
/// tagged objects that are switched on or off together.
/// </summary>
public class MenuUIManager : MonoBehaviour
{
	/// <summary>
	/// These arrays are filled once in Start. FindGameObjectsWithTag returns only active objects,
	/// so every panel must be active in the scene when it loads or it will never be toggled.
	/// </summary>
	GameObject[] pauseObjects;
	GameObject[] quitObjects;
	GameObject[] menuObjects;
	GameObject[] creditObjects;
	
	[Tooltip("Drag EventSystem Here")]
	public EventSystem eSystem;
	
	[Tooltip("Button that the first selected will be swapped to")]
	public GameObject firstSelectedGameObject;
	
	[Tooltip("Button that will select first")]
	public GameObject secondSelectedGameObject;

	GameObject storeSelected;

    // used to track if credit is active
	bool creditUp;

	void Start ()
	{
        // ensure that the pause doesnt not freeze the game
		Time.timeScale = 1f;
	
        // find and store all menu panel objects
		pauseObjects = GameObject.FindGameObjectsWithTag("ShowOnPause");
		// Missing tags give empty arrays, and the loops below then do nothing.
		quitObjects = GameObject.FindGameObjectsWithTag("ShowOnQuit");
		menuObjects = GameObject.FindGameObjectsWithTag("MainMenu");
		creditObjects = GameObject.FindGameObjectsWithTag("ShowOnCredit");

        // used for highlighting buttons in case an item in the inventory is selected
		storeSelected = eSystem.firstSelectedGameObject;
	
        // hide or unhide, depending on the object type
		ShowPaused (false);
		// Passing true re-shows the main menu panels and selects secondSelectedGameObject. This
		// runs after ShowPaused(false), so the main menu ends up visible.
		HideQuitMenu (true);
		// HideCreditMenu also sets timeScale back to 1, so the scene starts unpaused.
		HideCreditMenu();
	}

	void Update ()
	{
        // check if the puase button is pressed
		CheckPaused ();


        // highlight the button that the player selected
		if (eSystem.currentSelectedGameObject != storeSelected) {
			// A mouse click on empty space clears the selection. Restoring the last stored button
			// keeps controller navigation working.
			if (eSystem.currentSelectedGameObject == null) {
				eSystem.SetSelectedGameObject(storeSelected);
			}
			       
			else if (eSystem.currentSelectedGameObject.transform.parent.tag != "PlayerUI") {
				// Buttons whose parent is tagged PlayerUI are never stored, so the fallback
				// selection always stays on a menu button.
				storeSelected = eSystem.currentSelectedGameObject;
			}
		}

        // if the credits is up, the player can press esc to close off the credits 
		if (creditUp && Input.GetKey (KeyCode.Escape)) {
			// GetKey is true on every frame the key is held, so this runs repeatedly. Each repeat
			// hides the same objects and sets timeScale to 1 again.
			HideCreditMenu ();
		}
	
        // destory player ui's when the scene is on the credits or gameover
		CheckScene ();
	}

    // function to check which scene is currently loaded

	private void CheckScene ()
	{
		Scene scene = SceneManager.GetActiveScene ();
		var sceneName = scene.name;
		
		// These names must match the scene names exactly. This check runs every frame, so the
		// persistent player and UI are removed as soon as one of these scenes is active.
		if (sceneName == "Credits" || sceneName == "MainMenu" || sceneName == "GameOver" || sceneName == "EndingText" || sceneName == "ScrollingCredits") {
			DestroyPlayer ();
		}
	}

	private void DestroyPlayer ()
	{
        // destory the player and the gameobject holding the player class
		if (PlayerBehaviour.instance != null) {
			Destroy (PlayerBehaviour.instance.gameObject);
			// Destroy only takes effect at the end of the frame. Clearing the static reference now
			// lets the next PlayerBehaviour.Awake claim the instance when a game scene loads.
			PlayerBehaviour.instance = null;
		}

        // destory the playerui and the gameobject holding it
		if (PlayerUIManager.instance != null) {
			Destroy (PlayerUIManager.instance.gameObject);
			PlayerUIManager.instance = null;
		}
	}

    // function to load a new scene base on the name of the scene
	public void LoadNewScene (string sceneName)
	{
		SceneManager.LoadScene (sceneName);
	}

    // function to highlight a button in the ui when a panel is open/close for controller support
	private IEnumerator HighlightButton ()
	{
		// The selection is cleared, then set again a frame later, so the newly shown panel gets
		// its highlight applied.
		eSystem.SetSelectedGameObject (null);
		yield return null;
		eSystem.SetSelectedGameObject (eSystem.firstSelectedGameObject);
	}

    // quit the game
	public void QuitGame ()
	{
		Application.Quit ();
	}

    // show the credits
	public void ShowCreditMenu ()
	{
		// creditUp is only set inside the loop, so it stays false when no ShowOnCredit objects
		// exist.
		foreach (GameObject g in creditObjects) {
			g.SetActive (true);
			creditUp = true;
		}

		ShowPaused (false);
		Time.timeScale = 0f;
	}

    // hide the credits
	public void HideCreditMenu ()
	{
		foreach (GameObject g in creditObjects)
		{
			g.SetActive (false);
			creditUp = false;
		}

		Time.timeScale = 1f;
	}

    // show the quit confimration panel
	// main (bool) used to check if the player is using the main menu
	public void ShowQuitMenu (bool main)
	{
		foreach (GameObject g in quitObjects) {
			g.SetActive (true);
		}

		// false means the call came from the pause menu, which freezes the game. true means the
		// main menu, whose panels are hidden instead.
		if (!main) {
			ShowPaused (false);
			
			Time.timeScale = 0f;

			EventSystem.current.SetSelectedGameObject (firstSelectedGameObject);
		} else {
			ShowMainMenu (false);

			EventSystem.current.SetSelectedGameObject(firstSelectedGameObject);
		}
	}

    // hide the quit confimration panel
	// mainMenu (bool) used to check if the player is using the main menu
	public void HideQuitMenu (bool mainMenu)
	{
		foreach (GameObject g in quitObjects) {
			g.SetActive (false);
		}
		
		if (!mainMenu) {
			Time.timeScale = 1f;

			EventSystem.current.SetSelectedGameObject (secondSelectedGameObject);
		} else {
			ShowMainMenu (true);

			EventSystem.current.SetSelectedGameObject(secondSelectedGameObject);
		}
	}

    // show the main menu panel
	// isActive (bool) used to check the activation of the panel
	public void ShowMainMenu (bool isActive)
	{
		foreach (GameObject g in menuObjects) {
			g.SetActive (isActive);
		}
	}
	
    // show the pause panel
	// isShown (bool) uset to decide if the panel is to be show or not
	public void ShowPaused (bool isShown)
	{
		foreach (GameObject g in pauseObjects) {
			g.SetActive (isShown);
		}
	}

    // function to unfreeze or freeze the game
    public void PauseControl ()
	{
		// The comparisons are exact. Any timeScale other than exactly 1 or 0 leaves both the game
		// and the panel unchanged.
		if (Time.timeScale == 1.0f) {
			Time.timeScale = 0f;
			ShowPaused (true);
		} else if (Time.timeScale == 0.0f) {
			Time.timeScale = 1.0f;
			ShowPaused (false);
		}
	}

    // check if the button for pausing is pressed.
    // if it is pressed the game will be frozen
    public void CheckPaused ()
	{
		if (Input.GetButtonDown ("Cancel")) {
			if (Time.timeScale == 1.0f) {
				Time.timeScale = 0.0f;

				ShowPaused(true);
				// Highlighting happens only when pausing, not when resuming.
				StartCoroutine(HighlightButton());
				
			} else if (Time.timeScale == 0.0f) {
				Time.timeScale = 1.0f;
			
				ShowPaused (false);
				// The quit confirmation that the pause menu may have opened closes with it.
				foreach (GameObject g in quitObjects) {
					g.SetActive (false);
				}
			}
		}
	}

    // play a sound for when a button is hovered
	public void OnButtonHover () 
	{
		AudioManager.instance.PlaySFX (AudioManager.SFXType.ButtonHover, string.Empty);
	}

    // play a sound for when the button is clicked
	public void OnButtonClick ()
	{
		AudioManager.instance.PlaySFX (AudioManager.SFXType.ButtonClick, string.Empty);
	}

    // creates a new game to store a new gamestate
	public void CreateNewGame ()
	{
		// The static save slot is replaced, so progress from an earlier game is not carried into
		// the new one.
		SaveLoadManager.saveSlot = new GameState ();
	}

    // load an exising gamestate
	public void LoadGame ()
	{
        // loads the save
		SaveLoadManager.Load ();
        // load the scene that the player was left at
		SceneManager.LoadScene (SaveLoadManager.saveSlot.playerStats.mapName);
	}
}
