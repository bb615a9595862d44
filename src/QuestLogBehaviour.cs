/*
 * Fills one quest log entry with the quest's name and progress text, and for timed quests counts
 * the timer down and refreshes the text every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class QuestLogBehaviour : MonoBehaviour
{

    [HideInInspector] public Quest quest;
    public Text questName;
    public Text progressLog;

    void Start()
    {
        questName.text = quest.name;
        progressLog.text = quest.LogMessage();

        if (quest is TimerQuest timerQuest)
        {
            StartCoroutine(UpdateTimerLog(timerQuest));
        }
    }

    IEnumerator UpdateTimerLog(TimerQuest _quest)
    {
        while (_quest.timer > 0)
        {
            // The countdown pauses while dialogue text is showing.
            if (!PlayerUIManager.instance.dialogueText.IsActive())
            {
                _quest.timer -= Time.deltaTime;

                progressLog.text = _quest.LogMessage();
            }
            yield return null;
        }

        // At zero a restartable quest resets its timer and state; otherwise it is marked failed.
        if (_quest.restart)
            _quest.RestartQuest();
        else
            _quest.SetFail();
    }
}
