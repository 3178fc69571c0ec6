/*
 * Drives narration playback, the pause windows and each exit that loads another scene on a built
 * level. Narrate swaps the queue's speaker gradients for fixed-colour ones before the level
 * activates, then queues the given lines; tests advance the host and read what the narrator shows.
 * Shown reads a window's first child, using UpgradesScreen for the upgrades manager. Call runs a
 * public parameterless method by reflection, so windows of unrelated types share one loop.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WindowsAndNarrationTests : GameTest
{
    private Level level;

    // The tutorial level once its Starts have run.
    private void Start()
    {
        level = Level.Build();
        Host.Run(1.5f);
    }

    // No tutorial line; mira red, jarvis cyan; the first line plays at 1.02 s.
    private void Narrate(params string[][] lines)
    {
        level = Level.Build(false);
        var queue = level.Managers.GetComponent<MyQueue>();
        Object.Destroy(level.Managers.GetComponent<Tutorial>());
        foreach (var (field, color) in new[] { ("miraGradient", Color.red), ("jarvisGradient", Color.cyan) })
        {
            var gradient = level.NarratorText.gameObject.AddComponent<LorraNex.Gradient>();
            Level.Set(gradient, "color", color);
            Level.Set(queue, field, gradient);
        }
        level.Root.SetActive(true);
        Host.Step();
        System.Array.ForEach(lines, queue.addToQueue);
    }

    private static bool Shown(Component w) => (w is UpgradesManager ? LorraNex.UpgradesScreen.Instance : w).transform.GetChild(0).gameObject.activeSelf;
    /// <summary>
    /// Returns null while the narrator text is hidden, so tests can tell a closed window from an
    /// empty one.
    /// </summary>
    private string Narration => level.NarratorText.gameObject.activeSelf ? level.NarratorText.text.Trim() : null;
    /// <summary>
    /// GetMethod finds a public method by name and Invoke returns its result boxed, which is how
    /// IsOpen is read as a bool.
    /// </summary>
    private static object Call(object o, string method) => o.GetType().GetMethod(method).Invoke(o, null);

    [Fact]
    public void QueuedLinesPlayInTurnWithSoundTintAndLog()
    {
        Narrate(Narrator.MIRA_YOUR_BODY, Narrator.JARVIS_NOT_ENOUGH_ENERGY);
        // At 0.4 s nothing is shown; by 1.6 s the first line is up with one sound played.
        Host.Run(0.4f);
        Assert.Null(Narration);
        Host.Run(1.2f);
        Assert.Equal("Your body makes you weak, Prime.", Narration);
        Assert.Equal(Color.red, level.NarratorText.color);
        Assert.Single(MasterAudio.Played);
        Host.Run(2f);
        Assert.Null(Narration);
        // The second line appears only after the first has closed, and both are logged with their
        // speaker.
        Host.Run(3f);
        Assert.Equal("Not enough energy.", Narration);
        Assert.Equal(Color.cyan, level.NarratorText.color);
        Assert.Equal("MIRA: Your body makes you weak, Prime.\nJARVIS: Not enough energy.\n", level.LogText.text);
        Assert.Equal(new[] { "MiraYourBody", "NotEnoughEnergy" }, MasterAudio.Played.Select(s => s.VariationName));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(false, 3.52f)]
    [InlineData(true, 11.52f)]
    public void ShortLinesCloseAfter2sLongOnesWhenScrolled(bool isLong, float closesAt)
    {
        Narrate(isLong ? Narrator.JARVIS_ESTABLISHING : Narrator.JARVIS_NOT_ENOUGH_ENERGY);
        var scroll = level.NarratorText.transform.parent.GetComponent<ScrollRect>();
        // Checked 0.2 s before closesAt: still open, with a long line scrolled to the bottom and a
        // short one at the top; 0.1 s after, it is closed, the scroll is reset and the animator
        // got open then close.
        Host.Run(closesAt - 0.2f);
        Assert.NotNull(Narration);
        Assert.InRange(scroll.verticalNormalizedPosition, isLong ? 0f : 1f, isLong ? 0.05f : 1f);
        Host.Run(0.3f);
        Assert.Null(Narration);
        Assert.Equal(1f, scroll.verticalNormalizedPosition);
        Assert.Equal(new[] { "OpenNarrationWindow", "CloseNarrationWindow" }, scroll.GetComponent<Animator>().Triggers);
    }

    [Fact]
    public void AnEntryWithNoSoundNameHoldsTheQueue()
    {
        Narrate(Narrator.JARVIS_HACK_BEFORE_TELEPORT, Narrator.JARVIS_NOT_ENOUGH_ENERGY);
        // The first entry logs one error and stops the queue, so neither line plays a sound or
        // reaches the log.
        Host.Run(10f);
        Assert.Single(Host.Errors);
        Assert.Empty(MasterAudio.Played);
        Assert.Empty(level.LogText.text);
    }

    [Theory]
    [InlineData("OnApplicationFocus", false)]
    [InlineData("OnApplicationPause", true)]
    public void LosingTheAppOpensTheMenuItsButtonCloses(string message, bool arg)
    {
        Start();
        var menu = MenuManager.Instance;
        var states = level.Player.GetComponent<vp_FPController>().ActiveStates;
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // Losing focus or pausing opens the menu, stops time, frees the cursor and freezes the
        // player; the main menu button undoes all of it.
        level.Managers.SendMessage(message, arg);
        Assert.True(menu.IsOpen() && Shown(menu));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Contains("Freeze", states);

        menu.MainMenuButton();
        Assert.False(menu.IsOpen() || Shown(menu));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.Empty(states);
    }

    [Theory]
    [InlineData(typeof(MissionFailedManager), "Quit", "Menu")]
    [InlineData(typeof(MissionFailedManager), "Restart", "Loading")]
    [InlineData(typeof(QuitToMenuConfirmation), "Quit", "Menu")]
    [InlineData(typeof(GameOver), "LoadScene", "Loading")]
    [InlineData(typeof(GameOver), "BackToMenu", "Menu")]
    [InlineData(typeof(QuitGameAndBackToMenu), "LoadMenu", "Menu")]
    [InlineData(typeof(PostGameStats), "LoadMenu", "Menu")]
    [InlineData(typeof(WaitForESC), null, "Menu")]
    public void EachExitLoadsItsScene(System.Type type, string exit, string scene)
    {
        Start();
        var go = new GameObject();
        go.AddComponent<Text>();
        // GameOver, QuitGameAndBackToMenu, PostGameStats and WaitForESC share a new object with a
        // Text; the other two are the level's singletons.
        Component[] all = { go.AddComponent<GameOver>(), go.AddComponent<QuitGameAndBackToMenu>(), go.AddComponent<PostGameStats>(),
            go.AddComponent<WaitForESC>(), MissionFailedManager.Instance, QuitToMenuConfirmation.Instance };
        Host.Step();
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Component target = all.First(type.IsInstanceOfType);
        // Singleton windows are shown and given 1.1 s before their exit is called; a null exit
        // presses Escape instead.
        if (target.gameObject != go)
        {
            Call(target, "Show");
            Host.Run(1.1f);
        }
        if (exit == null) Host.PressKey(KeyCode.Escape);
        else Call(target, exit);
        Host.Step();
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OpeningAnyWindowClosesTheOneOpenAndEachClosesBackToPlay()
    {
        Start();
        Component[] windows = { MenuManager.Instance, MinimapManager.Instance, QuitToMenuConfirmation.Instance, LogManager.Instance,
            OptionsManager.Instance, StoryScraps.Instance, InboxManager.Instance, Keyboard.Instance, LairdsComputer.Instance,
            ShowHackingPanel.Instance, TasksManager.Instance, UpgradesManager.Instance, MissionFailedManager.Instance };
        // The first loop shows and closes every window but the mission-failed one, each returning
        // to running time and a locked cursor.
        foreach (Component w in windows.SkipLast(1))
        {
            Call(w, "Show");
            Call(w, "CloseWindow");
            Assert.False((bool)Call(w, "IsOpen") || Shown(w));
            Assert.Equal((1f, CursorLockMode.Locked), (Time.timeScale, Cursor.lockState));
        }
        // The second loop shows each window in turn, mission-failed last, and expects only that
        // window open.
        foreach (Component w in windows)
        {
            Call(w, "Show");
            Assert.Equal(new[] { w }, windows.Where(x => (bool)Call(x, "IsOpen") || Shown(x)));
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MissionFailedWinsOverTheOtherWindows()
    {
        Start();
        MissionFailedManager.Instance.Show();
        // Mission-failed does not stop time at once; after 2 s it has, and later focus loss, pause
        // and the log window neither open the menu nor play a sound.
        Assert.Equal(1f, Time.timeScale);
        Host.Run(2f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        int sounds = MasterAudio.Played.Count;
        level.Managers.SendMessage("OnApplicationFocus", false);
        level.Managers.SendMessage("OnApplicationPause", true);
        Assert.False(MenuManager.Instance.IsOpen());
        LogManager.Instance.Show();
        Assert.Equal(sounds, MasterAudio.Played.Count);
    }

    [Fact]
    public void MinimapIgnoresTogglesForOneRealSecond()
    {
        Start();
        var map = MinimapManager.Instance;
        // Only a toggle more than one real second after the last accepted one counts: the map
        // opens at 0, the toggles at 0 and 0.9 s are ignored, the one at 1.1 s closes it and the
        // next is ignored.
        map.Toggle();
        map.Toggle();
        Host.Run(0.9f);
        map.Toggle();
        Assert.True(map.IsOpen() && Shown(map));
        Assert.Equal(0f, Time.timeScale);
        Host.Run(0.2f);
        map.Toggle();
        map.Toggle();
        Assert.False(map.IsOpen() || Shown(map));
        Assert.Equal(1f, Time.timeScale);
        Host.Run(1.1f);
        // A toggle after another 1.1 s opens the map again, and a Minimap object must then exist.
        map.Toggle();
        Assert.NotNull(Object.FindObjectOfType<Minimap>());
    }
}
