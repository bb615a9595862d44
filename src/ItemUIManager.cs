using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemUIManager : MonoBehaviour
{
    public static ItemUIManager instance;

    /// <summary>
    /// Found once from children and cached; later calls reuse the same array.
    /// </summary>
    InventorySlot[] inventorySlots;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        SetInventory();
    }

    //set the inventory slots
    public void SetInventory()
    {
        int index = 0;

        if (inventorySlots == null)
        {
            //find inventory slots
            inventorySlots = GetComponentsInChildren<InventorySlot>();
        }

        // With no entries at all, nothing is cleared, so slots keep whatever they showed before.
        if (ItemManager.instance.imData.currentItems.Count > 0)
        {
            //loop through all current items in player's possession
            foreach (KeyValuePair<string, int> item in ItemManager.instance.imData.currentItems)
            {
                // Entries past the last slot are not shown.
                if (index >= inventorySlots.Length)
                    break;

                //the needed values
                inventorySlots[index].quantity = item.Value;

                if (item.Value > 0) //only instantiate if there is an item
                {
                    inventorySlots[index].item = ItemManager.instance.GetItem(item.Key); //getting the item
                    // Only held items take up a slot, so slots fill in dictionary order with no
                    // gaps.
                    index++; //move to next slot
                }
            }

            //disable rest of slots
            for (int i = index; i < inventorySlots.Length; i++)
            {
                inventorySlots[i].ClearSlot();
            }
        }
    }

    //refresh method so that game object is set active false then true again
    public void RefreshInventory()
    {
        // Toggling off and on runs OnEnable again, which rebuilds the slots.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
}
