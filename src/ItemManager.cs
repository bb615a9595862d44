using System.Collections.Generic;
using UnityEngine;
using System.Xml;

[System.Serializable]
public class ItemManager : MonoBehaviour
{
    TextAsset itemXML;
    XmlDocument itemXMLDoc = new XmlDocument();

    public ItemManagerData imData;

    public List<Item> masterItemList = new List<Item>(); //All the items in the game
    public int maxItems;
    public static ItemManager instance;

    //for easy reference in loading xml item file
    const string potionTag = "Potion";
    const string itemTag = "Item";

    private void Awake()
    {
        instance = this;

        // A save slot that already carries item data wins; otherwise this component's own data
        // becomes the slot's, so both refer to the same object from here on.
        if (SaveLoadManager.saveSlot.itemMngrData != null)
        {
            imData = SaveLoadManager.saveSlot.itemMngrData;
        }
        else
        {
            SaveLoadManager.saveSlot.itemMngrData = imData;
        }

        //loading xml
        itemXML = Resources.Load("TextAssets/Item") as TextAsset;
        // Order matters: CreateAllItems loads the XML text into itemXMLDoc, and CreateAllPotions
        // only reads that already loaded document.
        CreateAllItems();
        CreateAllPotions();
    }

    [ContextMenu ("Show Current Items")]
    public void ShowItems()
    {
        //show all player's current items
        foreach (KeyValuePair<string, int> item in imData.currentItems)
        {
            Debug.Log("Item: " + item.Key + " Quantity: " + item.Value);
        }
    }

    /// <summary>
    /// A new name starts at quantity 1 and each repeat adds one; every add then rechecks quests
    /// against the whole stock.
    /// </summary>
    public void AddItem(string item)
    {
        //if player doesn't have item, add item
        if (!imData.currentItems.ContainsKey(item))
        {
            imData.currentItems.Add(item, 1);
        }
        else
        {
            //increase quantity
            imData.currentItems[item]++;
        }

        //update Quests
        CheckQuestItems();
    }

    /// <summary>
    /// Unknown names and entries already at 0 are ignored, so a quantity never goes below 0 and the
    /// key stays in the dictionary at 0.
    /// </summary>
    public void RemoveItem(string item) //remove item
    {
        if (imData.currentItems.ContainsKey(item))
        {
            if (imData.currentItems[item] > 0)
            {
                imData.currentItems[item]--; //decrease the amount of quantity OR keep it in inventory and have quantity 0
            }
        }
    }

    /// <summary>
    /// Matches ignore leading and trailing spaces on both sides; the first match in masterItemList
    /// wins, and null comes back when none matches.
    /// </summary>
    public Item GetItem(string name)
    {
        //get name of key in the current item dictionary and find it in the master list
        foreach (Item i in masterItemList)
        {
            if (i.itemName.Trim() == name.Trim())
            {
                return i;
            }
        }
        return null;
    }

    //loads all the items in the xml file and creates them
    void CreateAllItems()
    {
        itemXMLDoc.LoadXml(itemXML.text);

        XmlNodeList itemList = itemXMLDoc.GetElementsByTagName(itemTag); //getting item tags

        //loop through each line
        foreach (XmlNode node in itemList)
        {
            //lookup attributes and retrieve value
            string _name = RetrieveValue(node, "name");
            // int.Parse throws on a missing or non-numeric price, which stops loading of every
            // later item.
            int _price = int.Parse(RetrieveValue(node, "price"));
            // The element's inner text serves as the item's message.
            string _dialogue = node.InnerText;

            //create item
            CreateItem(_name, _price, _dialogue);
        }
    } 

    void CreateAllPotions()
    {
        // Reads the document loaded by CreateAllItems, so it must run after it.
        XmlNodeList potionList = itemXMLDoc.GetElementsByTagName(potionTag); //getting item tags

        //loop through each line
        foreach (XmlNode node in potionList)
        {
            string _name = RetrieveValue(node, "name");
            int _price = int.Parse(RetrieveValue(node, "price"));
            string _dialogue = node.InnerText;
            string _type = RetrieveValue(node, "type");
            // A missing modifier attribute throws here rather than falling back to the parameter
            // default of 0.
            int _modifier = int.Parse(RetrieveValue(node, "modifier"));

            //create potion
            CreatePotion(_name, _price, _dialogue, _type, _modifier);

        }
    }

    void CreateItem(string _name, int _price, string _msg) //method for easier item creation
    {
        Item _item = new Item(_name, _price, _msg);
        //set the item's sprite
        _item.itemSprite = Resources.Load<Sprite>("Sprites/" + _item.itemName);

        masterItemList.Add(_item);
    }

    void CreatePotion(string _name, int _price, string _msg, string _modifierName, int _modifier = 0) //method for easier potion creation
    {
        Potion _potion = new Potion(_name, _price, _msg, _modifierName, _modifier); //type can be passed on in the constructor
        //set the potion's sprite
        _potion.itemSprite = Resources.Load<Sprite>("Sprites/" + _potion.itemName);

        masterItemList.Add(_potion);
    }

    //retrieve a node value
    string RetrieveValue(XmlNode node, string tag)
    {
        // A missing attribute gives null here, so the next line throws on any element lacking the
        // tag.
        XmlAttribute attribute = node.Attributes[tag];
        return attribute.Value.Trim();
    }

    /// <summary>
    /// Reports every item held with a quantity above 0, not only the one just added, so quests see
    /// the full stock each time.
    /// </summary>
    public void CheckQuestItems()
    {
        foreach (KeyValuePair<string, int> item in imData.currentItems)
        {
            if (item.Value > 0)
            {
                QuestManager.instance.UpdateQuest(item.Key, true);
            }
        }
    }
}
