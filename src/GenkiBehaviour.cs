using UnityEngine;

public class GenkiBehaviour : QuestNPCBehaviour {

	public ParticleSystem particleSys;

    // update the npc's animation and particles based on its quest state
	protected override void Update () {
		// Talking still works in every quest state.
		base.Update ();

		// Failed is checked first. Particles run only after TurnedIn, and only while the player is
		// near.
		if(npcQuest.GetQuestState() == Quest.State.Failed) {
			animator.SetBool ("KnockedOut", true);
		} else if(npcQuest.GetQuestState() == Quest.State.TurnedIn) {
			animator.SetBool ("Cured", true);

			if (playerInRange && particleSys.isStopped) {
				particleSys.Play();
			} else if (!playerInRange && particleSys.isPlaying) {
				particleSys.Stop();
			}
		}
	}
}
