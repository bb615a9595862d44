/*
 * Runs one treasure chest. When the player is touching it and presses Submit while it is closed,
 * it switches to the open sprite, plays a sound, gives the named item (or gold if no item by that
 * name is found) and shows a shared reward window. The opened state is stored by chest ID in a
 * dictionary owned by the current save slot, so Start loads that data before reading the chest's
 * state. While the window is showing, player control stays off until Jump closes it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChestBehaviour : MonoBehaviour
{
    #region Variables

    public ChestWindow chestDialogueBox;

    [Header("Chest Settings")]
    public string itemName;
    public int goldGained = 30;
    public Sprite openChest;
    /// <summary>
    /// GetChestData replaces this with the save slot's own object, so writes through this field
    /// land in the save data.
    /// </summary>
    public static ChestManagerData chestData = new ChestManagerData();

    SpriteRenderer sprRender;
    /// <summary>
    /// Static, so all chests share one window, built under the UI canvas by whichever chest starts
    /// first.
    /// </summary>
    static ChestWindow chestDialogueObj;
    string chestID;
    #region ITEM / GOLD
    Item item;
    #endregion ITEM / GOLD
    bool playerInRange;
    ChestState currentState;

    #endregion

    #region Unity Functions

    void Start()
    {
        sprRender = GetComponent<SpriteRenderer>();

        if (chestDialogueObj == null)
        {
            chestDialogueObj = Instantiate(chestDialogueBox, UIManager.instance.uiCanvas.transform);
            chestDialogueObj.gameObject.SetActive(false);
        }

        // Scene name plus object name, so "Cave" and "Chest" give "CaveChest". Two chests with the
        // same object name in one scene share one entry.
        chestID = SceneManager.GetActiveScene().name + gameObject.name;
        item = ItemManager.instance.GetItem(itemName);

        GetChestData();
        SetChestState();
    }

    void Update()
    {
        if(playerInRange)
        {
            //CHECK IF CHEST IS CLOSED AND PLAYER SUBMITS
            if (currentState == ChestState.Closed && Input.GetButtonDown("Submit"))
            {
                sprRender.sprite = openChest;

                AudioManager.instance.PlaySFX(AudioManager.SFXType.OpenChest);

                // If ItemManager cannot resolve itemName, item is null and the chest pays
                // goldGained instead.
                if (item != null)
                {
                    RewardItem();
                }
                else
                {
                    RewardGold();
                }

                chestDialogueObj.gameObject.SetActive(true);

                currentState = ChestState.Opened;

                // Writing the state into the save slot's dictionary makes the chest load already
                // open next time.
                chestData.chests[chestID] = currentState;
            }
        }

        // close the dialogue and chest interaction when obj is active
        if(chestDialogueObj.gameObject.activeSelf)
        {
            // Every chest checks the shared window, so whichever chest opened it, player control
            // is switched off each frame until Jump hides it.
            PlayerBehaviour.instance.enabled = false;
            if (Input.GetButtonDown("Jump"))
            {
                chestDialogueObj.gameObject.SetActive(false);
                PlayerBehaviour.instance.enabled = true;
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            playerInRange = true;
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            playerInRange = false;
        }
    }

    #endregion

    #region Fuctions

    void GetChestData()
    {
        if(SaveLoadManager.saveSlot.chestData != null)
        {
            chestData = SaveLoadManager.saveSlot.chestData;
        }
        else
        {
            chestData = new ChestManagerData();
            // Attaching the new object to the save slot keeps the static field and the save data
            // on one dictionary.
            SaveLoadManager.saveSlot.chestData = chestData;
        }
    }

    void SetChestState()
    {
        if (chestData.chests.ContainsKey(chestID))
        {
            currentState = chestData.chests[chestID];
        }
        else
        {
            // A chest seen for the first time is stored with the enum's default value, since
            // currentState has not been set yet.
            chestData.chests.Add(chestID, currentState);
        }

        if (currentState == ChestState.Opened)
        {
            sprRender.sprite = openChest;
        }
    }

    void RewardGold()
    {
        PlayerBehaviour.instance.playerData.currentGold += goldGained;
        PlayerUIManager.instance.UpdateCoin();
        chestDialogueObj.UpdateWindow(goldGained);
    }

    void RewardItem()
    {
        ItemManager.instance.AddItem(itemName);
        chestDialogueObj.UpdateWindow(item);
    }
    #endregion
}
