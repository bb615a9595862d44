/*
 * A UI inventory slot that shows an item's sprite and quantity. OnEnable caches its Image and
 * child Text and then redraws. OnUse calls the item's own OnUse, rereads the count from
 * ItemManager's currentItems, and empties the slot and removes the entry once the count drops
 * below 1. Hover and select show the shared tooltip for a filled slot and hide it for an empty
 * one.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventorySlot : MonoBehaviour
{
    #region Variables

    #region ITEMS 
    Sprite defaultSlotSprite;
    [Tooltip("Number of items")]
    public int quantity;

    [System.NonSerialized]
    public Item item;
    #endregion ITEMS
    int hierachyIndex;
    Image imageRndr;
    Text quantityText;

    #endregion

    #region Unity Function

    private void Awake()
    {
        // The empty-slot sprite is loaded from Resources once, before OnEnable can call ClearSlot
        // paths.
        defaultSlotSprite = Resources.Load<Sprite>("Sprites/InventorySlot");
    }

    private void OnEnable()
    {
        if (imageRndr == null)
            imageRndr = GetComponent<Image>();
        
        if (quantityText == null)
            quantityText = GetComponentInChildren<Text>();
        UpdateSlot();
    }

    #endregion

    #region Functions

    #region ITEMS
    #region ITEM FUNCTIONS HERE
    // Use the selcted items only, or just below use it
    public void OnUse()
    {
        if (item != null)
        {
            item.OnUse();

            // The count is read back from the manager after item.OnUse, not decremented here; a
            // name missing from the dictionary throws.
            quantity = ItemManager.instance.imData.currentItems[item.itemName];
            quantityText.text = quantity.ToString();

            // A count of 1 that becomes 0 after use removes the entry and resets the slot.
            if(quantity < 1)
            {
                ItemManager.instance.imData.currentItems.Remove(item.itemName);
                ClearSlot();
            }

            ItemUIManager.instance.RefreshInventory();
        }
    }

    #endregion ITEM FUNCTIONS HERE

    public void ClearSlot()
    {
        if (item != null)
        {
            item = null;
        }

        if (imageRndr != null)
        {
            imageRndr.sprite = defaultSlotSprite;
        }

        // ClearSlot does not change quantityText; UpdateSlot or the inventory refresh redraws it.
        quantity = 0;
    }
    public void UpdateSlot()
    {
        if (item != null)
        {
            imageRndr.sprite = item.itemSprite;
        }

        quantityText.text = quantity.ToString();
    }
    #endregion ITEMS

    public void OnHover()
    {
        if (item != null)
        {
            SetToolTipPosition(Input.mousePosition);
        }
        else
        {
            OnExit();
        }
    }

    public void OnExit()
    {
        PlayerUIManager.instance.toolTip.SetActive(false);
    }

    public void OnSelect()
    {
        if (item != null)
        {
            // Keyboard or controller selection puts the tooltip at the slot itself, while hover
            // uses the mouse position.
            SetToolTipPosition(transform.position);
        }
        else
        {
            OnExit();
        }
    }

    void SetToolTipPosition(Vector3 position)
    {
        // Position and content are set before the tooltip is activated, so it appears already
        // filled in.
        PlayerUIManager.instance.toolTip.transform.position = position;
        PlayerUIManager.instance.SetItemToolTip(item);
        PlayerUIManager.instance.toolTip.SetActive(true);
    }

    #endregion
}
