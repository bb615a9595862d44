using UnityEngine;

/// <summary>
/// Keeps one log entry for each taken quest. It sits on the PlayerUI, which is always active, so a
/// timed quest's entry keeps counting while the inventory is closed.
/// </summary>
public class QuestLogManager : MonoBehaviour
{
    public static QuestLogManager instance;

    [Tooltip("Quest log entry prefab")]
    public QuestLogBehaviour logPrefab;
    [Tooltip("Where the entries are listed")]
    public Transform logList;

    void Awake()
    {
        instance = this;
    }

    public void CreateLog(Quest quest)
    {
        QuestLogBehaviour log = Instantiate(logPrefab, logList);
        log.quest = quest;
    }

    public void RemoveQuest(Quest quest)
    {
        QuestLogBehaviour log = GetLog(quest);

        if (log != null)
        {
            Destroy(log.gameObject);
        }
    }

    public void UpdateLogUI(Quest quest)
    {
        QuestLogBehaviour log = GetLog(quest);

        if (log != null)
        {
            log.progressLog.text = quest.LogMessage();
        }
    }

    QuestLogBehaviour GetLog(Quest quest)
    {
        foreach (QuestLogBehaviour log in logList.GetComponentsInChildren<QuestLogBehaviour>())
        {
            if (log.quest == quest)
            {
                return log;
            }
        }

        return null;
    }
}
