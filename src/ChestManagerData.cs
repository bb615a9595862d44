/*
 * Holds each chest's state, keyed by chest ID, for the save slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class ChestManagerData
{
    public Dictionary<string, ChestState> chests = new Dictionary<string, ChestState>();
}
