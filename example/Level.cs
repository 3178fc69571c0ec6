/*
 * Builds the tutorial scene's object tree in code, the way the engine would load it from a scene.
 * Build makes every object under one inactive root, wires the components together with Set, and
 * activates the root last, so no Awake or OnEnable runs before the fields they read are in place.
 * Window<T>, CloseButton, Upgrades and Child are reusable builders: each window manager sits on an
 * object named after its type, with a hidden child window that its TransitionalObject shows. Set
 * names the target field as a string, so the compiler cannot catch a renamed field in the target
 * class.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial level as its scene holds it, built in code: the player and its Heart, the
/// managers, the windows, the narrator window, the tutorial's terminal and exit panel.
/// </summary>
public class Level
{
    public GameObject Root;
    public GameObject Player;
    public GameObject Heart;
    public GameObject Managers;
    public vp_FPPlayerEventHandler Handler;
    public Text NarratorText;
    public Text TaskText;
    public Text LogText;
    public Text CountdownLabel;
    public Material GunMaterial;
    public Camera Camera;
    public TutorialTerminal Terminal;
    public TutorialProceed Proceed;

    /// <summary>
    /// The objects are made under an inactive root, as the engine loads a scene; activate wakes
    /// them all, and without it the caller adds more first and then activates Root.
    /// </summary>
    public static Level Build(bool activate = true)
    {
        var level = new Level();
        level.Root = new GameObject("Tutorial");
        // With Root inactive, components added below do not wake yet; RespawnManager.Awake, for
        // one, reads PlayerManager's playerHandler, which is only assigned after PlayerManager is
        // added.
        level.Root.SetActive(false);

        level.Camera = Child(level.Root, "Main Camera").AddComponent<Camera>();
        // The tag is what Camera.main finds, and PlayerManager aims its targeting ray from
        // Camera.main.
        level.Camera.tag = "MainCamera";

        GameObject player = level.Player = Child(level.Root, "Player");
        player.tag = "Player";
        player.layer = LayerMask.NameToLayer("LocalPlayer");
        player.AddComponent<Collider>();
        level.Handler = player.AddComponent<vp_FPPlayerEventHandler>();
        player.AddComponent<vp_FPPlayerDamageHandler>();
        player.AddComponent<vp_FPController>();
        player.AddComponent<vp_FPInput>();
        vp_WeaponHandler weapons = player.AddComponent<vp_WeaponHandler>();
        // The weapon must be listed before it is made current.
        weapons.WeaponNames.Add("ShockRifle");
        weapons.CurrentWeaponName = "ShockRifle";
        player.AddComponent<PayByHealth>();
        player.AddComponent<LeakEnergy>();
        player.AddComponent<ShotsCostEnergy>();
        player.AddComponent<KillPlayerIfAlmostZeroHealth>();
        player.AddComponent<MouseSensitivitySettings>();
        level.Heart = Child(player, "Heart");
        // TurretController turns toward this transform, so shots aim half a unit above the
        // player's origin.
        level.Heart.transform.localPosition = new Vector3(0, 0.5f, 0);

        GameObject managers = level.Managers = Child(level.Root, "Managers");
        PlayerManager playerManager = managers.AddComponent<PlayerManager>();
        // EnergyManager, RespawnManager and TurretController reach the player only through these
        // three fields on PlayerManager.Instance.
        playerManager.Player = player;
        playerManager.playerHandler = level.Handler;
        playerManager.Heart = level.Heart;
        managers.AddComponent<MouseManager>();
        managers.AddComponent<RespawnManager>();
        managers.AddComponent<WindowsManager>();
        // Kept on Level so the caller can look at the material CloakManager changes.
        level.GunMaterial = new Material();
        Set(managers.AddComponent<CloakManager>(), "gunMaterial", level.GunMaterial);
        managers.AddComponent<FalloffManager>();
        level.TaskText = Child(managers, "Task").AddComponent<Text>();
        Set(managers.AddComponent<TaskManager>(), "taskText", level.TaskText);

        GameObject narratorWindow = Child(level.Root, "Narrator");
        narratorWindow.AddComponent<Animator>();
        GameObject narratorText = Child(narratorWindow, "Text");
        // The narrator text starts hidden; MyQueue gets the object itself to show it.
        narratorText.SetActive(false);
        level.NarratorText = narratorText.AddComponent<Text>();
        MyQueue queue = managers.AddComponent<MyQueue>();
        Set(queue, "narratorWindow", narratorWindow);
        Set(queue, "narratorText", narratorText);
        // Both gradients sit on the one Text, so whichever was enabled last sets its colour.
        Set(queue, "miraGradient", narratorText.AddComponent<LorraNex.Gradient>());
        Set(queue, "jarvisGradient", narratorText.AddComponent<LorraNex.Gradient>());
        Set(queue, "scrollRect", narratorWindow.AddComponent<ScrollRect>());

        level.LogText = Child(managers, "Log").AddComponent<Text>();
        // The log Text lives under Managers, not inside the log window.
        Set(Window<LogManager>(level.Root), "logText", level.LogText);
        Window<OptionsManager>(level.Root);
        Window<StoryScraps>(level.Root);
        Window<InboxManager>(level.Root);
        Window<Keyboard>(level.Root);
        Window<LairdsComputer>(level.Root);
        Window<ShowHackingPanel>(level.Root);
        Window<TasksManager>(level.Root);
        Window<MenuManager>(level.Root);
        CloseButton(Window<QuitToMenuConfirmation>(level.Root));
        CloseButton(Window<MissionFailedManager>(level.Root));
        // CloseButton adds no child, so the window's child 0 below is still the hidden "Window"
        // object that Window<T> made, and the Minimap is hidden along with it.
        MinimapManager minimap = CloseButton(Window<MinimapManager>(level.Root));
        Set(minimap, "minimap", minimap.transform.GetChild(0).gameObject.AddComponent<Minimap>());
        Upgrades(level.Root);

        GameObject countdown = Child(level.Root, "Countdown");
        countdown.AddComponent<AudioSource>();
        level.CountdownLabel = countdown.AddComponent<Text>();
        Set(countdown.AddComponent<Countdown>(), "label", level.CountdownLabel);
        // ScreenFader's Awake takes the Image on its own object, so the Image must sit on the same
        // object.
        Child(level.Root, "Fader").AddComponent<Image>().gameObject.AddComponent<ScreenFader>();
        managers.AddComponent<Tutorial>();

        GameObject terminal = Child(level.Root, "Terminal");
        terminal.AddComponent<Collider>();
        level.Terminal = terminal.AddComponent<TutorialTerminal>();
        Set(level.Terminal, "icon", Child(terminal, "Icon"));
        GameObject proceed = Child(level.Root, "Proceed");
        proceed.AddComponent<Collider>();
        level.Proceed = proceed.AddComponent<TutorialProceed>();
        Set(level.Proceed, "lasers", Child(proceed, "Lasers"));
        Set(level.Proceed, "cog", Child(proceed, "Cog"));
        GameObject cogUnlocked = Child(proceed, "CogUnlocked");
        // The unlocked cog starts hidden, beside the locked one.
        cogUnlocked.SetActive(false);
        Set(level.Proceed, "cogUnlocked", cogUnlocked);

        // With activate false, the caller can add objects under Root and must then activate Root
        // itself.
        if (activate)
        {
            level.Root.SetActive(true);
        }
        return level;
    }

    /// <summary>
    /// The upgrades window with its list row template, as both the levels and the menu hold it.
    /// </summary>
    public static UpgradesManager Upgrades(GameObject parent)
    {
        // The look and the logic are split: UpgradesScreen gets its own window object, and
        // UpgradesManager sits on a sibling named "Upgrades".
        Window<LorraNex.UpgradesScreen>(parent);
        GameObject go = Child(parent, "Upgrades");
        UpgradesManager upgrades = go.AddComponent<UpgradesManager>();
        // Each field name is also the name of the child object that holds its Text.
        foreach (string text in new[] { "longDescription", "currentExpPoints", "cost" })
        {
            Set(upgrades, text, Child(go, text).AddComponent<Text>());
        }
        GameObject purchase = Child(go, "Purchase");
        Set(upgrades, "purchaseButton", purchase.AddComponent<Button>());
        purchase.AddComponent<LorraNex.UpgradesButton>();
        Set(upgrades, "button", purchase);
        Set(upgrades, "scrollableParent", Child(go, "List"));
        Set(upgrades, "purchaseBox", Child(go, "PurchaseBox"));
        Set(upgrades, "scrollRect", go.AddComponent<ScrollRect>());

        GameObject templates = Child(go, "Templates");
        // The template row sits under an inactive parent, so it never shows itself;
        // UpgradesManager receives it as "scrollable".
        templates.SetActive(false);
        GameObject row = Child(templates, "Row");
        UpdateTextFields fields = row.AddComponent<UpdateTextFields>();
        foreach (string text in new[] { "label", "shortDescription", "cost" })
        {
            Set(fields, text, Child(row, text).AddComponent<Text>());
        }
        Set(fields, "button", row.AddComponent<Button>());
        Set(fields, "icon", row.AddComponent<Image>());
        Set(fields, "iconInactive", Child(row, "Inactive"));
        Set(row.AddComponent<HighlightActiveListElement>(), "highlight", Child(row, "Highlight"));
        Set(upgrades, "scrollable", row);
        return upgrades;
    }

    /// <summary>
    /// A window's manager with its hidden window object, shown through its TransitionalObject.
    /// </summary>
    public static T Window<T>(GameObject parent) where T : MonoBehaviour
    {
        // Calling this twice for one type makes a second object with the same name.
        GameObject go = Child(parent, typeof(T).Name);
        GameObject window = Child(go, "Window");
        // The window stays hidden until its TransitionalObject shows it.
        window.SetActive(false);
        T manager = go.AddComponent<T>();
        Set(manager, "mainTransition", window.AddComponent<TransitionalObject>());
        return manager;
    }

    private static T CloseButton<T>(T window) where T : MonoBehaviour
    {
        // The "closeButton" field gets an Animator, added on the manager's own object.
        Set(window, "closeButton", window.gameObject.AddComponent<Animator>());
        return window;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    public static void Set(object target, string field, object value)
    {
        Host.SetField(target, field, value);
    }
}
