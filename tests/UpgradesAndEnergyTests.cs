/*
 * Tests buying upgrades, energy payments, shots, the charger, post-game stats and settings, each
 * setting PlayerPrefs before Start. Start either loads the Menu scene and builds the upgrades UI
 * on a bare object, or builds the level. In both cases the add callback attaches components while
 * the root is inactive, then the root is activated and stepped once. It captures the player
 * handler, null in the menu, and the UpgradesManager, and collects every CenterText string in
 * texts.
 */
using System.Collections.Generic;
using System.Linq;
using Prime31.MessageKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class UpgradesAndEnergyTests : GameTest
{
    static readonly string[] Keys = { "hacker", "cheaperWeapon", "maxHealth", "maxEnergyOnStart", "upgradesFastCharger" }; // in list order
    UpgradesManager ups;
    Level level;
    vp_FPPlayerEventHandler h;
    List<string> texts = new();

    void Start(bool inMenu = false, System.Action<GameObject> add = null)
    {
        // LoadScene takes effect on the next frame, so one step is needed before the Menu scene is
        // active.
        if (inMenu) { SceneManager.LoadScene("Menu"); Host.Step(); }
        var root = inMenu ? new GameObject() : (level = Level.Build(false)).Root;
        // Components added while the root is inactive do not wake until it activates, so add can
        // set their fields first.
        root.SetActive(false);
        if (inMenu) Level.Upgrades(root);
        add?.Invoke(root);
        root.SetActive(true);
        Host.Step();
        (h, ups) = (level?.Handler, Object.FindObjectOfType<UpgradesManager>());
        MessageKit<string>.addObserver(Events.CenterText, texts.Add);
    }

    static GameObject F(Component c, string n) => Kids(c).First(g => g.name == n);
    static List<GameObject> Kids(Component c) => Enumerable.Range(0, c.transform.childCount).Select(i => c.transform.GetChild(i).gameObject).ToList();
    static bool Owned(GameObject r) => !F(r.transform, "Inactive").activeSelf;
    List<GameObject> Rows() => Kids(F(ups, "List").transform);
    T Part<T>(string name) => F(ups, name).GetComponent<T>();
    void Buy(GameObject row) { row.GetComponent<Button>().onClick.Invoke(); Part<Button>("Purchase").onClick.Invoke(); }
    /// <summary>
    /// Sets energy to 1 before firing once, so the return value is the cost of a single shot.
    /// </summary>
    float Shot() { h.Health.Set(1f); h.DepleteAmmo.Try(); return 1f - h.Health.Get(); }

    [Theory, InlineData(false), InlineData(true)]
    public void UpgradesBoughtSavedAndAppliedInLevelOnly(bool inMenu)
    {
        // 335 points buy all five upgrades and leave 0, so that is their total price.
        PlayerPrefs.SetInt("expPoints", 335);
        Start(inMenu);
        var posts = new List<int>();
        foreach (int id in new[] { 39, 40, 42 }) MessageKit.addObserver(id, () => posts.Add(id));
        ups.Show();
        Assert.Equal("Quantum hacking module", F(Rows()[0].transform, "label").GetComponent<Text>().text);
        Rows().ForEach(Buy);
        Assert.True(Rows().All(Owned) && Keys.All(k => PlayerPrefs.GetInt(k) == 1));
        Assert.Equal("0", Part<Text>("currentExpPoints").text);
        Assert.Contains("[ALREADY OWNED]", Part<Text>("longDescription").text);
        // Purchases in the menu post none of 39, 40 and 42; in the level they post 42, 40, 39 in
        // that order.
        Assert.Equal(inMenu ? new int[0] : new[] { 42, 40, 39 }, posts);
        // Left-to-right evaluation reads the energy before Shot resets it to 1.
        if (!inMenu) Assert.Equal(1.35f, h.Health.Get() + Shot(), 4); // 1.2 max energy, 0.15 a shot
    }

    [Theory, InlineData(79, false), InlineData(80, true)]
    public void PurchaseNeedsEnoughPoints(int points, bool bought)
    {
        PlayerPrefs.SetInt("expPoints", points);
        Start();
        // Row 4 is the fast charger, priced at 80: 79 points buy nothing and keep the points, 80
        // buy it and leave 0.
        Buy(Rows()[4]);
        Assert.Equal(bought, Part<Button>("Purchase").interactable);
        Assert.Equal((bought ? 1 : 0, bought ? 0 : points), (PlayerPrefs.GetInt(Keys[4]), ExpManager.Instance.GetPoints()));
    }

    [Theory, InlineData(0), InlineData(1), InlineData(2), InlineData(3), InlineData(4)]
    public void SavedUpgradeShowsAsOwned(int i)
    {
        PlayerPrefs.SetInt(Keys[i], 1);
        Start(true);
        Assert.Equal(new[] { Rows()[i] }, Rows().Where(Owned));
    }

    [Theory, InlineData(false), InlineData(true)]
    public void EnergyShotsDeathAndRespawn(bool chamber)
    {
        Start();
        Assert.Equal(0.49f, h.Health.Get(), 4); // 0.5 less the first leak
        Assert.True(h.DepleteAmmo.Try() && h.DepleteAmmo.Try());
        Assert.False(h.DepleteAmmo.Try());
        if (chamber) RespawnManager.Instance.SetNewRespawnChamber(new Vector3(5, 0, 0));
        // Energy of 0.0005 counts as death after one step and adds a respawn to the stats.
        h.Health.Set(0.0005f);
        Host.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("stats_respawn_counter"));
        // With a chamber the player reappears at x 5 with full energy and alive; without one the
        // mission-failed window opens instead.
        Assert.Equal(chamber, level.Player.transform.position.x == 5f && h.Health.Get() == 1f && !h.Dead.Active);
        Assert.Equal(!chamber, F(Object.FindObjectOfType<MissionFailedManager>(), "Window").activeSelf);
    }

    [Fact]
    public void PaymentsLeaveEnergyAndGainsStopAtMaximum()
    {
        PlayerPrefs.SetInt("maxHealth", 1);
        Start();
        h.Health.Set(0.5f);
        // From 0.5, payments leaving 0.0005 or overdrawing are refused, while one leaving 0.002
        // goes through.
        Assert.False(h.CanPayByHealth.Try(0.4995f) || h.PayByHealth.Try(0.4995f) || h.PayByHealth.Try(0.6f));
        Assert.True(h.CanPayByHealth.Try(0.498f) && h.PayByHealth.Try(0.498f));
        Assert.Equal(0.002f, h.Health.Get(), 4);
        h.Health.Set(1.1f);
        // With maxHealth owned the maximum is 1.2: earning 0.3 from 1.1 stops there, further
        // earning is refused, and only one Fully charged text appears.
        Assert.True(h.EarnHealth.Try(0.3f));
        Assert.Equal(1.2f, h.Health.Get(), 4);
        Assert.False(h.EarnHealth.Try(0.3f) || h.CanEarnHealth.Try(0.1f));
        Assert.Equal(new[] { "Fully charged" }, texts);
    }

    [Theory, InlineData(0, 0), InlineData(1, 0), InlineData(1, 1)]
    public void WeaponUpgradesEachTakeOffAShot(int cheaper, int efficient)
    {
        PlayerPrefs.SetInt("cheaperWeapon", cheaper);
        PlayerPrefs.SetInt("boost_efficient_weapon", efficient);
        Start();
        // Whatever the two prefs, after posts of 40 and 41 twice each a shot costs 0.1.
        foreach (int id in new[] { 40, 41, 40, 41 }) MessageKit.post(id);
        Assert.Equal(0.1f, Shot(), 4);
    }

    [Theory, InlineData(0), InlineData(1)]
    public void ChargerChargesOnlyHackers(int hacker)
    {
        PlayerPrefs.SetInt("hacker", hacker);
        TextMesh txt = null;
        Start(add: r => Level.Set((txt = Level.Child(r, "Charger").AddComponent<TextMesh>()).gameObject.AddComponent<Charger>(), "txt", txt));
        Trigger(txt, level.Player.transform);
        Host.Run(0.6f);
        // Standing on the charger for 0.6 s adds 0.2 and shows 48/50 for a hacker; others gain
        // nothing, see no text and get one Access denied message.
        Assert.Equal(0.49f + 0.2f * hacker, h.Health.Get(), 4);
        Assert.Equal(hacker == 1 ? "48/50" : null, txt.text);
        Assert.Equal(1 - hacker, texts.Count(t => t.StartsWith("Access denied.")));
    }

    [Theory, InlineData(true), InlineData(false)]
    public void PostGameStatsWriteAndReward(bool isWin)
    {
        foreach (var (k, v) in new[] { ("cameras_destroyed", 2), ("turrets_destroyed", 1), ("respawn_counter", 6), ("keycards_collected", 4), ("time_in_cloak_mode", 125), ("total_time", 3599) })
            PlayerPrefs.SetInt("stats_" + k, v);
        var text = new GameObject().AddComponent<Text>();
        Level.Set(text.gameObject.AddComponent<PostGameStats>(), "isWin", isWin);
        Host.Step();
        // Cameras and turrets sum to 3, 125 s shows as 2:05 and 3599 as 59:59, and only a win adds
        // the 50 reward line, points and the finished achievement.
        Assert.Equal("Cameras and turrets destroyed: 3\nBatteries collected: 0\nRespawn: 6\nNanocoins collected: 20\nTime spent in a cloak mode: 2:05\nTotal time: 59:59" + (isWin ? "\n\nGame completion nanocoin reward: 50" : ""), text.text);
        Assert.Equal(isWin ? 50 : 0, ExpManager.Instance.GetPoints());
        Assert.Equal(isWin ? 1 : 0, PlayerPrefs.GetInt("ACHIEVEMENT_GAME_FINISHED"));
    }

    [Theory, InlineData(false, 2, 3.5f), InlineData(true, 0, 1.5f)]
    public void SettingsLoadSavedOrDefault(bool saved, int quality, float sens)
    {
        if (saved) { PlayerPrefs.SetInt("quality", quality); PlayerPrefs.SetFloat("sensitivity", sens); }
        // Quality starts at 5, so loading must change it to the saved value or to the default 2,
        // with sensitivity 3.5.
        QualitySettings.SetQualityLevel(5);
        QualitySettingsButtons buttons = null; Dropdown dropdown = null;
        Start(add: r => Level.Set(buttons = Level.Child(r, "Quality").AddComponent<QualitySettingsButtons>(), "dropdown", dropdown = buttons.gameObject.AddComponent<Dropdown>()));
        Assert.Equal((quality, quality), (QualitySettings.GetQualityLevel(), dropdown.value));
        Assert.Equal(new Vector2(sens, sens), level.Player.GetComponent<vp_FPInput>().DefaultState["MouseLookSensitivity"]);
        buttons.SetLevel(4);
        Assert.Equal((4, 4), (PlayerPrefs.GetInt("quality"), QualitySettings.GetQualityLevel()));
    }
}
