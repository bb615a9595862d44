/*
 * Keeps the game's quest lists and turns a quest XML text asset into Quest and TimerQuest objects.
 * Awake reuses the quest data in SaveLoadManager.saveSlot when present. Otherwise it loads the
 * asset and parses every Quest element into availableQuestList through the XML reader methods. It
 * then copies that list as originalQuestList and stores the data in the save slot. Afterwards
 * GetQuest finds quests by name, UnlockQuest counts finished prerequisites, and UpdateQuest
 * advances the requirement counters of taken quests as tags come in. The static instance refers to
 * the last manager that ran Awake.
 */
using System.Collections.Generic;
using UnityEngine;

using System.Xml;
using UnityEngine.SceneManagement;

[System.Serializable]
public class QuestManagerData
{
    /// <summary>
    /// Filled once in Awake with every quest parsed at a fresh start; GetQuest searches this list.
    /// </summary>
    public List<Quest> originalQuestList;
    [Tooltip("List of quests that are currently available")]
    public List<Quest> availableQuestList = new List<Quest>();
    [Tooltip("List of quests that is taken")]
    public List<Quest> takenQuestList = new List<Quest>();
}

[System.Serializable]
public class QuestManager : MonoBehaviour
{
    /// <summary>
    /// Loaded only on a fresh start, just before CreateAllQuests reads it.
    /// </summary>
    TextAsset questXmlFile;

    public QuestManagerData qmData;

    public static QuestManager instance;


    void Awake()
    {
        instance = this;
        if (SaveLoadManager.saveSlot.questManagerData != null)
        {
                // The saved object itself is used, so later changes to qmData also change the save
                // slot's data.
                qmData = SaveLoadManager.saveSlot.questManagerData;
        }
        else
        {
            questXmlFile = Resources.Load("TextAssets/Quest") as TextAsset;
            // CreateAllQuests needs questXmlFile loaded first and appends to whatever
            // availableQuestList already holds.
            CreateAllQuests();

            // The new list holds the same Quest objects, so GetQuest returns objects shared with
            // availableQuestList. Removing a quest from that list leaves this one unchanged.
            qmData.originalQuestList = new List<Quest>(qmData.availableQuestList);
            // Storing the data here makes the next Awake take the saved branch.
            SaveLoadManager.saveSlot.questManagerData = qmData;
        }


    }

    public void CreateAllQuests()
    {
        //Reader to read XML
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(questXmlFile.text);

        //XML tag to check
        XmlNodeList docNodes = xmlDoc.GetElementsByTagName("Quest");

        //XML Contents
        foreach (XmlNode node in docNodes)
        {
            Description tempDescription = new Description();
            List<Requirement> tempReqs = new List<Requirement>();
            List<Reward> tempRewards = new List<Reward>();
            List<string> tempPrequests = new List<string>();
            string tempLink = string.Empty;

            //Grab variables
            string tempName = RetrieveValue(node, "name");
            // A missing restart attribute gives null here, which GetBool turns into false.
            bool tempRestart = GetBool(RetrieveValue(node, "restart"));



            //Looking into XML child nodes
            SetChildNodeValues(node, ref tempDescription, ref tempReqs, ref tempRewards, ref tempLink, ref tempPrequests);

            //create a timer quest
            if (node.Attributes["timer"] != null)
            {
                // The timer attribute alone makes this a TimerQuest. Its value is read with the
                // invariant culture, so timer="1.5" is 1.5 on any locale.
                float tempTimer = float.Parse(RetrieveValue(node, "timer"), System.Globalization.CultureInfo.InvariantCulture);
                CreateTimer(tempName, tempReqs, tempDescription, tempTimer, tempRewards, tempRestart, tempLink, tempPrequests);
            }
            //create quest
            else
            {
                CreateQuest(tempName, tempReqs, tempDescription, tempRewards, tempRestart, tempLink, tempPrequests);
            }


        }
    }

    bool GetBool(string phrase)
    {
        // Only the exact string "true" counts: "True", "yes" and a missing attribute (null) all
        // give false.
        if (phrase == "true")
            return true;
        else
            return false;

    }


    void CreateTimer(string _name, List<Requirement> _requirements, Description _description, float _timer, List<Reward> _rewards, bool _restart, string _linkQuest = null, List<string> _prequests = null)
    {
        qmData.availableQuestList.Add(new TimerQuest(_name, _requirements, _description, _timer, _rewards, _restart, _linkQuest, _prequests));
    }

    void CreateQuest(string _name, List<Requirement> _requirements, Description _description, List<Reward> _rewards, bool _restart, string _linkQuest = null, List<string> _prequests = null)
    {
        qmData.availableQuestList.Add(new Quest(_name, _requirements, _description, _rewards, _restart, _linkQuest, _prequests));
    }



    public Quest GetQuest(string searchName)
    {
        // Searches originalQuestList, so a quest is still found after it leaves
        // availableQuestList. The first quest with that name wins, and null means no match.
        foreach (Quest quest in qmData.originalQuestList)
        {
            if (quest.name == searchName)
            {
                return quest;
            }
         
        }

        return null;
    }

    public void UnlockQuest(Quest completePrequest)
    {
        //go through the whole available quest list
        foreach (Quest availableQuest in qmData.availableQuestList)
        {
            if (availableQuest.prequests.Count > 0)
            {
                //if there's any prequest for this quest
                foreach (string tempPrequest in availableQuest.prequests)
                {
                    //if the same, then the quest has completed
                    if (completePrequest.name == tempPrequest)
                    {
                        // Each matching name adds one and runs CheckUnlock at once, so a quest
                        // that lists the same prequest twice counts it twice.
                        availableQuest.preQuestsCounter += 1;
                        availableQuest.CheckUnlock();

                    }
                }
            }


        }


    }




