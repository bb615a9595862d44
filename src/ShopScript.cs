/*
 * Drives the shop's purchase confirmation box. While it is open the player cannot move or use the
 * inventory. A purchase deducts gold, adds the item and removes it from the shop; too little gold
 * turns the box into a refusal message. itemSelected must be set before ItemPurchased, and
 * ResetWindow restores the buttons.
 */
using UnityEngine;

using UnityEngine.UI;


public class ShopScript : MonoBehaviour
{
    [Tooltip("Dialogue box for potions")]
    public GameObject shopDialogueBox;
    [Tooltip("The text display for the window")]
    public Text dialogueText;
    [Tooltip("The 'Yes' button for confirmation")]
    public GameObject purchaseButton;
    [Tooltip("The text of the 'No' button for confirmation")]
    public Text noPurchaseText;
    [Tooltip("Reference no button, first selectable")]
    public SetFirstSelectable noSelected;
    [Tooltip("Which item was selected to purchase")]
    public ShopItems itemSelected;

    PlayerBehaviour pBehaviour;

    void Start()
    {
        pBehaviour = PlayerBehaviour.instance;
        shopDialogueBox.SetActive(false);
    }

    void Update()
    {
        if (shopDialogueBox.activeSelf)
        {
            // A paused game, with timeScale 0, closes the box instead of locking the player.
            if (Time.timeScale == 0)
            {
                shopDialogueBox.SetActive(false);
                return;
            }
            //if window is active,can't move during this time
            pBehaviour.enabled = false;
            PlayerUIManager.instance.DisableInventory();

        }
        else
        {
            // While the box is closed, any other code that disables PlayerBehaviour is undone on
            // the next frame.
            pBehaviour.enabled = true;
        }
    }

    public void ItemPurchased()
    {
        // With 50 gold and a price of 30 the player is left with 20 gold; at a price of 60 the
        // purchase is refused.
        if (PlayerBehaviour.instance.playerData.currentGold >= itemSelected.item.price)
        {
            //then subtract the price
            PlayerBehaviour.instance.playerData.currentGold -= itemSelected.item.price;
            //update coin money here
            PlayerUIManager.instance.UpdateCoin();

            //add magic or potion taht they bought
            ItemManager.instance.AddItem(itemSelected.item.itemName);

            //remove the purchased item from the shop
            Destroy(itemSelected.gameObject);

            // itemSelected must be set again before the next purchase.
            itemSelected = null;


            AudioManager.instance.PlaySFX(AudioManager.SFXType.ItemBought, string.Empty);
        }
        else
        {
            dialogueText.text = "You don't have enough money!";
            noPurchaseText.text = "...My bad";
            noSelected.enabled = true;
            purchaseButton.SetActive(false);
            // Returns early so the box stays open to show the refusal.
            return;
        }

        //finished close the window
        shopDialogueBox.SetActive(false);
    }

    public void NotPurchased()
    {
        //else just close the window
        if (shopDialogueBox.activeSelf)
            shopDialogueBox.SetActive(false);
    }

    public void ResetWindow()
    {
        purchaseButton.SetActive(true);
        noSelected.enabled = false;
        noPurchaseText.text = "No";
    }

}
