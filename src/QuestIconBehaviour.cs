/*
 * Swaps the sprite on an NPC's quest marker to match the quest's current state.
 */
using UnityEngine;


public class QuestIconBehaviour : MonoBehaviour
{
    [Tooltip ("Quest has yet to start")]
    public Sprite startIcon;
    [Tooltip("Quest in progress")]
    public Sprite progressIcon;
    [Tooltip("Quest being completed")]
    public Sprite completeIcon;

    SpriteRenderer sprRender;

    void Start()
    {
        // Cached here, so a call to UpdateSprite before Start has run would find no renderer.
        sprRender = GetComponent<SpriteRenderer>();
    }

    public void UpdateSprite(Quest npcQuest)
    {

        switch (npcQuest.GetQuestState())
        {
            case Quest.State.Start:
                sprRender.sprite = startIcon;
                break;
            case Quest.State.Progress:
                sprRender.sprite = progressIcon;
                break;
            case Quest.State.Complete:
                sprRender.sprite = completeIcon;
                break;
            // Failed, Locked and TurnedIn all hide the marker by clearing its sprite.
            case Quest.State.Failed:
                sprRender.sprite = null;
                break;
            case Quest.State.Locked:
                sprRender.sprite = null;
                break;
            case Quest.State.TurnedIn:
                sprRender.sprite = null;
                break;
            // Any other state leaves the current sprite as it is.
            default:
                break;
        }

    }


}
