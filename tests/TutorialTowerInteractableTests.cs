/*
 * Exercises the tutorial level's interactables, transmission tower and countdown. Each test adds
 * components to named children of its own level before the root activates. With attaches a
 * component, adds the Collider that Tap presses, and wires named part children into the
 * component's fields. Count registers observers that all bump the shared counter n, so n tells how
 * often the counted MessageKit ids were posted.
 */
using System.Linq;
using Prime31.MessageKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TutorialTowerInteractableTests : GameTest
{
    Level level;
    int n;

    /// <summary>
    /// xUnit creates a new instance for every test, so each test starts from its own freshly built
    /// level.
    /// </summary>
    public TutorialTowerInteractableTests() => level = Level.Build(false);

    /// <summary>
    /// Each call adds another observer on the same counter, so n sums the posts of every id counted
    /// in a test.
    /// </summary>
    void Count(int id) => MessageKit.addObserver(id, () => n++);

    static void Tap(Interactable i) => Host.PressMouse(i.GetComponent<Collider>());

    static bool On(Component c, int child) => c.transform.GetChild(child).gameObject.activeSelf;

    string Task => level.TaskText.text;
    float Energy => level.Handler.Health.Get();
    string Scene => SceneManager.GetActiveScene().name;

    void Go(float seconds = 1f, bool tutorial = false)
    {
        // The flag is set before the root goes active, so the Tutorial component is already
        // enabled or disabled when the level's objects first run.
        level.Managers.GetComponent<Tutorial>().enabled = tutorial;
        level.Root.SetActive(true);
        Host.Run(seconds);
    }

    GameObject Obj(string name) => Level.Child(level.Root, name);

    T With<T>(string name, params string[] parts) where T : Component
    {
        var t = Obj(name).AddComponent<T>();
        t.gameObject.AddComponent<Collider>();
        foreach (var p in parts)
        {
            var go = Level.Child(t.gameObject, p);
            // Parts named particles and burst start hidden and all others visible, so tests can
            // watch effects switch on.
            go.SetActive(p != "particles" && p != "burst");
            Level.Set(t, p, go);
        }
        return t;
    }

    RespawnChamber Chamber() => With<RespawnChamber>("Chamber", "icon", "particles");

    Valve MakeValve() { var v = With<Valve>("Valve", "icon"); v.turnable = Obj("Wheel"); return v; }

    [Fact]
    public void TutorialRunsFromActivationToLoading()
    {
        var cloud = Obj("Cloud").AddComponent<MiraculeCloudTutorial>();
        var gun = Obj("Gun").AddComponent<TutorialGun>();
        Count(21);
        Go(10.2f, true);
        Assert.Contains("Activating avatar", level.NarratorText.text);
        Assert.Equal((1, TaskSummary.ESTABLISH_CONNECTION_WITH_AVATAR), (n, Task));
        Tap(level.Terminal);
        Host.Run(4f);
        Assert.Equal(TaskSummary.INFILTRATE, Task);
        level.Handler.Unwield.Send();
        Trigger(gun, level.Handler);
        Assert.Equal("ShockRifle", level.Player.GetComponent<vp_WeaponHandler>().CurrentWeaponName);
        Trigger(cloud, level.Handler);
        Host.Run(1.5f);
        Trigger(cloud, level.Handler, false);
        Host.Run(2f);
        Assert.Equal(0.47f, Energy, 4);
        Tap(level.Proceed);
        Host.Run(2.9f);
        // The product is 1 when both prefs are 1 and 0 if either is unset, so one assertion checks
        // both.
        Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsKeys.ACHIEVEMENT_TUTORIAL) * PlayerPrefs.GetInt("skipTutorial"));
        Assert.True(ScreenFader.Instance.GetComponent<UnityEngine.UI.Image>().color.a > 0.7f);
        Host.Run(0.2f);
        Assert.Equal("Loading", Scene);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ProceedOnlyHintsBeforeTheHack()
    {
        string shown = null;
        MessageKit<string>.addObserver(Events.CenterText, t => shown = t);
        Go(0.1f, true);
        Tap(level.Proceed);
        Host.Run(4f);
        Assert.Equal(("Recalibrate access terminal to continue", "Level"), (shown, Scene));
        Assert.False(PlayerPrefs.HasKey("skipTutorial"));
    }

    TransmissionPowerGenerator[] Tower(int count)
    {
        // Adds a tower and count generator children, each tagged Radar, with its parts wired and a
        // rotating hologram; n then counts posts of message 9.
        Obj("Tower").AddComponent<TransmissionTower>();
        Count(9);
        return Enumerable.Range(0, count).Select(i =>
        {
            var g = With<TransmissionPowerGenerator>("Generator", "particles", "interactionIcon", "miracules", "burst");
            g.tag = "Radar";
            Level.Child(g.gameObject, "Hologram").AddComponent<RotateHologram>();
            return g;
        }).ToArray();
    }

    [Fact]
    public void DestroyedGeneratorsAreCounted()
    {
        var all = Tower(5);
        Go();
        MessageKit.post(14);
        Assert.Equal("Destroy MIRA-cule satellite generators: 0/3", Task);
        var shown = all.Where(g => g.gameObject.activeSelf).ToArray();
        shown[0].Die();
        Assert.Equal("Destroy MIRA-cule satellite generators: 1/3", Task);
        Assert.False(On(shown[0], 1));
        Host.Run(2f);
        Assert.Contains("Prime, you're going to kill us all.", level.LogText.text);
        shown[1].Die();
        shown[2].Die();
        Assert.Equal((1, TaskSummary.FIND_AND_DESTROY_MIRA), (n, Task));
        Object.Destroy(Object.FindObjectOfType<TransmissionTower>().gameObject);
        MessageKit.post(14); // a destroyed tower no longer answers
        Assert.Equal(TaskSummary.FIND_AND_DESTROY_MIRA, Task);
    }

    [Fact]
    public void ThreeDistinctShownThirdEndsOnce()
    {
        // Sixteen seeds, each on a reset host and new level, check that activation always shows
        // exactly three of four generators; the seed is set after Tower and before Go, where the
        // choice is made.
        for (int seed = 0; seed < 16; seed++)
        {
            Host.Reset();
            level = Level.Build(false);
            var all = Tower(4);
            Random.InitState(seed);
            Go(0.02f);
            Assert.Equal(3, all.Count(g => g.gameObject.activeSelf));
        }
        // State now comes from the last seed; four destroyed posts, one more than needed, must
        // post message 9 only once.
        for (int i = 0; i < 4; i++) MessageKit.post(PlayerMessages.TransmissionGeneratorDestroyed);
        Assert.Equal((1, TaskSummary.FIND_AND_DESTROY_MIRA), (n, Task));
    }

    [Theory, InlineData(false), InlineData(true)]
    public void CountdownRunsUnlessCancelled(bool cancel)
    {
        var countdown = level.CountdownLabel.GetComponent<Countdown>();
        var audio = countdown.GetComponent<AudioSource>();
        countdown.countdownTime = 63f;
        Count(23);
        level.Root.SetActive(true);
        Host.Run(2.5f, 0.25f);
        Assert.Equal(("01:00:75", true, 2), (level.CountdownLabel.text, audio.isPlaying, audio.OneShots.Count));
        if (cancel) countdown.CancelCountdown();
        // 61 more seconds carries past the 63 s total: uncancelled, message 23 is posted once and
        // the label stays enabled; cancelled, nothing is posted and the label is disabled.
        Host.Run(61f, 0.25f);
        Assert.Equal((cancel ? 0 : 1, !cancel), (n, level.CountdownLabel.enabled));
    }

    [Fact]
    public void ChamberValveAndRedPanelWork()
    {
        var chamber = Chamber();
        chamber.transform.position = Vector3.forward;
        var valve = MakeValve();
        var panel = With<RedAreaAccessControl>("Panel");
        var door = Obj("RedDoor").AddComponent<Collider>();
        door.enabled = false;
        Level.Set(panel, "redDoor", door);
        Count(GlobalMessages.WaterPoweredOff);
        Go();
        Tap(panel);
        Assert.True(Keyboard.Instance.IsOpen() && door.enabled && !panel.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Keyboard.Instance.CloseWindow();
        Assert.Equal((1f, CursorLockMode.Locked), (Time.timeScale, Cursor.lockState));
        Tap(chamber);
        Tap(valve);
        Host.Run(1.1f);
        Assert.Equal(0.29f, Energy, 4);
        Assert.Equal((true, 1), (On(chamber, 1), n));
        // 0.7071 is sin 45°, the quaternion z of a 90-degree turn about the z axis.
        Assert.Equal(0.7071f, valve.turnable.transform.rotation.z, 4);
        level.Handler.Health.Set(0f);
        Host.Run(0.1f);
        Assert.Equal((chamber.transform.position, 1f), (level.Player.transform.position, Energy));
    }

    [Theory, InlineData(0), InlineData(1), InlineData(2), InlineData(3)]
    public void TerminalValveChamberAndExitWorkOnce(int which)
    {
        // which picks terminal, valve, chamber or proceed; 22, WaterPoweredOff and every centre
        // text all bump n, and beeps are added, so a total of 1 means two taps produced exactly
        // one effect.
        Interactable it = new Interactable[] { level.Terminal, MakeValve(), Chamber(), level.Proceed }[which];
        Count(22);
        Count(GlobalMessages.WaterPoweredOff);
        MessageKit<string>.addObserver(Events.CenterText, t => n++);
        Go();
        // Proceed needs the terminal tapped first; n is reset so that tap's effects are not
        // counted.
        if (which == 3) { Tap(level.Terminal); n = 0; }
        Tap(it);
        Host.Run(1.5f);
        Tap(it);
        Host.Run(0.6f);
        Assert.Equal(1, n + DarkTonic.MasterAudio.MasterAudio.Played.Count(p => p.VariationName == "beep"));
        Assert.False(On(it, 0));
    }

    [Fact]
    public void ChamberRefusedWithoutEnergy()
    {
        var chamber = Chamber();
        Obj("Energy").AddComponent<EnergyManager>().currentEnergy = 0.15f;
        Go(0.1f);
        Tap(chamber);
        Host.Run(1f);
        Assert.Contains("Not enough energy.", level.NarratorText.text);
        Assert.Equal(0.14f, Energy, 4);
        Assert.True(On(chamber, 0) && !On(chamber, 1));
        // At 0.5 energy the next tap turns the chamber's child 1 on at once, without the host
        // running.
        level.Handler.Health.Set(0.5f);
        Tap(chamber);
        Assert.True(On(chamber, 1));
    }
}
