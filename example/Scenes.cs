/*
 * Registers one builder per scene name with Engine.Scene; each builder makes that scene's objects
 * and sets their component fields in code. Every scene but the splash screen gets Menu's event
 * system, audio and menu manager. Village and Forest both start from GameScene, which adds the
 * managers, pause menu and player. Npc, QuestNpc, Doorway and Chest build the repeated pieces of
 * those two scenes. Register calls Prefabs.Register first, because Player, Chest, Village and
 * Forest read the prefab fields it sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The scenes, as the engine's scene files would hold them: each builder makes one scene's objects.
public static class Scenes
{
    public static void Register()
    {
        Prefabs.Register();
        Engine.Scene("SplashScreen", SplashScreen);
        Engine.Scene("MainMenu", MainMenu);
        // The story scenes chain onward: OpeningText leads to Village, EndingText to Credits, and
        // Credits back to MainMenu.
        Engine.Scene("OpeningText", () => Story("OpeningText", "Village"));
        Engine.Scene("Village", Village);
        Engine.Scene("Forest", Forest);
        Engine.Scene("GameOver", GameOver);
        Engine.Scene("EndingText", () => Story("EndingText", "Credits"));
        Engine.Scene("Credits", () => Story("Credits", "MainMenu"));
    }

    static void SplashScreen()
    {
        var splash = Build.Object("Splash", null, typeof(SplashScreenScript)).GetComponent<SplashScreenScript>();
        // The splash gets a timer of 2 and MainMenu as its nextScene.
        splash.timer = 2f;
        splash.nextScene = "MainMenu";
        Build.Label("Title", splash.transform, "A Small Action RPG");
    }

    // The EventSystem, the sound and the menu manager that every menu and game scene has.
    static MenuUIManager Menu(GameObject firstSelected)
    {
        var events = Build.Object("EventSystem", null, typeof(EventSystem), typeof(StandaloneInputModule));
        // firstSelected goes to the EventSystem and to the menu manager as both its first and
        // second selection. Story passes null.
        events.GetComponent<EventSystem>().firstSelectedGameObject = firstSelected;

        var audio = Build.Object("AudioManager", null, typeof(AudioSource), typeof(AudioManager)).GetComponent<AudioManager>();
        // One clip per SFXType name, in the order Enum.GetNames returns them, so clip i carries
        // the i-th name.
        audio.clips = Array.ConvertAll(Enum.GetNames(typeof(AudioManager.SFXType)), n => new AudioClip { name = n });

        var menu = Build.Object("MenuUIManager", null, typeof(MenuUIManager)).GetComponent<MenuUIManager>();
        menu.eSystem = events.GetComponent<EventSystem>();
        menu.firstSelectedGameObject = firstSelected;
        menu.secondSelectedGameObject = firstSelected;
        return menu;
    }

    static GameObject Panel(string name, Transform parent, string tag)
    {
        var panel = Build.Object(name, parent);
        // The tag is the panel's only setting besides its name and parent. The tags used are
        // MainMenu, ShowOnQuit, ShowOnCredit and ShowOnPause.
        panel.tag = tag;
        return panel;
    }

    static void MainMenu()
    {
        var canvas = Build.Object("Canvas", null, typeof(Canvas)).transform;
        var main = Panel("MainPanel", canvas, "MainMenu");
        var quit = Panel("QuitPanel", canvas, "ShowOnQuit");
        var credits = Panel("CreditsPanel", canvas, "ShowOnCredit");
        var newGame = Build.Button("NewGame", main.transform);
        var menu = Menu(newGame.gameObject);

        // The three listeners are added in this order, so New Game calls OnButtonClick, then
        // CreateNewGame, then LoadNewScene with OpeningText.
        newGame.onClick.AddCall(menu, "OnButtonClick");
        newGame.onClick.AddCall(menu, "CreateNewGame");
        newGame.onClick.AddCall(menu, "LoadNewScene", "OpeningText");
        var load = Build.Button("Load", main.transform, menu, "OnButtonClick", null, menu, "LoadGame", null);
        // CheckSaveFile goes on the Load button only.
        load.gameObject.AddComponent<CheckSaveFile>();
        Build.Button("Credits", main.transform, menu, "OnButtonClick", null, menu, "ShowCreditMenu", null);
        Build.Button("Quit", main.transform, menu, "OnButtonClick", null, menu, "ShowQuitMenu", true);
        // The loop runs once the four main buttons exist and covers only them. The quit and
        // credits panels' buttons get no ButtonBehaviour.
        foreach (var button in main.GetComponentsInChildren<Button>())
            button.gameObject.AddComponent<ButtonBehaviour>().pointerEnter.AddCall(menu, "OnButtonHover");

        Build.Label("QuitText", quit.transform, "Quit the game?");
        Build.Button("QuitYes", quit.transform, menu, "QuitGame", null);
        // The main menu passes true to ShowQuitMenu and HideQuitMenu, while GameScene's pause menu
        // passes false.
        Build.Button("QuitNo", quit.transform, menu, "HideQuitMenu", true);
        Build.Label("CreditsText", credits.transform, "Made by the developers. Escape closes.");
        Build.Button("CreditsBack", credits.transform, menu, "HideCreditMenu", null);
    }

    // Scrolling text that loads the next scene after its last line.
    static void Story(string text, string nextScene)
    {
        // A menu with no first selection still gives the story scene its event system and audio
        // manager.
        Menu(null);
        var story = Build.Object("Story", null, typeof(Text), typeof(FontAnimation)).GetComponent<FontAnimation>();
        // openingLines comes from Build.Text with the name this scene was registered under, and
        // the Text it pairs with sits on the same object.
        story.openingLines = Build.Text(text);
        story.fontDisplaySpeed = 0.05f;
        story.timeBeforeNextLine = 1f;
        story.sceneToLoad = nextScene;
    }

    static void GameOver()
    {
        var canvas = Build.Object("Canvas", null, typeof(Canvas)).transform;
        Build.Label("GameOverText", canvas, "Game Over");
        var toMenu = Build.Button("MainMenuButton", canvas);
        // Menu makes the event system with this button as the first selection and returns the
        // manager that the button then calls.
        toMenu.onClick.AddCall(Menu(toMenu.gameObject), "LoadNewScene", "MainMenu");
    }

    // The managers, the pause panel and the player of a game scene.
    static void GameScene()
    {
        var manager = Build.Object("GameManager", null, typeof(QuestManager), typeof(ItemManager));
        // Eight items, the same count as the Inventory prefab's slots.
        manager.GetComponent<ItemManager>().maxItems = 8;
        Build.Object("DialogueManager", null, typeof(DialogueManager));
        Build.Object("UIManager", null, typeof(UIManager));

        var pause = Panel("PausePanel", Build.Object("PauseCanvas", null, typeof(Canvas)).transform, "ShowOnPause");
        var resume = Build.Button("Resume", pause.transform);
        var menu = Menu(resume.gameObject);
        // UIControls goes on the EventSystem's object, and only game scenes add it.
        menu.eSystem.gameObject.AddComponent<UIControls>();
        resume.onClick.AddCall(menu, "PauseControl");
        Build.Button("PauseQuit", pause.transform, menu, "ShowQuitMenu", false);
        // The quit panel is a child of PauseCanvas beside the pause panel, not inside it.
        var quit = Panel("QuitPanel", pause.transform.parent, "ShowOnQuit");
        Build.Label("QuitText", quit.transform, "Quit to the main menu?");
        // Here Yes returns to MainMenu rather than calling QuitGame as in the main menu.
        Build.Button("QuitYes", quit.transform, menu, "LoadNewScene", "MainMenu");
        Build.Button("QuitNo", quit.transform, menu, "HideQuitMenu", false);

        Player();
        Build.Object("Fader", null, typeof(FadingScript));
    }

    static void Player()
    {
        // The player starts at the origin; its CircleCollider2D is added as a component, not
        // through Build.Trigger.
        var player = Build.Object("Player", 0f, 0f, typeof(Animator), typeof(CircleCollider2D), typeof(PlayerBehaviour), typeof(ComboManager));
        player.tag = "Player";
        // Only Throw gets an animator event, named Shoot, and only Slash a set length, 0.25.
        player.GetComponent<Animator>().events["Throw"] = "Shoot";
        player.GetComponent<Animator>().lengths["Slash"] = 0.25f;
        var behaviour = player.GetComponent<PlayerBehaviour>();
        behaviour.characterName = "Hero";
        behaviour.walkSpeed = 3f;
        behaviour.runSpeed = 6f;

        var combo = player.GetComponent<ComboManager>();
        // Slash costs 3 stamina for 1 to 3 damage and links to Spin. Spin costs 5 for 3 to 6.
        // Throw costs 2 for 1 to 2.
        combo.attacks = new List<CombatAttack>
        {
            Attack("Slash", "Fire1", 3f, 1, 3, "Spin"),
            Attack("Spin", "Fire2", 5f, 3, 6),
            Attack("Throw", "Fire3", 2f, 1, 2)
        };
        // Spin is not among the initial attacks; it appears only as Slash's link.
        combo.initialAttacks = new List<string> { "Slash", "Throw" };

        Build.Object("Block", player.transform, typeof(BoxCollider2D));
        var ghost = Build.Object("Ghost", player.transform, typeof(Animator), typeof(GhostCompanion)).GetComponent<GhostCompanion>();
        // As a child, the ghost sits one unit left of the player and moves with it.
        ghost.transform.localPosition = new Vector3(-1f, 0f);
        Build.Trigger<CircleCollider2D>(ghost.gameObject);
        ghost.characterName = "Ghost";
        ghost.mayorBullet = Prefabs.GhostBullet;
        ghost.bulletSpeed = 5f;
        ghost.bulletTimer = 1f;
        ghost.bulletHealth = 2f;
    }

    static CombatAttack Attack(string name, string input, float cost, int minDamage, int maxDamage, params string[] links)
    {
        // The one name serves as attack name, state name and sound clip name. links is copied into
        // a new list, so an attack given no links gets an empty list.
        return new CombatAttack
        {
            attackName = name, stateName = name, input = input, staminaCost = cost,
            minDamage = minDamage, maxDamage = maxDamage, sfxSound = new AudioClip { name = name }, links = new List<string>(links)
        };
    }

    static T Npc<T>(string name, float x, float y) where T : NPCBehaviour
    {
        // Each NPC has a plain box collider plus the circle that Build.Trigger adds.
        var npc = Build.Object(name, x, y, typeof(BoxCollider2D), typeof(T)).GetComponent<T>();
        npc.tag = "NPC";
        npc.characterName = name;
        // The portrait is the sprite named after the NPC, the same name as its characterName.
        npc.portrait = Build.Sprite(name);
        Build.Trigger<CircleCollider2D>(npc.gameObject);
        return npc;
    }

    static T QuestNpc<T>(string name, float x, float y, string quest) where T : QuestNPCBehaviour
    {
        var npc = Npc<T>(name, x, y);
        // Quest NPCs gain an Animator that plain NPCs lack. Their icon child is named after them,
        // such as AnnaIcon, and holds the start, progress and complete sprites.
        npc.gameObject.AddComponent<Animator>();
        npc.questName = quest;
        var icon = Build.Object(name + "Icon", npc.transform, typeof(SpriteRenderer), typeof(QuestIconBehaviour)).GetComponent<QuestIconBehaviour>();
        icon.startIcon = Build.Sprite("QuestStart");
        icon.progressIcon = Build.Sprite("QuestProgress");
        icon.completeIcon = Build.Sprite("QuestComplete");
        return npc;
    }

    static LoadScene Doorway(string name, float x, float y, string scene, int wayPoint, float spawnOffset)
    {
        var door = Build.Object(name, x, y, typeof(LoadScene)).GetComponent<LoadScene>();
        // A doorway is tagged WayPoint and gets a box trigger.
        door.tag = "WayPoint";
        Build.Trigger<BoxCollider2D>(door.gameObject);
        door.sceneName = scene;
        door.wayPointNumber = wayPoint;
        door.spawnPoint = Build.Object(name + "Spawn", door.transform);
        // spawnOffset moves only along x: ForestDoor's spawn point sits one unit to its left, and
        // Forest's VillageDoor's one unit to its right.
        door.spawnPoint.transform.localPosition = new Vector3(spawnOffset, 0f);
        return door;
    }

    static void Chest(string name, float x, float y, string item)
    {
        var chest = Build.Object(name, x, y, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(ChestBehaviour)).GetComponent<ChestBehaviour>();
        chest.itemName = item;
        // Every chest shares the component of the single ChestWindow prefab.
        chest.chestDialogueBox = Prefabs.ChestWindow.GetComponent<ChestWindow>();
        chest.openChest = Build.Sprite("ChestOpen");
    }

    static void Village()
    {
        // The shop comes first: its Update enables the player while its box is closed, and the
        // dialogue and chest windows, updated after it, disable the player again.
        var shop = Build.Object("ShopManager", null, typeof(ShopScript)).GetComponent<ShopScript>();
        shop.tag = "ShopManager";
        shop.shopDialogueBox = Build.Object("ShopBox", shop.transform);
        shop.dialogueText = Build.Label("ShopText", shop.shopDialogueBox.transform);
        shop.purchaseButton = Build.Button("Yes", shop.shopDialogueBox.transform, shop, "ItemPurchased", null).gameObject;
        var no = Build.Button("No", shop.shopDialogueBox.transform, shop, "NotPurchased", null);
        shop.noPurchaseText = Build.Label("NoText", no.transform, "No");
        shop.noSelected = no.gameObject.AddComponent<SetFirstSelectable>();
        foreach (var item in new[] { "Health Potion", "Max Potion" })
        {
            // Both shop items are placed at (6, 3) and differ only in name and itemName.
            var shopItem = Build.Object(item, 6f, 3f, typeof(SpriteRenderer), typeof(ShopItems));
            shopItem.GetComponent<ShopItems>().itemName = item;
            Build.Trigger<CircleCollider2D>(shopItem);
        }

        GameScene();

        // Bob is a plain NPC with a dialogue text asset and no quest.
        Npc<NPCBehaviour>("Bob", 2f, 0f).dialogueTextAsset = Build.Text("Bob");
        QuestNpc<QuestNPCBehaviour>("Anna", 2f, 2f, "Say Hello");
        QuestNpc<QuestNPCBehaviour>("Smith", 4f, 2f, "Smith's Errand");
        var genki = QuestNpc<GenkiBehaviour>("Genki", -2f, 2f, "Genki's Cure");
        genki.particleSys = Build.Object("Sparkles", genki.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        // The Mayor's GhostSpawnScript gets the GhostParticles prefab; Genki gets a Sparkles child
        // particle system instead.
        QuestNpc<GhostSpawnScript>("Mayor", -2f, -2f, "The Mayor's Request").ghostParticle = Prefabs.GhostParticles;

        var ring = Build.Object("Ring", 3f, -3f, typeof(SpriteRenderer), typeof(LootBehaviour));
        ring.GetComponent<LootBehaviour>().itemName = "Ring";
        Build.Trigger<CircleCollider2D>(ring);
        // Coin and Slime have no script, only a collider and the tags Coins and Enemy.
        Build.Object("Coin", 1f, -3f, typeof(CircleCollider2D)).tag = "Coins";
        Build.Object("Slime", 5f, -3f, typeof(BoxCollider2D)).tag = "Enemy";
        Chest("Chest", 4f, 4f, "Herb");
        // GoldChest gets an empty item name, while Chest holds Herb.
        Chest("GoldChest", 5f, 4f, "");

        var save = Build.Object("SavePoint", 0f, 5f, typeof(ParticleSystem), typeof(SavePointBehaviour));
        save.tag = "SavePoint";
        Build.Trigger<CircleCollider2D>(save);

        Doorway("ForestDoor", 10f, 0f, "Forest", 1, -1f);
        // Both doors lead to Forest, ForestDoor at way point 1 and LockedDoor at way point 2.
        // LockedDoor is bound to the Say Hello quest and its TurnedIn state.
        var locked = Doorway("LockedDoor", 0f, 10f, "Forest", 2, -1f);
        locked.questLocked = true;
        locked.questName = "Say Hello";
        locked.questState = Quest.State.TurnedIn;

        var ghostText = Build.Object("GhostTrigger", -4f, 0f, typeof(GhostTextTrigger)).GetComponent<GhostTextTrigger>();
        Build.Trigger<BoxCollider2D>(ghostText.gameObject);
        // The trigger names The Mayor's Gratitude as its quest and carries its own text line.
        ghostText.mayorQuest = "The Mayor's Gratitude";
        ghostText.text = "I used to live in the mayor's house...";

        var tutorial = Build.Object("TutorialButton", 1f, 1f, typeof(SpriteRenderer), typeof(TutorialButtonBehaviour));
        Build.Trigger<BoxCollider2D>(tutorial);

        var water = Build.Object("Water", 0f, -6f, typeof(MeshRenderer), typeof(Tiled2Unity.TileLayer), typeof(Tiled2Unity.TileAnimator), typeof(Tiled2Unity.GPUInstancing));
        var animator = water.GetComponent<Tiled2Unity.TileAnimator>();
        // The water tile animation is given a start of 0, a duration of 0.5 and a total time of 1,
        // with an opacity of 0.8.
        animator.StartTime = 0f;
        animator.Duration = 0.5f;
        animator.TotalAnimationTime = 1f;
        water.GetComponent<Tiled2Unity.GPUInstancing>().Opacity = 0.8f;
    }

    static void Forest()
    {
        GameScene();
        // VillageDoor returns to way point 1 in Village, and it is the only doorway with
        // warnPlayer set.
        Doorway("VillageDoor", -10f, 0f, "Village", 1, 1f).warnPlayer = true;
        // The spawner is given the MayorDeed prefab, whose LootBehaviour names the item MayorDeed.
        Build.Object("DeedSpawner", 3f, 3f, typeof(MayorDeedSpawner)).GetComponent<MayorDeedSpawner>().mayorDeed = Prefabs.MayorDeed;
        // Bat has no script, like Slime, and is told apart by the Enemy tag.
        Build.Object("Bat", 4f, 0f, typeof(BoxCollider2D)).tag = "Enemy";
    }
}
