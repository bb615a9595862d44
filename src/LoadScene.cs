using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    [Tooltip("Check this if player needs to be warned before going to the next level")]
    public bool warnPlayer;
    [Tooltip("Input scene name to load when triggered")]
    public string sceneName;
    [Tooltip("Pair the triggers with waypoint numbers")]
    public int wayPointNumber;
    [Tooltip("Where the player will spawn")]
    public GameObject spawnPoint;

    [Header("Lock Settings")]
    [Tooltip("Check this if the entrance is only accessible after completing quests")]
    public bool questLocked;
    [Tooltip("The name of the quest to check")]
    public string questName;
    [Tooltip("The state of the quest that it is in. Either TurnedIn or InProgress")]
    public Quest.State questState;

    GameObject[] sceneTriggers;
    GameObject[] healthBars;

    static PlayerBehaviour currentPlayer; //if there is already a player spawned in the scene
    GameObject[] players; //test to see if there are more than one players in the scene

    GameObject warnDialogue; //for the warnings before transitioning to the next scene

    Collider2D entranceCollider; //for locking and unlocking the entrance to the scene without deactivating it

    private void Awake()
    {
        //loading the warn message prefab.
        warnDialogue = Resources.Load("Prefabs/UI Windows/WarnMessage") as GameObject;
    }

    private void Start()
    {
        //get collider component
        entranceCollider = GetComponent<Collider2D>();

        // Static, so every doorway in the scene shares the same player reference.
        currentPlayer = PlayerBehaviour.instance;

        //get all players
        players = GameObject.FindGameObjectsWithTag("Player");
        //Destroy player objects if there are more than one
        foreach (GameObject p in players)
        {
            // Every tagged player except PlayerBehaviour.instance is destroyed, leaving one player
            // when a scene brings its own.
            if (PlayerBehaviour.instance != p.GetComponent<PlayerBehaviour>())
            {
                Destroy(p); //destroy it
            }
        }

        //locate player in the scene when transitioning to another one
        sceneTriggers = GameObject.FindGameObjectsWithTag("WayPoint");
        // Each doorway in the scene runs this, so the player is placed once per doorway, always at
        // the spawn point whose number matches the waypoint last used.
        foreach (GameObject t in sceneTriggers)
        {
            // Every object tagged WayPoint must carry a LoadScene, or GetComponent gives null and
            // this throws.
            if (t.GetComponent<LoadScene>().wayPointNumber == PlayerBehaviour.previousWaypoint)
            {
                Vector3 nextSpawnPoint = t.GetComponent<LoadScene>().spawnPoint.transform.position;
                // z is zeroed so the 2D player stays on the camera plane whatever depth the spawn
                // marker has.
                nextSpawnPoint.z = 0;
                currentPlayer.transform.position = nextSpawnPoint; //spawn player according to spawnpoint in the scene
            }
        }

        CheckLocked(); //check if entrance is locked
    }

    void CheckLocked()
    {
        if (questLocked) //if this entrance is locked
        {
            // A locked doorway starts disabled and opens only when the quest exists and is in
            // exactly the chosen state; the check runs only at Start.
            entranceCollider.enabled = false;
            Quest lockQuest = QuestManager.instance.GetQuest(questName);

            if (lockQuest != null)
            {
                if (lockQuest.GetQuestState() == questState) //if the conditions are met, open the entrance
                {
                    entranceCollider.enabled = true;
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) //trigger scene loading
    {
        if (collision.gameObject.tag == "Player") //only the player can enter this trigger
        {
            if (!warnPlayer)
            {
                SceneLoad(); //load the scene
            }
            else
            {
                // With a warning, loading waits for the WarnMessage, which gets this doorway so it
                // can call SceneLoad later.
                GameObject warn = Instantiate(warnDialogue, UIManager.instance.uiCanvas.transform);
                WarnMessage warnScript = warn.GetComponent<WarnMessage>();
                warnScript.loadSceneTrigger = this;
            }
        }
    }

    //the method that transitions the scene
    public void SceneLoad()
    {
        //delete all slider objects in the scene in order to prevent bug where slider stays on screen forever
        healthBars = GameObject.FindGameObjectsWithTag("EnemySliders");
        foreach (GameObject slider in healthBars)
        {
            if (slider != null)
            {
                Destroy(slider); //destroy the slider object
            }

        }

        // Stored in a static so the next scene's doorways can find the matching spawn point.
        PlayerBehaviour.previousWaypoint = wayPointNumber; //save current waypoint 
        FadingScript.startFade = false;

        PlayerUIManager.instance.DisableInventory(); //disable the player inventory canvas regardless of enabled or disabled
        // LoadScene finishes on the next frame, so the calls after it still run in the current
        // scene.
        SceneManager.LoadScene(sceneName);
        PlayerUIManager.instance.ghostBubble.SetActive(false); //disable ghost bubble when transitioning scenes

        AudioManager.instance.PlaySFX(AudioManager.SFXType.DoorOpen, string.Empty); //play door opening sound
    }
}
