using UnityEngine;

/// <summary>
/// Names an inventory item and how many of it are granted.
/// </summary>
[System.Serializable]
public struct Reward
{
    public string rewardName;   // inventory item's name
    public int quantity;        // how many items you gain
}
