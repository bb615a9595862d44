using UnityEngine;

/// <summary>
/// A shop item is never collected on touch. Pressing Submit in range hands it to ShopScript to be
/// bought.
/// </summary>
public class ShopItems : LootBehaviour
{
	CircleCollider2D rangeCheck;
	ShopScript shopManager;
	bool playerInRange;

	protected override void Start ()
	{
        // pull the requried itemsm shop manager and range checking collider
		item = ItemManager.instance.GetItem (itemName);
		// The scene must contain an object tagged ShopManager with a ShopScript, or this line
		// fails.
		shopManager = GameObject.FindGameObjectWithTag ("ShopManager").GetComponent<ShopScript> ();
		rangeCheck = GetComponent<CircleCollider2D> ();

		// base.Start looks the item up again and sets the sprite and object name from it.
		base.Start ();
	}

    // called when the player is in range of the item
    void Update ()
	{
        // show the ui when the player interacts with the item by hitting enter
		if (playerInRange && Input.GetButtonDown ("Submit")) {
            // play interation sound when player interacrs with object
			AudioManager.instance.PlaySFX (AudioManager.SFXType.Interact, string.Empty);

            // sets the item to be bought
			shopManager.itemSelected = this;
            // ensures that the shopmanager ui will be reset when the player shops again
			shopManager.ResetWindow ();
			
            // close off inventory when the player is viewing the shop
			shopManager.shopDialogueBox.SetActive (true);
			if (PlayerUIManager.instance.inventory.activeInHierarchy) {
				PlayerUIManager.instance.DisableInventory ();
			}

            // Displays the text of the item to be bought
			shopManager.dialogueText.text = string.Format ("Purchase {0} for {1}G? It {2}", item.itemName, item.price, item.itemMessage.Trim ());

			// playerInRange stays true here. Only OnTriggerExit2D clears it and re-enables
			// rangeCheck.
			rangeCheck.enabled = false;
		}
	}
	
    // empty functions to override the one in loot behaviour
    // loot behaviour will disable the loot asfter the player
    // looks near it
	protected override void OnTriggerEnter2D (Collider2D other)
    {
		// left blank on purpose, override for base
    }

    // make the player in range true to allow for
    // detection of any key presses by the player
    void OnTriggerStay2D(Collider2D other)
    {
        // The flag is only set while the shop box is closed.
        if (other.tag == "Player" && !shopManager.shopDialogueBox.activeSelf) {
            playerInRange = true;
		}
	}
	
    // if the player leaves the range of the item ensure that
    // the player is uanble to interact with the item
    // as the player is going to leave the count and the range checking
    // is re-enabled
    void OnTriggerExit2D (Collider2D other)
	{
		if (other.tag == "Player") {
			playerInRange = false;
			// Re-enabling here lets the item be offered again on the next visit.
			rangeCheck.enabled = true;
		}
	}
}
