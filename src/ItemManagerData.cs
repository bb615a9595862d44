/*
 * Maps each held item's name to its count in the inventory.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class ItemManagerData
{
    public Dictionary<string, int> currentItems = new Dictionary<string, int>();
}
