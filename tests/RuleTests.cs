/*
 * Checks the game's rules: the first test builds Quest and TimerQuest objects directly and calls
 * their state methods, while the others start a Play session on Village, drive it through talks,
 * touches, presses and frame steps, and then read quest states, item counts and scene objects.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on: quest states, requirements, items, timed quests, locked
// doorways and the ending.
public class RuleTests
{
    [Fact]
    public void QuestStatesFollowPrerequisitesRequirementsAndFailure()
    {
        var rewards = new List<Reward>();
        var talk = new List<Requirement> { new Requirement { objectTag = "Bob", requirement = 5, counter = 7, logMessage = "Talk " } };
        // With no requirements and one prerequisite name, the quest already reads TurnedIn when it
        // is built.
        var followUp = new Quest("Follow-up", new List<Requirement>(), new Description(), rewards, false, null, new List<string> { "A" });
        Assert.Equal(Quest.State.TurnedIn, followUp.GetQuestState());

        var locked = new Quest("Locked", talk, new Description(), rewards, false, null, new List<string> { "A", "B" });
        Assert.Equal(Quest.State.Locked, locked.GetQuestState());
        // With two prerequisite names, a counter of 1 leaves the quest Locked after CheckUnlock,
        // and a counter of 2 moves it to Start.
        locked.preQuestsCounter = 1;
        locked.CheckUnlock();
        Assert.Equal(Quest.State.Locked, locked.GetQuestState());
        locked.preQuestsCounter = 2;
        locked.CheckUnlock();
        Assert.Equal(Quest.State.Start, locked.GetQuestState());
        // The counter is 7 and the requirement is 5, yet the log shows 5/ 5, so logged progress is
        // capped at the requirement.
        Assert.Equal("Talk 5/ 5\n", locked.LogMessage());

        var timed = new TimerQuest("Timed", talk, new Description(), 0f, rewards, false);
        // Once the quest has failed, a later QuestComplete call leaves it in Failed.
        timed.SetFail();
        timed.QuestComplete();
        Assert.Equal(Quest.State.Failed, timed.GetQuestState());
    }

    [Fact]
    public void HeldItemsCountTowardQuestsAndNeverGoBelowZero()
    {
        using var play = new Play("Village");
        Play.Talk("Anna");
        Play.Talk("Bob");
        Play.Talk("Anna");
        Play.Talk("Anna");
        var items = ItemManager.instance;
        items.AddItem("Ring");
        items.AddItem("Ring");
        var ring = Play.Quest("Find the Ring");
        // Holding two rings against one needed keeps the counter at 2, while the progress text
        // stops at 1/ 1.
        Assert.Equal(2, ring.requirements[0].counter);
        Assert.Equal("Find the ring 1/ 1\n", Play.Text("Progress"));
        Assert.Equal(Quest.State.Complete, ring.GetQuestState());

        // Three removals from two held rings stop at 0, and removing an item never held adds no
        // key.
        for (int i = 0; i < 3; i++) items.RemoveItem("Ring");
        items.RemoveItem("Sword");
        Assert.Equal(0, items.imData.currentItems["Ring"]);
        Assert.False(items.imData.currentItems.ContainsKey("Sword"));
        // GetItem trims its argument, so a padded name finds the same item.
        Assert.Same(items.GetItem("Ring"), items.GetItem("  Ring "));
        Assert.Null(items.GetItem("Sword"));

        var odd = new Potion("Odd Potion", 5, "does nothing.", "speed", 3);
        items.AddItem(odd.itemName);
        odd.OnUse();
        // Health stays at 5 of 5 after use, yet the potion is still used up and its count drops
        // from 1 to 0.
        Assert.Equal(5, Play.Player.CurrentHealth);
        Assert.Equal(5, Play.Player.maxHealth);
        Assert.Equal(0, Play.Items("Odd Potion"));
    }

    [Fact]
    public void TimedQuestRestartsWhenRestartableAndGenkiIsCuredOnceTurnedIn()
    {
        using var play = new Play("Village");
        // No object carries this tag, so the quest can only run out of time.
        var requirements = new List<Requirement> { new Requirement { objectTag = "Nobody", requirement = 1 } };
        var again = new TimerQuest("Again", requirements, new Description(), 1f, new List<Reward>(), true);
        QuestLogManager.instance.CreateLog(again);
        Play.Frames(30);
        // Thirty frames use about half of the one-second timer.
        Assert.InRange(again.timer, 0.4f, 0.6f);
        Play.Frames(40);
        // After it runs out, a restartable quest resets its timer to 1 and goes back to Start.
        Assert.Equal(1f, again.timer);
        Assert.Equal(Quest.State.Start, again.GetQuestState());

        Play.Talk("Genki");
        Play.Touch("Chest");
        Play.Press("Submit");
        Play.Press("Jump");
        Play.Touch("Chest", false);
        Assert.Equal("I feel much better, thank you!", Play.Talk("Genki")[0]);
        Assert.Equal(Quest.State.TurnedIn, Play.Quest("Genki's Cure").GetQuestState());
        var sparkles = Play.Find<ParticleSystem>("Sparkles");
        Play.Touch("Genki");
        // One frame passes so the touch takes effect before the animator and particles are read.
        Play.Frames(1);
        Assert.True(Play.Find<Animator>("Genki").GetBool("Cured"));
        Assert.True(sparkles.isPlaying);
        Play.Touch("Genki", false);
        Play.Frames(1);
        Assert.True(sparkles.isStopped);
    }

    [Fact]
    public void LockedDoorwayOpensOnlyOnceItsQuestIsInTheChosenState()
    {
        using var play = new Play("Village");
        Play.Talk("Anna");
        Play.Talk("Bob");
        Play.Talk("Anna");
        Assert.False(Play.Find<Collider2D>("LockedDoor").enabled);
        // The collider is enabled after Village is reloaded, not as soon as the talks finish.
        Play.Load("Village");
        Assert.True(Play.Find<Collider2D>("LockedDoor").enabled);
        Play.Touch("LockedDoor");
        Play.Frames(2);
        Assert.Equal("Forest", Play.Scene);
    }

    [Fact]
    public void TurningInTheMayorsGratitudeRemovesTheGhostAndEndsTheGame()
    {
        using var play = new Play("Village");
        Assert.Equal(2, Play.Talk("Mayor").Count);
        Play.Talk("Mayor");
        Play.Talk("Bob");
        Play.Talk("Mayor");
        Play.Talk("Mayor");
        Play.Touch("ForestDoor");
        Play.Frames(3);
        Play.Touch("MayorDeed");
        Assert.Equal(Quest.State.Complete, Play.Quest("The Mayor's Gratitude").GetQuestState());

        Play.Touch("VillageDoor");
        Play.Frames(1);
        Play.Click("Yes");
        Play.Frames(100);
        var ghost = PlayerBehaviour.instance.GetGhostObj();
        Assert.True(ghost.activeSelf);
        // This talk with the Mayor also hides the ghost.
        Assert.Equal("The ghost can rest now. Thank you, hero.", Play.Talk("Mayor")[0]);
        Assert.False(ghost.activeSelf);
        Play.Frames(90);
        Assert.Equal("EndingText", Play.Scene);
        Play.Frames(1);
        // Unity's overloaded equality treats a destroyed object as null, so this shows the player
        // instance is gone.
        Assert.True(PlayerBehaviour.instance == null);
    }
}
