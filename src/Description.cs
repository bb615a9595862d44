using UnityEngine;

/// <summary>
/// Holds one message per event stage, editable in the inspector.
/// </summary>
[System.Serializable]
public struct Description 
{
    public string start;        // when event is activated
    public string progress;     // in event's progress
    public string complete;     // event is successfully completed
    public string failed;       // event got failed
    public string defaultMsg;
}
