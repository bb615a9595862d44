/*
 * Spawns one deed prefab at this object's position for each taken quest whose name contains
 * "Gratitude", unless "MayorDeed" is already a key in the player's items.
 */
using System.Collections.Generic;
using UnityEngine;

public class MayorDeedSpawner : MonoBehaviour
{
    [Tooltip("Deed Prefab")]
    public GameObject mayorDeed;

    QuestManager questManager;
    List<Quest> currentQuests = new List<Quest>();

    // Start is called before the first frame update
    void Start()
    {
        questManager = QuestManager.instance;
        currentQuests = questManager.qmData.takenQuestList;
        foreach (Quest q in currentQuests)
        {
            // A "MayorDeed" key kept at quantity zero after removal still blocks spawning.
            if (q.name.Contains("Gratitude") && !ItemManager.instance.imData.currentItems.ContainsKey("MayorDeed"))
            {
                Instantiate(mayorDeed, transform.position, Quaternion.identity);
            }
        }
    }
}
