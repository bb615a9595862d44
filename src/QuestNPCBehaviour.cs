/*
 * An NPC that hands out a chain of quests: it looks up its named quest, skips ahead through linked
 * quests that are already turned in, shows a state icon above its head, and moves on to the next
 * linked quest once the current one is turned in. Update refreshes the icon every frame from
 * npcQuest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class QuestNPCBehaviour : NPCBehaviour
{
    [Tooltip("The quest name that the npc will start")]
    public string questName;
    protected Quest npcQuest;

    QuestIconBehaviour questIcon;

    Quest nextQuest;

    protected override void Start()
    {

        animator = GetComponent<Animator>();
        name = characterName;
        StartCoroutine(GrabQuest());
        questIcon = GetComponentInChildren<QuestIconBehaviour>();

    }

    IEnumerator GrabQuest()
    {
        // Names are trimmed before lookup, and npcQuest must be found because its linkQuest is
        // read straight away.
        npcQuest = QuestManager.instance.GetQuest(questName.Trim());
        nextQuest = QuestManager.instance.GetQuest(npcQuest.linkQuest.Trim());
        // Follows the chain one quest per frame until it reaches a quest that is not yet turned
        // in.
        while (npcQuest.GetQuestState() == Quest.State.TurnedIn)
        {
            if(nextQuest != null)
            {
                npcQuest = nextQuest;
                nextQuest = QuestManager.instance.GetQuest(npcQuest.linkQuest.Trim());
            }
            yield return null;
        }
        
        

    }
    protected override void Update()
    {
        //update animator
        base.Update();
        //update sprite icon
        questIcon.UpdateSprite(npcQuest);
    }



    protected override void Talk()
    {
        //NPC quest
        QuestManager.instance.UpdateQuest(this.name);

        //refresh the inventory
        ItemUIManager.instance.SetInventory();


        //if the quest wasn't null
        if (npcQuest != null && !PlayerUIManager.instance.GetTextBoxActive())
        {
            //progress bar icon visible
            UpdateDialogueUI();
            //pass the quest to dialogue manager and there's no extra decoration needed
            DialogueManager.instance.SetDialogue(npcQuest.GetDescription());

        }

        // Checked after the dialogue, so the turned-in quest's text is shown once before the NPC
        // moves to the next quest.
        if(npcQuest.GetQuestState() == Quest.State.TurnedIn && nextQuest != null)
        {
            npcQuest = nextQuest;
            nextQuest = QuestManager.instance.GetQuest(npcQuest.linkQuest.Trim());
        }
    }

}
