/*
 * A quest NPC that adds ghost behaviour to talking. While its quest is in progress, the first talk
 * puts particles beside the player and enables the ghost, and playerData.hasGhost blocks a repeat.
 * Once "The Mayor's Gratitude" is complete, talking dismisses the ghost with particles and starts
 * the ending. The ending waits for the text box to close, fades out, then loads the EndingText
 * scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GhostSpawnScript : QuestNPCBehaviour
{
    #region Variables

    [Tooltip("Ghost particles to be spawned")]
    public GameObject ghostParticle;
    [Tooltip("Offset from the ghost to the player")]
    public float ghostOffset = 1f;

    Vector3 ghostPos;
    private const float delayLoad = 1f;

    #endregion

    #region Functions

    #region NPC

    protected override void Talk()
    {
        if (npcQuest.GetQuestState() == Quest.State.Progress && !PlayerBehaviour.instance.playerData.hasGhost)
        {
            SpawnGhost();
            PlayerBehaviour.instance.playerData.hasGhost = true;
        }

        if(npcQuest.name == "The Mayor's Gratitude" && npcQuest.GetQuestState() == Quest.State.Complete)
        {
            GameObject ghost = PlayerBehaviour.instance.GetGhostObj();

            SpawnGhostParticles(ghost.transform.position);

            PlayerBehaviour.instance.SetGhost(false);

            // Started by name, so the string must match the coroutine's method name.
            StartCoroutine("StartEndingScene");
        }

        // The base Talk runs after the ghost handling on every call.
        base.Talk();
    }

    #endregion

    #region Ghost

    public void SpawnGhost()
    {
        ghostPos = PlayerBehaviour.instance.gameObject.transform.position;
        // Particles appear ghostOffset units left of the player, so player x 4 and offset 1 gives
        // x 3.
        ghostPos.x -= ghostOffset;

        SpawnGhostParticles(ghostPos);
        PlayerBehaviour.instance.SetGhost(true);
    }

    #endregion

    #region Scene

    IEnumerator StartEndingScene()
    {
        // Skipping a frame lets this frame's Talk finish before the text box is polled.
        yield return null;

        while (PlayerUIManager.instance.GetTextBoxActive())
        {
            yield return null;
        }

        FadeScreenBehaviour.instance.CallFadeOut();

        // Polls each frame until the fade screen is fully opaque, so the scene switch is hidden.
        while (FadeScreenBehaviour.instance.GetAlphaValue() < 1)
        {
            yield return null;
        }

        SceneManager.LoadScene("EndingText");
    }

    #endregion

    #region Particle System
    void SpawnGhostParticles(Vector3 position)
    {
        Instantiate(ghostParticle, position, Quaternion.identity);
    }
    #endregion

    #endregion
}
