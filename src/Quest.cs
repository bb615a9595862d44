using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Requirement {
	/// <summary>
	/// counter counts toward requirement. LogMessage never displays a value above requirement.
	/// </summary>
	public int requirement;
	public string objectTag;
	public string logMessage;
	public int counter;
	public bool completed;
}

[System.Serializable]
public class Quest {
	/// <summary>
	/// States are checked by name, not by number. A quest with no prerequisites or requirements
	/// keeps the default value, Start (0).
	/// </summary>
	public enum State {
		Failed = -2,
		Locked = -1,
		Start = 0,
		Progress = 1,
		Complete = 2,
		TurnedIn = 3
	}

	/// <summary>
	/// The constructor replaces this list with _prequests, which may be null.
	/// </summary>
	public List<string> prequests = new List<string>();

	[Tooltip("The name of the quest")]
	public string name;

	[Tooltip("Description of the quest")]
	public Description description;

	[Tooltip("Requirements needed to complete the quest")]
	public List<Requirement> requirements;

	[Tooltip("Rewards that the quest will give.")]
	public List<Reward> rewards;

	protected State currentState;

	public int requirementsCounter;
	public int preQuestsCounter;
	public string linkQuest;

	public bool restart;

	/// <summary>
	/// A reward with exactly this name gives gold. Every other reward name is treated as an item.
	/// </summary>
	const string goldTag = "Gold";

    // funciton to set the required variables
    public Quest(string _name , List<Requirement> _requirements, Description _description, List<Reward> _rewards, bool _restart = false, string _linkQuest = null, List<string> _prequests = null) {
		name = _name;
		requirements = _requirements;
		description = _description;
		rewards = _rewards;
		restart = _restart;
		linkQuest = _linkQuest;
		prequests = _prequests;

        // if a quest has pre-requisite, set the quest to be locked
        // locked qurest are hiiden from the player until pre-
        // req quests are cleared
        // Note: pre-req only function in player visaible quests and not
        // on the beginning quest
        if (_prequests != null && _prequests.Count > 0) {
			currentState = State.Locked;
		}

        // if there are no requiremsnt, auto-complete the quest
        // used for quest followups
		if(requirements.Count == 0) {
			// This runs after the Locked check, so an empty requirements list wins. A quest with
			// prerequisites but no requirements ends up TurnedIn.
			currentState = State.TurnedIn;
		}
	}

	public State GetQuestState ()
	{
		return currentState;
	}

    // Called when all the requirements are met
    public void QuestComplete ()
	{
		// A failed quest can never become Complete.
		if (currentState != State.Failed) {
			currentState = State.Complete;
		}
	}

    // get the description of the quest base on its state
    // Called whenever to npc recieves an item
    public virtual string GetDescription ()
	{
		// Reading the description also advances the state. Two calls on a Start quest return the
		// start text and then the progress text.
		switch (currentState)
		{
            // generate and assign a log to said quest
            case State.Start:
				QuestLogManager.instance.CreateLog (this);
				currentState = State.Progress;
			
                // remove the avaliable quest from the avaliable quest list 
                // and add it to teh taken quest list
				QuestManager.instance.qmData.availableQuestList.Remove (this);
				// The quest moves lists before CheckQuestItems, so items already held count toward
				// it.
				QuestManager.instance.qmData.takenQuestList.Add (this);

                // check if the player already has any of the required items
                ItemManager.instance.CheckQuestItems ();
				
				return description.start;
            
            // used to displayt hte progress quest hint
            case State.Progress:
				return description.progress;
            
            // runs when the quest is completed
            case State.Complete:
                // check if the quest is repeablable
				CheckRepeatable ();
		
                // remove the taken quest
				QuestManager.instance.qmData.takenQuestList.Remove (this);
                // remove the log
				QuestLogManager.instance.RemoveQuest (this);
                // reward the player
				RewardPlayer ();
                // unlock any linked quests
				QuestManager.instance.UnlockQuest (this);
				// The state becomes Start or TurnedIn before the rewards are given. The inventory
				// is refreshed after item rewards are added.
				ItemUIManager.instance.RefreshInventory ();

				return description.complete;
            
			case State.Failed:
				QuestManager.instance.qmData.takenQuestList.Remove (this);
				QuestLogManager.instance.RemoveQuest (this);
				return description.failed;
            
            // used to talk about the quest after its been completed
            // states the npc has no further quest
			case State.Locked:
				// Locked and TurnedIn share the default message.
				case State.TurnedIn:
				return description.defaultMsg;
			default:
				return "Error somewhere";
		}
	}

    // called when the quest is completed and checks if the quest can be repeatedly
    // done by the player
	void CheckRepeatable ()
	{
		if (restart) {
			currentState = State.Start;
		}
		else {
			currentState = State.TurnedIn;
		}
	}

    // used to check if the quest has been unlocked
    // however it is only done so if the quest has
    // pre-req quests
    public void CheckUnlock ()
	{
		// preQuestsCounter is raised elsewhere. With 2 prerequisites the quest opens when it
		// reaches 2, whatever its current state.
		if (preQuestsCounter >= prequests.Count) {
			currentState = State.Start;
		}
	}

    // gives gold or item to player
    protected virtual void RewardPlayer ()
	{
		if (rewards.Count > 0) {

            // loops though the rewards
            foreach (Reward item in rewards) {
                // checks the name of the reward
                switch (item.rewardName)
                {
                    // the reward has a name of "Gold"
                    // gives gold to the player
                    case goldTag:
                        PlayerBehaviour.instance.playerData.currentGold += item.quantity;
                        PlayerUIManager.instance.UpdateCoin();
                        break;
                    // default usedd for rewards names that arent gold
                    // this is when the names is a item
                    default:
                        // Unknown reward names give nothing. Each item reward entry adds one item,
                        // and its quantity is not used.
                        Item _item = ItemManager.instance.GetItem(item.rewardName);

                        // if the name matches to a valid item, store new item;
                        if (_item != null)
                        {
                            ItemManager.instance.AddItem(_item.itemName);
                        }

                        break;
                }
            }

		}
	}

    // the message to be shwon in the log of the inventory
    public virtual string LogMessage ()
	{
		string tempQLog = string.Empty;

        // loop though the requirement list of requirements
        // constunct and concanate the displayed message
        foreach (Requirement r in requirements) {
			int count = r.counter;

            // if the counter has reached its maximum 
            // the message can only show the max amount 
            // and not amore than that
            if (count >= r.requirement) {
				// With counter 7 and requirement 5 the line shows 5/ 5.
				count = r.requirement;
			}

            tempQLog += r.logMessage + count + "/ " + r.requirement + "\n";
		}

		return tempQLog;
	}
}
