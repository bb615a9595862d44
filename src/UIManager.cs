/*
 * Keeps one player UI canvas. On Awake it destroys every PlayerUI-tagged object except the current
 * PlayerUIManager's, then either adopts that manager's Canvas or spawns the PlayerUI prefab from
 * Resources, and passes the manager to the player. Start repeats that hand-off if it is still
 * unset, and spawns the inventory under the canvas when the manager has none.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    [Space(10.0f)]
    [Header("Main UI Canvas Reference")]
    [Tooltip("The player UI Canvas reference")]
    public Canvas uiCanvas;
    
    public static UIManager instance;
    
    private PlayerUIManager playerUIMngr;
    
    private void Awake()
    {
        instance = this;
        
        playerUIMngr = PlayerUIManager.instance;
        
        // This runs before SpawnPlayerUI, so a freshly spawned canvas is never caught by the
        // cleanup.
        DestroyOtherPlayerUI();

        if (playerUIMngr == null)
        {
            SpawnPlayerUI();
        }
        else
        {
            uiCanvas = playerUIMngr.GetComponent<Canvas>();
        }
        
        if (PlayerBehaviour.instance != null)
        {
            PlayerBehaviour.instance.playerUI = PlayerUIManager.instance;
        }
    }

    private void Start()
    {
        if (PlayerBehaviour.instance.playerUI == null)
        {
            PlayerBehaviour.instance.playerUI = PlayerUIManager.instance;
        }
        
        if (playerUIMngr.inventory == null)
        {
            SpawnInventory();
        }
    }
    
    private void DestroyOtherPlayerUI()
    {
        GameObject[] uiObjects = GameObject.FindGameObjectsWithTag ("PlayerUI");

        foreach (GameObject uiObject in uiObjects)
        {
            // When no manager exists yet, every tagged object is destroyed.
            if (PlayerUIManager.instance == null || uiObject != PlayerUIManager.instance.gameObject)
            {
                Destroy (uiObject);
            }
        }
    }

    private void SpawnPlayerUI()
    {
        GameObject prefab = Resources.Load ("Prefabs/UI Windows/PlayerUI") as GameObject;
        uiCanvas = Instantiate (prefab).GetComponent<Canvas> ();
        // Start reads and sets the inventory through this reference.
        playerUIMngr = uiCanvas.GetComponent<PlayerUIManager> ();
    }
    
    private void SpawnInventory()
    {
        GameObject prefab = Resources.Load ("Prefabs/UI Windows/Inventory") as GameObject;
        playerUIMngr.inventory = Instantiate (prefab, uiCanvas.transform);
        // A newly spawned inventory starts hidden.
        playerUIMngr.DisableInventory ();
    }
}
