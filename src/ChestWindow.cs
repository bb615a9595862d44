/*
 * Fills the chest result popup with an icon and a message, either for an amount of gold or for an
 * obtained item.
 */
using UnityEngine;

using UnityEngine.UI;
public class ChestWindow : MonoBehaviour
{
    [Tooltip("Icon reference")] public Image icon;
    [Tooltip("Description reference")]public Text description;
    [Tooltip("Gold Icon")] public Sprite goldSprite;
    [Tooltip("If Chest don't contain anything")]public Sprite nothingSprite;



    public void UpdateWindow(int gold)
    {
        // Zero or negative gold shows the empty-chest sprite and message.
        if (gold > 0)
        {
            description.text = "You have obtained: " + gold + "Gold!";
            icon.sprite = goldSprite;
        }
        else
        {
            description.text = "There's nothing inside...";
            icon.sprite = nothingSprite;
        }
        
    }
    
    public void UpdateWindow(Item item)
    {
        // A null item leaves the window's previous text and icon unchanged.
        if (item != null)
        {
            description.text = "You have obtained: " + item.itemName;
            icon.sprite = item.itemSprite;
        }
    }

}
