using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One attack of the ComboManager: the button that fires it, the animator state it plays, its cost
/// on the charge bar, its damage range and the attacks it links to.
/// </summary>
[System.Serializable]
public class CombatAttack
{
    public string attackName;
    public string stateName;
    [Tooltip("Input button name")]
    public string input;
    public float staminaCost;
    public int minDamage;
    public int maxDamage;
    public AudioClip sfxSound;
    public List<string> links;
}