    public void UpdateQuest(string collectTag, bool item = false)
    {
        //loop through all taken quest
        foreach (Quest takenQuest in qmData.takenQuestList)
        {
            //loop through quest requirement list
            foreach (Requirement tempRq in takenQuest.requirements)
            {
                //collected object match
                if (collectTag.Contains(tempRq.objectTag.Trim()))
                {
                    //update the requirement counter
                    if (item == false)
                        tempRq.counter += 1;
                    else
                    {
                        // With item set, the counter is replaced by the ItemManager count stored
                        // under collectTag, so it can also go down. Without item, it grows by one
                        // per call.
                        tempRq.counter = ItemManager.instance.imData.currentItems[collectTag];
                    }

                    // completed lets each requirement raise requirementsCounter only once. With a
                    // requirement of 3, calls one to three give counters 1, 2 and 3, and the third
                    // completes it; a fourth call only moves the counter to 4.
                    if (tempRq.counter >= tempRq.requirement && tempRq.completed == false)
                    {
                        //update quest counter
                        takenQuest.requirementsCounter += 1;
                        tempRq.completed = true;

                    }

                    //update the log accordingly
                    QuestLogManager.instance.UpdateLogUI(takenQuest);
                }

            }

            //if all the requirements have been completed, change quest state
            if (takenQuest.requirementsCounter >= takenQuest.requirements.Count)
            {
                // This check runs for every taken quest on every call, matched or not. A quest
                // with no requirements passes it at once, since 0 >= 0.
                takenQuest.QuestComplete();
            }

        }
    }

    #region Xml Reader Funcs

    void SetDescription(XmlNode childNode, ref Description _questDescription)
    {
        foreach (XmlNode grandChildNode in childNode.ChildNodes)
        {
            //check each child node
            switch (grandChildNode.Name)
            {
                case "start":
                    _questDescription.start = grandChildNode.InnerText.Trim();
                    break;
                case "progress":
                    _questDescription.progress = grandChildNode.InnerText.Trim();
                    break;
                case "complete":
                    _questDescription.complete = grandChildNode.InnerText.Trim();
                    break;
                case "default":
                    _questDescription.defaultMsg = grandChildNode.InnerText.Trim();
                    break;
                case "failed":
                    _questDescription.failed = grandChildNode.InnerText.Trim();
                    break;
                default:
                    // Other tag names are only logged. A repeated known tag overwrites the earlier
                    // value.
                    Debug.Log("Error Encountered. Check your xml tags");
                    break;
            }

        }

    }

    void SetRequirements(XmlNode childNode, ref List<Requirement> _requirements)
    {
        foreach (XmlNode grandChildNode in childNode.ChildNodes)
        {
            //a new requirement will be created
            Requirement newReq = new Requirement();

            //retrieve values 
            newReq.objectTag = RetrieveValue(grandChildNode, "obj");
            // obj and count come from attributes of each child element. A missing count makes
            // int.Parse(null) throw, while a missing obj leaves objectTag null.
            newReq.requirement = int.Parse(RetrieveValue(grandChildNode, "count"));
            // logMessage keeps the element's text untrimmed, unlike the description fields.
            newReq.logMessage = grandChildNode.InnerText;

            //add it into the list
            _requirements.Add(newReq);

        }
    }

    void SetRewards(XmlNode childNode, ref List<Reward> _rewards)
    {
        foreach (XmlNode grandChildNode in childNode.ChildNodes)
        {
            //a new reward will be created
            Reward newReward = new Reward();
            newReward.rewardName = RetrieveValue(grandChildNode, "name");
            // A missing quantity attribute makes int.Parse throw, as with a requirement's count.
            newReward.quantity = int.Parse(RetrieveValue(grandChildNode, "quantity"));

            //add it into the list
            _rewards.Add(newReward);

        }

    }
    void SetChildNodeValues(XmlNode node, ref Description _questDescription, ref List<Requirement> _requirements, ref List<Reward> _rewards, ref string _linkQuest, ref List<string> _prequests)
    {
        //nested node, loop through that child 
        if (node.HasChildNodes)
        {
            //if yes, loop through the tag name
            foreach (XmlNode childNode in node)
            {
                //look into tag node
                switch (childNode.Name)
                {
                    case "description":
                        SetDescription(childNode, ref _questDescription);
                        break;
                    case "requirements":
                        SetRequirements(childNode, ref _requirements);
                        break;
                    case "link":
                        // The link quest's name is taken untrimmed from the element's text.
                        _linkQuest = childNode.InnerText;
                        break;
                    case "rewards":
                        SetRewards(childNode, ref _rewards);
                        break;
                    case "prequests":
                        foreach (XmlNode grandChildNode in childNode.ChildNodes)
                        {
                            // Each child's name attribute becomes one prequest, and a child
                            // without one adds null.
                            string prerequest = RetrieveValue(grandChildNode, "name");
                            _prequests.Add(prerequest);
                        }
                        break;
                        
                }

            }
        }
    }

    string RetrieveValue(XmlNode node, string tag)
    {
        // Returns the attribute's trimmed value, or null when the attribute is absent.
        XmlAttribute att = node.Attributes[tag];
        if (att != null)
            return att.Value.Trim();

        //else error
        return null;

    }
    #endregion
}
