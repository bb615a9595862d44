using UnityEngine;

/// <summary>
/// Base class for characters the player can talk to by pressing Submit while inside their trigger.
/// </summary>
public class NPCBehaviour : BaseCharacterBehaviour
{
	[Tooltip("The txt file that the npc will talk")]
	public TextAsset dialogueTextAsset;
	public Sprite portrait;

	protected string[] dialogueLines;
	protected bool playerInRange;

	protected override void Start ()
	{
        // the name of this character
		name = characterName;

        // split the text line by line by finding "\n"
		if (dialogueTextAsset != null) {
			// Without an asset, dialogueLines stays null and that is what gets passed to
			// SetDialogue.
			dialogueLines = dialogueTextAsset.text.Split ('\n');
		}
    }
	
	protected virtual void Update () {
		// Talking is blocked while the game is paused or frozen by a menu.
		if (playerInRange && Input.GetButtonDown ("Submit") && Time.timeScale == 1f) {
			Talk ();
		}
	}

    // when the player is near the npc, tell the npc that the player
    // is near it and it can talk to it
    protected virtual void OnTriggerStay2D (Collider2D other)
	{
		// This uses Stay rather than Enter, so the flag is set again on every physics step while
		// overlapping.
		if (other.tag == "Player") {
			playerInRange = true;
		}
	}

    // when the player leaves the range of the npc, it can no
    // longer talk to it
    protected virtual void OnTriggerExit2D (Collider2D other)
	{
		if (other.tag == "Player") {
			playerInRange = false;
		}
	}

    // function to update the ui to show the npcs speech and name
    protected virtual void Talk ()
	{
		// The quest is updated on every Submit press, even when the text box is already open.
		QuestManager.instance.UpdateQuest (name, false);
		
		// Dialogue only opens while the text box is closed, so repeated presses do not restart it.
		if (!PlayerUIManager.instance.GetTextBoxActive ()) {
			UpdateDialogueUI ();
			DialogueManager.instance.SetDialogue (dialogueLines);
		}
	}

    // set the ui for the dialogue
    protected void UpdateDialogueUI ()
	{
		PlayerUIManager.instance.SetName (characterName);
		PlayerUIManager.instance.SetPortrait (portrait);
		PlayerUIManager.instance.SetTextBoxActive (true);
	}
}
