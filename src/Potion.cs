/*
 * An item whose OnUse applies its modifier to the player's health or max health, chosen by
 * modifierName, and then spends one from the inventory.
 */
using UnityEngine;

[System.Serializable]
public class Potion : Item
{
    public string modifierName;
    public int modifier;

    public Potion (string _name, int _price, string _msg, string _modifierType, int _modifier) : base(_name, _price, _msg)
    {
        modifierName = _modifierType;
        modifier = _modifier;
    }

    public override void OnUse()
    {
        // Any other modifierName changes nothing, yet one potion is still removed.
        switch (modifierName)
        {
            case "health":
                PlayerBehaviour.instance.AdjustHealth(modifier);
                break;

            case "maxHealth":
                PlayerBehaviour.instance.AdjustMaxHealth(modifier);
                break;
        }

        ItemManager.instance.RemoveItem(itemName);
    }
}
