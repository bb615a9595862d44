using UnityEngine;

public class LootBehaviour : MonoBehaviour
{
	[HideInInspector]
	public Item item; 

	[Tooltip("The item that this will become")]
	public string itemName;
	protected SpriteRenderer sprRender;

	protected virtual void Start ()
	{
        // find the item that is in the itemmanager and change it to that item
		item = ItemManager.instance.GetItem (itemName);
		
		// change sprite to the item sprite
		sprRender = GetComponent<SpriteRenderer> ();
		// itemName must match an item known to ItemManager, because the returned item is used
		// directly here.
		sprRender.sprite = item.itemSprite;

        // change the game object name
		name = item.itemName;
	}

    protected virtual void OnTriggerEnter2D (Collider2D other)
	{
        // This compares the object's name, not its tag, so the player object must be named exactly
        // "Player".
        if (other.name == "Player") {
            ItemManager.instance.AddItem(itemName);
            ItemUIManager.instance.RefreshInventory();

            AudioManager.instance.PlaySFX(AudioManager.SFXType.CollectItem, string.Empty);

            Destroy(gameObject);
		}
	}
	
    // method to change the item that the sprite is holding
    public void SetItem (string newItem)
	{
		// Only itemName changes here. The item and sprite are read in Start, so call this before
		// Start runs.
		itemName = newItem;
	}
}
