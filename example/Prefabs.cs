/*
 * Builds the game's prefabs in code and registers each with Engine.Prefab. Some are registered
 * with a null path and kept in static fields for scene builders to hand out. The rest are
 * registered under a path string. Register is the only entry point, and the larger Inventory and
 * PlayerUI builders are passed to it as delegates. Each builder wires components to the child
 * objects it creates. PlayerUI reads QuestLogEntry, so that field must be set before PlayerUI's
 * builder runs; Register assigns it first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The prefabs, as the engine's prefab files would hold them; the ones that src/ loads are under
// their Resources paths.
public static class Prefabs
{
    /// <summary>
    /// Only the prefabs registered with a null path are kept here. Shuriken, WarnMessage, Inventory
    /// and PlayerUI are reached only through their path strings.
    /// </summary>
    public static GameObject QuestLogEntry, ChestWindow, GhostBullet, GhostParticles, MayorDeed;
    static bool registered;

    public static void Register()
    {
        // Guard so a second call does not register every prefab again; Scenes.Register calls this
        // each time it runs.
        if (registered) return;
        registered = true;

        QuestLogEntry = Engine.Prefab(null, () =>
        {
            var entry = Build.Object("QuestLogEntry", null, typeof(QuestLogBehaviour));
            var log = entry.GetComponent<QuestLogBehaviour>();
            // Both labels are made as children of the entry and stored in QuestLogBehaviour's
            // fields. PlayerUI hands this component to QuestLogManager as its logPrefab.
            log.questName = Build.Label("QuestName", entry.transform);
            log.progressLog = Build.Label("Progress", entry.transform);
            return entry;
        });
        ChestWindow = Engine.Prefab(null, () =>
        {
            var window = Build.Object("ChestWindow", null, typeof(ChestWindow)).GetComponent<ChestWindow>();
            window.icon = Build.Object("Icon", window.transform, typeof(Image)).GetComponent<Image>();
            window.description = Build.Label("ChestText", window.transform);
            // Both result sprites are stored on the window itself, and every chest that
            // Scenes.Chest builds points at this one window's component.
            window.goldSprite = Build.Sprite("Gold");
            window.nothingSprite = Build.Sprite("Nothing");
            return window.gameObject;
        });
        // The bullet gets a Rigidbody2D besides its sprite, and Scenes hands this prefab to the
        // ghost companion as mayorBullet.
        GhostBullet = Engine.Prefab(null, () => Build.Object("GhostBullet", null, typeof(SpriteRenderer), typeof(Rigidbody2D)));
        GhostParticles = Engine.Prefab(null, () => Build.Object("GhostParticles", null, typeof(ParticleSystem)));
        MayorDeed = Engine.Prefab(null, () =>
        {
            var deed = Build.Object("MayorDeed", null, typeof(SpriteRenderer), typeof(LootBehaviour));
            // itemName is the only loot setting; the trigger circle is added after the components.
            deed.GetComponent<LootBehaviour>().itemName = "MayorDeed";
            Build.Trigger<CircleCollider2D>(deed);
            return deed;
        });
        Engine.Prefab("Prefabs/Shuriken", () =>
        {
            var shuriken = Build.Object("Shuriken", null, typeof(SpriteRenderer), typeof(ShurikenBehaviour));
            // The shuriken's speed of 6 is set on the prefab itself.
            shuriken.GetComponent<ShurikenBehaviour>().speed = 6f;
            Build.Trigger<CircleCollider2D>(shuriken);
            return shuriken;
        });
        Engine.Prefab("Prefabs/UI Windows/WarnMessage", () =>
        {
            var warn = Build.Object("WarnMessage", null, typeof(WarnMessage));
            var script = warn.GetComponent<WarnMessage>();
            Build.Label("WarnText", warn.transform, "Leave this area?");
            // Yes calls GoNextLevel and then DespawnMenu on the same script, while No only calls
            // DespawnMenu.
            Build.Button("Yes", warn.transform, script, "GoNextLevel", null, script, "DespawnMenu", null);
            Build.Button("No", warn.transform, script, "DespawnMenu", null);
            return warn;
        });
        Engine.Prefab("Prefabs/UI Windows/Inventory", Inventory);
        Engine.Prefab("Prefabs/UI Windows/PlayerUI", PlayerUI);
    }

    static GameObject Inventory()
    {
        var inventory = Build.Object("Inventory", null, typeof(MoveUIWindow));
        var slots = Build.Object("Slots", inventory.transform, typeof(ItemUIManager));
        // Eight slots named Slot0 to Slot7, each with a matching Count label from Count0 to
        // Count7. This equals the maxItems of 8 that Scenes gives ItemManager.
        for (int i = 0; i < 8; i++)
        {
            var slot = Build.Object("Slot" + i, slots.transform, typeof(Image), typeof(InventorySlot), typeof(EventTrigger)).GetComponent<InventorySlot>();
            Build.Label("Count" + i, slot.transform);
            // Each slot routes a click to OnUse, and pointer enter, pointer exit and select to
            // OnHover, OnExit and OnSelect, all on its own InventorySlot.
            slot.gameObject.AddComponent<Button>().onClick.AddCall(slot, "OnUse");
            var trigger = slot.GetComponent<EventTrigger>();
            trigger.pointerEnter.AddCall(slot, "OnHover");
            trigger.pointerExit.AddCall(slot, "OnExit");
            trigger.select.AddCall(slot, "OnSelect");
        }
        return inventory;
    }

    static GameObject PlayerUI()
    {
        var ui = Build.Object("PlayerUI", null, typeof(Canvas), typeof(PlayerUIManager), typeof(QuestLogManager));
        ui.tag = "PlayerUI";
        var manager = ui.GetComponent<PlayerUIManager>();
        manager.healthText = Build.Label("Health", ui.transform);
        manager.goldText = Build.Label("Gold", ui.transform);
        manager.saveText = Build.Label("SaveText", ui.transform, "Game saved!").gameObject;
        // saveText, toolTip and ghostBubble are deactivated right after they are built, so the
        // save notice, tool tip and bubble start hidden.
        manager.saveText.SetActive(false);

        // The ChargeBarBehaviour and the Slider sit on the same object. The behaviour is stored on
        // the manager and reaches the Slider through its own chargeBar field.
        var bar = Build.Object("ChargeBar", ui.transform, typeof(Slider), typeof(ChargeBarBehaviour));
        manager.chargeBar = bar.GetComponent<ChargeBarBehaviour>();
        manager.chargeBar.chargeBar = bar.GetComponent<Slider>();
        manager.chargeBar.rechargeRate = 2f;

        manager.textBox = Build.Object("TextBox", ui.transform);
        manager.nameText = Build.Label("Name", manager.textBox.transform);
        manager.portrait = Build.Object("Portrait", manager.textBox.transform, typeof(Image)).GetComponent<Image>();
        manager.dialogueText = Build.Label("Dialogue", manager.textBox.transform);

        manager.toolTipText = Build.Label("ToolTip", ui.transform);
        // toolTip is the tool tip label's own object, so deactivating toolTip hides toolTipText.
        manager.toolTip = manager.toolTipText.gameObject;
        manager.toolTip.SetActive(false);

        manager.ghostBubble = Build.Object("GhostBubble", ui.transform);
        manager.bubbleText = Build.Label("BubbleText", manager.ghostBubble.transform);
        manager.ghostBubble.SetActive(false);

        var log = ui.GetComponent<QuestLogManager>();
        // The template is the QuestLogEntry prefab's QuestLogBehaviour, and entries are given the
        // QuestLog child as their list parent.
        log.logPrefab = QuestLogEntry.GetComponent<QuestLogBehaviour>();
        log.logList = Build.Object("QuestLog", ui.transform).transform;

        var fade = Build.Object("FadeScreen", ui.transform, typeof(CanvasGroup), typeof(FadeScreenBehaviour));
        manager.fadeScreen = fade.GetComponent<CanvasGroup>();
        // The fade screen starts fully transparent at alpha 0.
        manager.fadeScreen.alpha = 0f;
        return ui;
    }
}
