/*
 * A serializable item with a name, message and price. Its sprite is excluded from serialization,
 * and OnUse does nothing unless a subclass overrides it.
 */
using UnityEngine;

[System.Serializable]
public class Item
{
    #region Variables

    public string itemName;
    public string itemMessage;
    /// <summary>
    /// The sprite stays null after deserialization unless it is assigned again.
    /// </summary>
    [System.NonSerialized]
    public Sprite itemSprite;
    public int price;

    #endregion

    #region Constructor
    public Item(string _name, int _price, string _msg)
    {
        itemName = _name;
        price = _price;
        itemMessage = _msg;
    }

    #endregion

    #region Functions

    public virtual void OnUse()
    {
        // Nothing
    }

    #endregion
}
