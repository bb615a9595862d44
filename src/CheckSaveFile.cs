using UnityEngine;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// The Load button is enabled only when save.sv exists in persistentDataPath. The check runs once
/// at Start and does not follow later saves.
/// </summary>
public class CheckSaveFile : MonoBehaviour {
	Button loadButton;

	void Start () {
		loadButton = GetComponent<Button> ();

        // if there a save file exisits, the player can click on the load butotn
		if(File.Exists(Application.persistentDataPath + "/save.sv")) {
			loadButton.interactable = true;
		} else {
			loadButton.interactable = false;
		}
	}
}
