/*
 * A quest with a countdown: its log text shows the time left, and the quest can be failed or
 * restarted with its starting timer.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inheritance from quest 
/// used if the description in the quest requires keepeing up with times
/// </summary>

[System.Serializable]
public class TimerQuest : Quest
{
    private float originalTimer;
    public float timer;

    public TimerQuest(string _name, List<Requirement> _requirements, Description _description, float _timer, List<Reward> _rewards, bool _restart, string _linkQuest = null, List<string> _prequests = null) : base(_name, _requirements, _description, _rewards, _restart, _linkQuest ,_prequests)
    {
        timer = _timer;
        // Kept so that RestartQuest can restore the starting duration.
        originalTimer = timer;
    }

    public override string LogMessage()
    {
        string message = base.LogMessage();

        //timer quest only
        if (timer > 0)
        {
            // F2 gives two decimals, so 12.3456 shows as 12.35.
            message += "\nTime left: " + timer.ToString("F2");
        }
        else
        {
            // This failure text depends only on the timer and not on currentState.
            message += "\n<color=red>Quest failed!</color>";
        }

        return message;
    }

    public void SetFail()
    {
        currentState = State.Failed;

    }

    public void RestartQuest()
    {
        currentState = State.Start;
        timer = originalTimer;
    }
}
