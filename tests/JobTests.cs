/*
 * Drives each scenario through Play, which runs whole frames of 1/60 s of game time, so at a time
 * scale of 1 the frame counts below read as times: 60 frames is one second. Each test opens a
 * scene in its own Play, which the using declaration disposes at the end. The tests mix held axes,
 * which stay set until changed, with one-frame button presses and direct touches, clicks and
 * selections. They then check scene names, UI text, the last sound played and the player's data.
 * Several tests rely on the same starting figures of the Village scene: 5 of 5 health and 50 gold.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// One test for each job of the game, played through the example's scenes.
public class JobTests
{
    [Fact]
    public void Job01_SplashScreenLoadsTheMainMenuWhenItsTimerRunsOut()
    {
        using var play = new Play("SplashScreen");
        // 100 frames is about 1.67 s and 130 is about 2.17 s, so the splash timer must end between
        // the two; the scene name changes only after the frame that asks for the switch.
        Play.Frames(100);
        Assert.Equal("SplashScreen", Play.Scene);
        Play.Frames(30);
        Assert.Equal("MainMenu", Play.Scene);
    }

    [Fact]
    public void Job02_ScrollingTextTypesEachLineThenLoadsTheNextScene()
    {
        using var play = new Play("EndingText");
        string[] lines = File.ReadAllText("Resources/TextAssets/EndingText.txt").Split('\n');
        // After 6 frames (0.1 s), only part of the first line may be typed: more than one
        // character and fewer than the whole line.
        Play.Frames(6);
        string typed = Play.Text("Story");
        Assert.True(typed.Length > 1 && typed.Length < lines[0].Length && lines[0].StartsWith(typed));
        // Submit is both held as an axis and pressed for one frame, so the story sees it whichever
        // way it reads input; the axis goes back to 0 so that later presses start from a released
        // state.
        Input.SetAxis("Submit", 1f);
        Play.Press("Submit");
        Play.Frames(10);
        Input.SetAxis("Submit", 0f);
        Assert.Equal(lines[0], Play.Text("Story"));
        // Once the first line is complete and a second has passed, each Submit press moves on,
        // first to the second line and then out to the Credits scene.
        Play.Frames(60);
        Play.Press("Submit");
        Assert.Equal(lines[1], Play.Text("Story"));
        Play.Press("Submit");
        Assert.Equal("Credits", Play.Scene);
    }

    [Fact]
    public void Job03_MainMenuStartsANewGameAndShowsItsPanels()
    {
        using var play = new Play("MainMenu");
        // Gold 999 marks the slot as used, so the check after New Game can see it cleared to null.
        SaveLoadManager.saveSlot.playerStats = new PlayerData { currentGold = 999 };
        Assert.False(Play.Find<UnityEngine.UI.Button>("Load").interactable);

        // Hovering Credits is expected to select it and to play the hover sound.
        Engine.Pointer(Play.Find("Credits"), true);
        Assert.Equal("Credits", EventSystem.current.currentSelectedGameObject.name);
        Assert.Equal("ButtonHover", Play.Sound);

        Play.Click("Credits");
        Assert.True(Play.Find("CreditsPanel").activeSelf);
        // Opening the credits pauses the game at time scale 0; Escape, held for one frame, closes
        // the panel and restores 1.
        Assert.Equal(0f, Time.timeScale);
        Input.PressKey(KeyCode.Escape);
        Play.Frames(1);
        Assert.Null(Play.Find("CreditsPanel"));
        Assert.Equal(1f, Time.timeScale);

        Play.Click("Quit");
        Assert.NotNull(Play.Find("QuitPanel"));
        Assert.Null(Play.Find("MainPanel"));
        // Since quitRequested is only a flag, the menu stays live and QuitNo can still be clicked
        // to bring the main panel back.
        Play.Click("QuitYes");
        Assert.True(Application.quitRequested);
        Play.Click("QuitNo");
        Assert.NotNull(Play.Find("MainPanel"));

        Play.Click("NewGame");
        Assert.Equal("ButtonClick", Play.Sound);
        // New Game plays the click sound at once, but the scene changes one frame later, and by
        // then the save slot's stats must be cleared.
        Play.Frames(1);
        Assert.Equal("OpeningText", Play.Scene);
        Assert.Null(SaveLoadManager.saveSlot.playerStats);
    }

    [Fact]
    public void Job04_CancelPausesTheGameAndStopsTalk()
    {
        using var play = new Play("Village");
        // Cancel during play pauses the game and shows the pause panel.
        Play.Press("Cancel");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Play.Find("PausePanel"));
        // While paused, Talk opens no text box, so its loop never runs and it returns no lines.
        Assert.Empty(Play.Talk("Bob"));

        Play.Click("Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Play.Find("PausePanel"));

        // With Bob's dialogue open, Cancel pauses, and a Jump pressed during the pause must not
        // advance the dialogue: three frames later the box is still open. After Cancel resumes,
        // two Jumps step through Bob's two lines and close the box.
        Play.Touch("Bob");
        Play.Press("Submit");
        Play.Press("Cancel");
        Play.Press("Jump");
        Play.Frames(3);
        Assert.True(PlayerUIManager.instance.GetTextBoxActive());
        Play.Press("Cancel");
        Assert.Equal(1f, Time.timeScale);
        Play.Press("Jump");
        Play.Press("Jump");
        Assert.False(PlayerUIManager.instance.GetTextBoxActive());

        // From the pause menu's quit panel, one Cancel both closes the panel and unpauses.
        Play.Press("Cancel");
        Play.Click("PauseQuit");
        Assert.NotNull(Play.Find("QuitPanel"));
        Play.Press("Cancel");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Play.Find("QuitPanel"));
    }

    [Fact]
    public void Job05_PlayerWalksRunsBlocksAndRollsOncePerPress()
    {
        using var play = new Play("Village");
        var player = PlayerBehaviour.instance;
        var animator = player.GetComponent<Animator>();
        // One second at Horizontal 1 moves x to 3 (checked to one decimal), a walking speed of 3
        // units per second.
        Input.SetAxis("Horizontal", 1f);
        Play.Frames(60);
        Assert.Equal(3f, player.transform.position.x, 1);

        // One more second with Run held ends between 8.9 and 9: about 6 more units, twice the
        // walking speed.
        Input.SetAxis("Run", 1f);
        Play.Frames(60);
        Assert.InRange(player.transform.position.x, 8.9f, 9f);
        Input.SetAxis("Run", 0f);

        Play.Press("Roll");
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Roll"));
        Assert.Equal("Roll", Play.Sound);
        // A new press 40 frames (two thirds of a second) later must not leave the animator in the
        // Roll state.
        Play.Frames(40);
        Play.Press("Roll");
        Assert.False(animator.GetCurrentAnimatorStateInfo(0).IsName("Roll"));

        Input.SetAxis("Horizontal", 0f);
        // One frame of Vertical -1 and then release: the direction keeps y at -1, so the facing
        // outlasts the input.
        Input.SetAxis("Vertical", -1f);
        Play.Frames(1);
        Input.SetAxis("Vertical", 0f);
        Play.Frames(1);
        Assert.Equal(-1f, player.GetDirection().y);

        // Holding Block enables the player's child box collider and sets the animator's Block flag
        // within one frame.
        Input.SetAxis("Block", 1f);
        Play.Frames(1);
        Assert.True(player.GetComponentInChildren<BoxCollider2D>().enabled);
        Assert.True(animator.GetBool("Block"));
    }

    [Fact]
    public void Job06_ComboPlaysAnAttackWithinChargeAndOpensItsLinks()
    {
        using var play = new Play("Village");
        var animator = PlayerBehaviour.instance.GetComponent<Animator>();
        var charge = PlayerUIManager.instance.chargeBar;
        // Fire2 with nothing before it starts no attack, and the bar reads 15 before anything is
        // spent.
        Play.Press("Fire2");
        Assert.Equal(15f, charge.GetCurrentStamina());

        // Slash costs about 3 (15 to 12) and a Spin right after it costs about 5 (12 to 7). The
        // upper bounds leave room for one frame of regain, about 2 per second, as the check after
        // 60 frames shows (7 to about 9).
        Play.Press("Fire1");
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Slash"));
        Assert.InRange(Play.Player.damage, 1, 2);
        Assert.InRange(charge.GetCurrentStamina(), 12f, 12.1f);
        Assert.Equal("Slash", Play.Sound);
        Play.Press("Fire2");
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Spin"));
        Assert.InRange(charge.GetCurrentStamina(), 7f, 7.1f);

        Play.Frames(60);
        Assert.InRange(charge.GetCurrentStamina(), 8.9f, 9.2f);
        // A second after the Spin, with about 9 charge, Fire2 must not start another Spin.
        Play.Press("Fire2");
        Assert.False(animator.GetCurrentAnimatorStateInfo(0).IsName("Spin"));

        // Even 20 frames after a fresh Slash, Fire2 is still expected to give no Spin.
        Play.Press("Fire1");
        Play.Frames(20);
        Play.Press("Fire2");
        Assert.False(animator.GetCurrentAnimatorStateInfo(0).IsName("Spin"));
    }

    [Fact]
    public void Job07_ShurikenFliesTheFacingWayUntilItsLifeTimeEnds()
    {
        using var play = new Play("Village");
        // One frame of Vertical 1 turns the player upward before the throw.
        Input.SetAxis("Vertical", 1f);
        Play.Frames(1);
        Input.SetAxis("Vertical", 0f);
        float start = PlayerBehaviour.instance.transform.position.y;
        Play.Press("Fire3");
        // About half a second later (31 frames, counting the press), the shuriken is 3 units above
        // the start, a speed of about 6 units per second.
        Play.Frames(30);
        var shuriken = Play.Find("Shuriken(Clone)");
        Assert.Equal(start + 3f, shuriken.transform.position.y, 1);
        // 66 frames in all is about 1.1 s. The check uses == rather than Assert.Null, because
        // Assert.Null tests the reference as an object, while == uses the type's own equality.
        Play.Frames(35);
        Assert.True(shuriken == null);
    }

    [Fact]
    public void Job08_EnemiesHurtCoinsPayAndDeathEndsTheGame()
    {
        using var play = new Play("Village");
        // A slime touch costs 1 of the 5 health, and AdjustHealth(5) from 4 stops at the maximum
        // of 5.
        Play.Touch("Slime");
        Assert.Equal("4/5", Play.Text("Health"));
        Assert.Equal("PlayerHit", Play.Sound);
        PlayerBehaviour.instance.AdjustHealth(5);
        Assert.Equal(5, Play.Player.CurrentHealth);

        // The coin pays 100 gold, and the coin object is removed one frame later.
        Play.Touch("Coin");
        Assert.Equal(100, Play.Player.currentGold);
        Assert.Equal("100G", Play.Text("Gold"));
        Play.Frames(1);
        Assert.Null(Play.Find("Coin"));

        // From 5 health, -4 leaves 1. The slime touch is ended and started again so that it counts
        // as a new hit, and that hit kills.
        PlayerBehaviour.instance.AdjustHealth(-4);
        Play.Touch("Slime", false);
        Play.Touch("Slime");
        Assert.True(PlayerBehaviour.instance.GetComponent<Animator>().GetBool("Death"));
        Assert.Equal("PlayerDeath", Play.Sound);
        // The game-over scene loads between 80 and 100 frames after the death (about 1.3 to 1.7
        // s); one frame later the player and its UI are gone.
        Play.Frames(80);
        Assert.Equal("Village", Play.Scene);
        Play.Frames(20);
        Assert.Equal("GameOver", Play.Scene);
        Play.Frames(1);
        Assert.True(PlayerBehaviour.instance == null && PlayerUIManager.instance == null);
        Assert.Null(Play.Find("Player"));
    }

    [Fact]
    public void Job09_SavePointSavesAndLoadRestoresTheGame()
    {
        using var play = new Play("Village");
        // Builds the state to save: Say Hello done by talking to Anna and then Bob, the herb from
        // the chest, health 5 - 2 = 3, y moved to 5, and gold still at 50.
        Play.Talk("Anna");
        Play.Talk("Bob");
        Play.Touch("Chest");
        Play.Press("Submit");
        Play.Press("Jump");
        PlayerBehaviour.instance.AdjustHealth(-2);
        PlayerBehaviour.instance.transform.position = new Vector3(0f, 5f);
        Play.Touch("SavePoint");
        Assert.True(Play.Find<ParticleSystem>("SavePoint").isPlaying);
        Play.Press("Submit");
        Assert.Equal("Game saved!", Play.Text("SaveText"));
        Assert.True(File.Exists(play.SaveFile));

        // Loading goes through the main menu's Load button; three frames let the scene switch
        // happen before the checks.
        Play.Load("MainMenu");
        Play.Frames(1);
        Play.Click("Load");
        Play.Frames(3);
        Assert.Equal("Village", Play.Scene);
        Assert.Equal(5f, PlayerBehaviour.instance.transform.position.y);
        Assert.Equal(3, Play.Player.CurrentHealth);
        Assert.Equal(50, Play.Player.currentGold);
        Assert.Equal(1, Play.Items("Herb"));
        Assert.Equal(Quest.State.Complete, Play.Quest("Say Hello").GetQuestState());
        // The requirement's counter (1) is restored along with the quest state, and the chest's
        // opened state is kept under its key.
        Assert.Equal(1, Play.Quest("Say Hello").requirements[0].counter);
        Assert.Equal(ChestState.Opened, ChestBehaviour.chestData.chests["VillageChest"]);
    }

    [Fact]
    public void Job10_DoorwaysLoadTheirSceneAtTheMatchingWaypoint()
    {
        using var play = new Play("Village");
        // The locked door's collider is off, so touching it cannot trigger it.
        Assert.False(Play.Find<Collider2D>("LockedDoor").enabled);
        // The forest scene places the player at x = -9, and the door sound plays.
        Play.Touch("ForestDoor");
        Play.Frames(2);
        Assert.Equal("Forest", Play.Scene);
        Assert.Equal(-9f, PlayerBehaviour.instance.transform.position.x);
        Assert.Equal("DoorOpen", Play.Sound);

        // Going back first raises a warning that pauses the game; No resumes and removes the
        // warning.
        Play.Touch("VillageDoor");
        Play.Frames(1);
        Assert.Equal(0f, Time.timeScale);
        Play.Click("No");
        Play.Frames(1);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Play.Find("WarnMessage(Clone)"));

        // Leaving and re-entering the door raises the warning again, and Yes then loads the
        // village at x = 9 with time running.
        Play.Touch("VillageDoor", false);
        Play.Touch("VillageDoor");
        Play.Click("Yes");
        Play.Frames(2);
        Assert.Equal("Village", Play.Scene);
        Assert.Equal(9f, PlayerBehaviour.instance.transform.position.x);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Job11_NpcDialogueShowsNamePortraitAndLinesAndHoldsThePlayer()
    {
        using var play = new Play("Village");
        Play.Touch("Bob");
        Play.Press("Submit");
        Play.Frames(1);
        Assert.Equal("Bob", Play.Text("Name"));
        Assert.Equal("Bob", Play.Find<UnityEngine.UI.Image>("Portrait").sprite.name);
        Assert.Equal("Hello there, traveller!", Play.Text("Dialogue"));
        // While the dialogue is open, ten frames at Horizontal 1 leave x at 0; once the last Jump
        // closes the box, the same held axis moves the player.
        Input.SetAxis("Horizontal", 1f);
        Play.Frames(10);
        Assert.Equal(0f, PlayerBehaviour.instance.transform.position.x);
        Play.Press("Jump");
        Play.Frames(1);
        Assert.Equal("The mayor has been looking worried lately.", Play.Text("Dialogue"));
        Play.Press("Jump");
        Assert.False(PlayerUIManager.instance.GetTextBoxActive());
        Play.Frames(10);
        Assert.True(PlayerBehaviour.instance.transform.position.x > 0f);
    }

    [Fact]
    public void Job12_QuestsStartCountRewardUnlockAndMoveOnToTheirLink()
    {
        using var play = new Play("Village");
        // Anna's child sprite follows the quest: QuestStart at first, QuestProgress once the quest
        // is taken, and QuestComplete once Bob has been met.
        var icon = Play.Find("Anna").GetComponentInChildren<SpriteRenderer>();
        Assert.Equal("QuestStart", icon.sprite.name);
        Assert.Equal("Could you say hello to Bob for me?", Play.Talk("Anna")[0]);
        Assert.Equal("Say Hello", Play.Text("QuestName"));
        // The progress text is the requirement name, the count, a slash and a space, the total,
        // and then a newline.
        Assert.Equal("Talk to Bob 0/ 1\n", Play.Text("Progress"));
        Assert.Equal("QuestProgress", icon.sprite.name);
        Assert.Equal(Quest.State.Locked, Play.Quest("Smith's Errand").GetQuestState());

        Play.Talk("Bob");
        Assert.Equal("Talk to Bob 1/ 1\n", Play.Text("Progress"));
        Assert.Equal("QuestComplete", icon.sprite.name);
        // Turning the quest in pays 100 gold (50 to 150) and a Health Potion and hides the quest
        // name; Anna then offers the ring quest.
        Assert.Equal("Thank you! Take this.", Play.Talk("Anna")[0]);
        Assert.Equal("150G", Play.Text("Gold"));
        Assert.Equal(1, Play.Items("Health Potion"));
        Assert.Null(Play.Find("QuestName"));
        Assert.Equal(Quest.State.TurnedIn, Play.Quest("Say Hello").GetQuestState());
        Assert.Equal("I lost my ring on the road. Would you find it?", Play.Talk("Anna")[0]);

        // Smith's Errand stays Locked until Say Hello is turned in. After the player talks to
        // Anna, Smith gives his closing line, the quest reads Start, and gold rises by 20, from
        // 150 to 170.
        Assert.Equal("Tell Anna her order is ready.", Play.Talk("Smith")[0]);
        Play.Talk("Anna");
        Assert.Equal("Good work. Come back tomorrow.", Play.Talk("Smith")[0]);
        Assert.Equal(Quest.State.Start, Play.Quest("Smith's Errand").GetQuestState());
        Assert.Equal("170G", Play.Text("Gold"));

        // With the ring picked up, Anna's next two talks give the potion line first and then the
        // letter request.
        Play.Touch("Ring");
        Assert.Equal("My ring! Here, a potion for you.", Play.Talk("Anna")[0]);
        Assert.Equal("Would you take this letter to Smith?", Play.Talk("Anna")[0]);
    }

    [Fact]
    public void Job13_TimedQuestCountsDownOutsideDialogueAndFails()
    {
        using var play = new Play("Village");
        var quest = (TimerQuest)Play.Quest("Genki's Cure");
        Play.Touch("Genki");
        Play.Press("Submit");
        // Sixty frames inside the dialogue leave the timer at 30. Sixty frames after Jump closes
        // the box bring it to about 29, which the text shows as a time left starting with 2.
        Play.Frames(60);
        Assert.Equal(30f, quest.timer);
        Play.Press("Jump");
        Play.Frames(60);
        Assert.InRange(quest.timer, 28.9f, 29.1f);
        Assert.StartsWith("Bring a herb 0/ 1\n\nTime left: 2", Play.Text("Progress"));

        // Another 30 seconds of frames run the timer out. The quest fails, the progress ends in a
        // colour tag, Genki gets the KnockedOut flag and a new line, and the quest name is hidden.
        Play.Frames(30 * 60);
        Assert.Equal(Quest.State.Failed, quest.GetQuestState());
        Assert.EndsWith("Quest failed!</color>", Play.Text("Progress"));
        Assert.True(Play.Find<Animator>("Genki").GetBool("KnockedOut"));
        Assert.Equal("You were too late...", Play.Talk("Genki")[0]);
        Assert.Null(Play.Find("QuestName"));
    }

    [Fact]
    public void Job14_LootFillsTheInventoryAndPotionsAreUsedFromItsSlots()
    {
        using var play = new Play("Village");
        // Looting plays the collect sound, and the ring object is removed one frame later.
        Play.Touch("Ring");
        Assert.Equal("CollectItem", Play.Sound);
        Play.Frames(1);
        Assert.Null(Play.Find("Ring"));
        ItemManager.instance.AddItem("Health Potion");
        ItemManager.instance.AddItem("Max Potion");
        // Health drops from 5 to 2 before the potions are used.
        PlayerBehaviour.instance.AdjustHealth(-3);

        Play.Press("Inventory");
        // Slot0 holds the ring with a count of 1. Its tooltip shows the name, the description and
        // the price in gold, each on its own line.
        Assert.Equal("1", Play.Text("Count0"));
        Engine.Select(Play.Find("Slot0"));
        Assert.Equal("Ring\nis a silver ring.\n40G", Play.Text("ToolTip"));
        // A pointer exit on Slot0 hides the tooltip, and entering Slot1 shows the Health Potion's
        // tooltip.
        Engine.Pointer(Play.Find("Slot0"), false);
        Assert.Null(Play.Find("ToolTip"));
        Engine.Pointer(Play.Find("Slot1"), true);
        Assert.StartsWith("Health Potion\n", Play.Text("ToolTip"));

        // The Health Potion heals 2 (2 to 4 of 5) and is removed, so the Max Potion moves up into
        // Slot1. Using that raises the maximum to 6 and empties the slot.
        Play.Click("Slot1");
        Assert.Equal("4/5", Play.Text("Health"));
        Assert.False(ItemManager.instance.imData.currentItems.ContainsKey("Health Potion"));
        Assert.Equal("Max Potion", Play.Find<InventorySlot>("Slot1").item.itemName);
        Play.Click("Slot1");
        Assert.Equal("4/6", Play.Text("Health"));
        Assert.Null(Play.Find<InventorySlot>("Slot1").item);

        // A second Inventory press closes the window.
        Play.Press("Inventory");
        Assert.Null(Play.Find("Inventory(Clone)"));
    }

    [Fact]
    public void Job15_ChestsGiveTheirItemOrGoldOnceAndStayOpen()
    {
        using var play = new Play("Village");
        // The herb chest shows its line, adds the herb, plays the open sound and swaps to the open
        // sprite; Jump then closes the window.
        Play.Touch("Chest");
        Play.Press("Submit");
        Assert.Equal("You have obtained: Herb", Play.Text("ChestText"));
        Assert.Equal(1, Play.Items("Herb"));
        Assert.Equal("OpenChest", Play.Sound);
        Assert.Equal("ChestOpen", Play.Find<SpriteRenderer>("Chest").sprite.name);
        Play.Press("Jump");
        Assert.Null(Play.Find("ChestWindow(Clone)"));
        Play.Touch("Chest", false);

        // The gold chest pays 30, taking gold from 50 to 80.
        Play.Touch("GoldChest");
        Play.Press("Submit");
        Assert.Equal("You have obtained: 30Gold!", Play.Text("ChestText"));
        Assert.Equal(80, Play.Player.currentGold);
        Play.Press("Jump");

        // After the village is reloaded the chest stays open: Submit opens no window and gives no
        // second herb.
        Play.Load("Village");
        Play.Touch("Chest");
        Play.Press("Submit");
        Assert.Null(Play.Find("ChestWindow(Clone)"));
        Assert.Equal(1, Play.Items("Herb"));
        Assert.Equal("ChestOpen", Play.Find<SpriteRenderer>("Chest").sprite.name);
    }

    [Fact]
    public void Job16_ShopSellsWhenGoldSufficesAndSaysSoWhenItDoesNot()
    {
        using var play = new Play("Village");
        // The Max Potion costs 80 and only 50 gold is on hand, so Yes is refused: the shop text
        // changes, the No button reads ...My bad, and Yes is removed.
        Play.Touch("Max Potion");
        Play.Press("Submit");
        Assert.Equal("Purchase Max Potion for 80G? It raises max health by 1.", Play.Text("ShopText"));
        Play.Frames(1);
        Play.Click("Yes");
        Assert.Equal("You don't have enough money!", Play.Text("ShopText"));
        Assert.Equal("...My bad", Play.Text("NoText"));
        Assert.Null(Play.Find("Yes"));
        // While the shop is open, Horizontal input moves the selection to No and does not move the
        // player.
        Input.SetAxis("Horizontal", 1f);
        Play.Frames(3);
        Input.SetAxis("Horizontal", 0f);
        Assert.Equal("No", EventSystem.current.currentSelectedGameObject.name);
        Assert.Equal(0f, PlayerBehaviour.instance.transform.position.x);
        Play.Click("No");
        Assert.Null(Play.Find("ShopBox"));
        Play.Touch("Max Potion", false);

        // The Health Potion costs 30 (50 to 20), and its object is removed one frame later.
        Play.Touch("Health Potion");
        Play.Press("Submit");
        Play.Click("Yes");
        Assert.Equal(20, Play.Player.currentGold);
        Assert.Equal(1, Play.Items("Health Potion"));
        Assert.Equal("ItemBought", Play.Sound);
        Play.Frames(1);
        Assert.Null(Play.Find("Health Potion"));

        Play.Touch("Max Potion");
        Play.Press("Submit");
        // Cancel also closes the shop box.
        Play.Press("Cancel");
        Play.Frames(1);
        Assert.Null(Play.Find("ShopBox"));
    }

    [Fact]
    public void Job17_TheMayorsQuestBringsAGhostThatShootsAndSpeaks()
    {
        using var play = new Play("Village");
        // After the first talk with the mayor the ghost is still inactive; after the second it
        // appears at x = -1, with a particle effect.
        var ghost = PlayerBehaviour.instance.GetGhostObj();
        Play.Talk("Mayor");
        Assert.False(ghost.activeSelf);
        Play.Talk("Mayor");
        Assert.True(ghost.activeSelf);
        Assert.Equal(-1f, ghost.transform.position.x);
        Assert.NotNull(Play.Find("GhostParticles(Clone)"));

        Play.Frames(1);
        // Once the ghost touches the slime, a bullet about 65 frames later moves at about (4.45,
        // -2.25). That is a speed near 5, since 4.45 squared plus 2.25 squared is about 24.9.
        Engine.Touch(ghost, Play.Find("Slime"));
        Play.Frames(65);
        var bullet = Play.Find<Rigidbody2D>("GhostBullet(Clone)");
        Assert.InRange(bullet.velocity.x, 4.4f, 4.5f);
        Assert.InRange(bullet.velocity.y, -2.3f, -2.2f);
        // That bullet is gone 125 frames later, and a new one exists after 60 more.
        Play.Frames(125);
        Assert.Null(Play.Find("GhostBullet(Clone)"));
        Play.Frames(60);
        Assert.NotNull(Play.Find("GhostBullet(Clone)"));

        // The ghost trigger shows a speech bubble that is gone within 185 frames, about 3.1 s.
        Play.Touch("GhostTrigger");
        Assert.Equal("I used to live in the mayor's house...", Play.Text("BubbleText"));
        Play.Frames(185);
        Assert.Null(Play.Find("GhostBubble"));
    }

    [Fact]
    public void Job18_ScreensFadeInAtSceneStartAndOutOnCall()
    {
        using var play = new Play("Village");
        var screen = PlayerUIManager.instance.fadeScreen;
        // The screen starts nearly opaque and is clear within 80 frames. A fade-out called after
        // that is about half way after 40 frames and fully opaque after 80.
        Assert.InRange(screen.alpha, 0.9f, 1f);
        Play.Frames(80);
        Assert.Equal(0f, screen.alpha);
        FadeScreenBehaviour.instance.CallFadeOut();
        Play.Frames(40);
        Assert.InRange(screen.alpha, 0.4f, 0.7f);
        Play.Frames(40);
        Assert.Equal(1f, FadeScreenBehaviour.instance.GetAlphaValue());
    }

    [Fact]
    public void Job19_UiHelpersDragSwitchAxesAndShowWhilePlayerIsInside()
    {
        using var play = new Play("Village");
        // Opening the inventory switches the input module's vertical axis to VerticalUI, and
        // closing it restores Vertical.
        var module = Play.Find<StandaloneInputModule>("EventSystem");
        Play.Press("Inventory");
        Play.Frames(1);
        Assert.Equal("VerticalUI", module.verticalAxis);
        var window = PlayerUIManager.instance.inventory;
        window.transform.position = new Vector3(100f, 100f);
        // Dragging from (110, 120) to (210, 320) moves the window by (100, 200), from (100, 100)
        // to (200, 300), so the grab offset is kept.
        Engine.Drag(window, new Vector2(110f, 120f), new Vector2(210f, 320f));
        Assert.Equal(200f, window.transform.position.x);
        Assert.Equal(300f, window.transform.position.y);
        Play.Press("Inventory");
        Play.Frames(1);
        Assert.Equal("Vertical", module.verticalAxis);

        // The tutorial icon shows only while the player is inside its trigger, and the save
        // point's particles play inside and stop on exit.
        var icon = Play.Find<SpriteRenderer>("TutorialButton");
        Assert.False(icon.enabled);
        Play.Touch("TutorialButton");
        Assert.True(icon.enabled);
        Play.Touch("TutorialButton", false);
        Assert.False(icon.enabled);

        var particles = Play.Find<ParticleSystem>("SavePoint");
        Play.Touch("SavePoint");
        Assert.True(particles.isPlaying);
        Play.Touch("SavePoint", false);
        Assert.True(particles.isStopped);
    }

    [Fact]
    public void Job20_MapRuntimeAnimatesTilesSetsOpacityAndWarnsOfLeftovers()
    {
        using var play = new Play("Village");
        // The water tile's renderer toggles every 30 frames (half a second): on at the start, off
        // at 30 and on again at 60.
        var water = Play.Find("Water");
        var tile = water.GetComponent<MeshRenderer>();
        Assert.True(tile.enabled);
        Play.Frames(30);
        Assert.False(tile.enabled);
        Play.Frames(30);
        Assert.True(tile.enabled);

        // The tile's property block sets 0.8 as the alpha of _Color.
        var block = new MaterialPropertyBlock();
        tile.GetPropertyBlock(block);
        Assert.Equal(0.8f, block.GetColor("_Color").a);
        // GetOrAddComponent returns the renderer already on the object instead of adding a second
        // one.
        Assert.Same(tile, Tiled2Unity.GameObjectExtensions.GetOrAddComponent<MeshRenderer>(water));
        Assert.Single(water.GetComponents<MeshRenderer>());

        // Debug.Log writes to the console, so the console is redirected to capture the messages
        // and is put back in finally, even if a frame throws.
        var console = System.Console.Out;
        var log = new StringWriter();
        System.Console.SetOut(log);
        try
        {
            water.AddComponent<Tiled2Unity.ImportBehaviour>();
            Play.Frames(2);
        }
        finally
        {
            System.Console.SetOut(console);
        }
        // Splitting on the phrase gives one more piece than there are matches, so subtracting 1
        // counts two messages over the two frames.
        Assert.Equal(2, log.ToString().Split("left in scene after importing").Length - 1);
    }
}
