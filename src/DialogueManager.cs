using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows dialogueLines one line at a time. Jump advances, and the player is disabled while the text
/// box is active.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    #region Variables

    [HideInInspector]
    public string[] dialogueLines;
    int currentLine, endLine;
    PlayerBehaviour pBehaviour;
    PlayerUIManager playerUI;

    public static DialogueManager instance;

    #endregion

    #region Unity Functions

    private void Awake()
    {
        instance = this;
        playerUI = PlayerUIManager.instance;
    }

    /// <summary>
    /// Waits frame by frame for PlayerUIManager.instance, since its Awake may run after this one.
    /// </summary>
    IEnumerator Start()
    {
        while(playerUI == null)
        {
            playerUI = PlayerUIManager.instance;

            yield return null;
        }

        playerUI.textBox.SetActive(false);
        pBehaviour = PlayerBehaviour.instance;

        // sets the last line to the last item in the dialogue array if end line is 0
        if (endLine == 0)
            endLine = dialogueLines.Length - 1;
    }

    void Update()
    {
        if(dialogueLines != null && dialogueLines.Length > 0)
        {
            // Dialogue only updates while timeScale is exactly 1, so a paused game freezes it.
            if (Time.timeScale == 1)
            {
                // Recomputed every frame from the array. With 3 lines, indices 0 to 2 are shown
                // and the box closes when currentLine reaches 3.
                endLine = dialogueLines.Length;

                // set the dialogue line to the dialogue array, set it properly
                playerUI.dialogueText.text = dialogueLines[currentLine].Trim();

                // If the player presses jump it will go to the next dialogue line and close the text window when above threshold
                if (Input.GetButtonDown("Jump"))
                {
                    currentLine++;
                }

                if (currentLine >= endLine)
                {
                    playerUI.textBox.SetActive(false);
                    currentLine = 0;
                    // Null stops the dialogue branch until SetDialogue is called again.
                    dialogueLines = null;
                }

                // disable player's movement when player dialogue box is active
                if (!playerUI.textBox.activeSelf)
                {
                    // This only enables or disables the player. It never opens the text box
                    // itself.
                    pBehaviour.enabled = true;
                }
                else
                {
                    pBehaviour.enabled = false;
                }
            }
        }
    }

    #endregion

    #region Functions

    public void SetDialogue(string[] lines)
    {
        #region Getting input from other scripts

        // Only call this function from the script, NOT FROM INSPECTOR.
        // dialogueLine is the string of text the player will see depending on the state of the npc

        #endregion

        // give the dialogue array the data from the script
        dialogueLines = lines;
    }

    /// <summary>
    /// Trims, then splits on '\n'. "A\nB" gives two lines, and each line is trimmed again when
    /// shown.
    /// </summary>
    public void SetDialogue(string line)
    {
        #region Getting input from other scripts

        // Only call this function from the script, NOT FROM INSPECTOR
        // Overloaded version of the function that can convert the dialogue received into an array instead

        #endregion

        dialogueLines = line.Trim().Split('\n');
    }

#endregion
}
