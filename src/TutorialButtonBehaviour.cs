using UnityEngine;

public class TutorialButtonBehaviour : MonoBehaviour {
	void Start () {
		// The icon starts hidden. This object needs a trigger collider so the enter and exit
		// events below fire.
		gameObject.GetComponent<SpriteRenderer> ().enabled = false;
	}

    // show the button icon when the player is in range of this button
    private void OnTriggerEnter2D (Collider2D collision)
	{
		// Only colliders on objects tagged Player toggle the icon.
		if (collision.gameObject.tag == "Player") {
			gameObject.GetComponent<SpriteRenderer> ().enabled = true;
		}
	}

    // hide the icon when the player is out of range of this button
    private void OnTriggerExit2D (Collider2D collision)
	{
		if (collision.gameObject.tag == "Player") {
			gameObject.GetComponent<SpriteRenderer> ().enabled = false;
		}
	}
}
