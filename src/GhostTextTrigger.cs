/*
 * Shows the ghost's speech bubble with fixed text when the player enters this trigger, but only
 * while the ghost is active and the named quest was not turned in at startup. Start first waits
 * for the ghost object, then caches the shared bubble and its text from the UI manager. Each
 * trigger shows its bubble at most once, and hides it after displayTimer seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class GhostTextTrigger : MonoBehaviour
{
    [Tooltip("Quest that will be completed to stop the trigger fromhappening")]
    public string mayorQuest;
                                   
    [TextArea(3, 5)] public string text;
    [Tooltip("How long the window will display for")] public float displayTimer = 3f;
    

    GameObject ghost;
    GameObject speechBubble;
    Text bubbleText;

    bool allowDisplay;
    Coroutine disableRoutine;

    IEnumerator Start()
    {
        // Polls once per frame because the player may not have created the ghost object yet.
        while(ghost == null)
        {
            ghost = PlayerBehaviour.instance.GetGhostObj();
            yield return null;
        }
        speechBubble = PlayerUIManager.instance.ghostBubble;
        bubbleText = PlayerUIManager.instance.bubbleText;
        Quest startQuest = QuestManager.instance.GetQuest(mayorQuest);
     
        if (startQuest.GetQuestState() != Quest.State.TurnedIn)
        {
            allowDisplay = true;
        }
    }


    void OnTriggerEnter2D(Collider2D collision)
    {
        // allowDisplay stays false until Start has finished, so earlier entries are ignored.
        if (collision.gameObject.tag == "Player" && ghost.activeInHierarchy && allowDisplay)
        {
            // Re-entering while the bubble is up restarts its countdown.
            if (disableRoutine != null)
                StopCoroutine(disableRoutine);
            speechBubble.SetActive(true);
            bubbleText.text = text;

            disableRoutine = StartCoroutine(DisableWindow());
        }
    }

    IEnumerator DisableWindow()
    {
        yield return new WaitForSeconds(displayTimer);
        speechBubble.SetActive(false);
        // Clearing the flag stops this trigger from showing the bubble again.
        allowDisplay = false;
    }
}
