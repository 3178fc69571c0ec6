/*
 * Checks hazards, small visual behaviours and helpers on the tutorial level. Root builds the level
 * on first use and leaves it inactive, so components attached through Add or Level.Child are
 * configured before Go activates it. Enter sends the player's trigger entry, or its exit when
 * enter is false. Effects are read back from MasterAudio, shader globals, materials and
 * Time.timeScale.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using Prime31.MessageKit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HazardsVisualsHelpersTests : GameTest
{
    Level level;

    // The tutorial level, inactive until Go.
    GameObject Root => (level ??= Level.Build(false)).Root;
    T Add<T>(string name) where T : Component => Level.Child(Root, name).AddComponent<T>();
    void Go() => Root.SetActive(true);
    float Energy => level.Handler.Health.Get();
    void Enter(Component c, bool enter = true) => Trigger(c, level.Player.transform, enter);

    [Fact]
    public void CloudHurtsEachSecondInsideStopsOnLeavingAndTauntsAtMostTwice()
    {
        var cloud = Add<MiraculeCloud>("Cloud");
        // The long leak interval keeps the player's own energy leak out of the count.
        Level.Set(level.Player.GetComponent<LeakEnergy>(), "leakInterval", 1000f);
        Go(); Host.Step();
        float e = Energy;
        // The increment part sends the exit, so each visit lasts 2.5 s and ends by leaving. A
        // total of 0.09 over three visits of three hits each is 0.01 a hit.
        for (int i = 0; i < 3; i++, Enter(cloud, false))
        {
            Host.Run(62f, 0.1f); // a minute of narrator silence
            Enter(cloud); Host.Run(2.5f);
        }
        Assert.Equal(e - 0.09f, Energy, 4); // three hits a visit
        Assert.Equal("JarvisActivatingAvatar MiraYourBody MiraHumans", string.Join(" ", MasterAudio.Played.Select(s => s.VariationName)));
    }

    [Fact]
    public void TrapDamagesSlowsTimeAndGivesItBack()
    {
        var barrel = Add<vp_DamageHandler>("Barrel");
        barrel.MaxHealth = 100f;
        var trap = Add<ExplosiveTrapBulletTime>("Trap");
        trap.objectToExplode = barrel.gameObject;
        Go(); Enter(trap);
        // A barrel with 100 max health loses 10 on entry, and time slows below 0.2 by 0.5 s and
        // returns to 1 by 3.5 s.
        Assert.Equal(90f, barrel.CurrentHealth);
        Host.Run(0.5f); Assert.True(Time.timeScale < 0.2f);
        Host.Run(3f); Assert.Equal(1f, Time.timeScale);
        // Pausing from the menu afterwards must still give 0, so the trap no longer controls time.
        MenuManager.Instance.MainMenuButton(); Host.Run(1f);
        Assert.Equal(0f, Time.timeScale); // the menu still pauses
    }

    [Fact]
    public void SoundTriggerPlaysOnEntryAndStops()
    {
        var sound = Add<PlaySoundWhenTriggered>("Speaker");
        Level.Set(sound, "groupName", "Ambient");
        Level.Set(sound, "variationName", "Hum");
        Go(); Enter(sound);
        var s = MasterAudio.Playing.Single();
        Assert.Equal(("Ambient", "Hum", sound.transform), (s.GroupName, s.VariationName, s.SourceTransform));
        sound.StopSound();
        Assert.Equal((0, false), (MasterAudio.Playing.Count, sound.gameObject.activeSelf));
    }

    [Theory, InlineData(false, false), InlineData(true, false), InlineData(false, true)]
    public void BlackoutTurnsTheLaserOnOnceAndNeverWhenDestroyed(bool destroyed, bool removed)
    {
        var laser = Add<LaserCamera>("Laser");
        var turnOn = laser.gameObject.AddComponent<TurnOnWhenBlackout>();
        Level.Set(turnOn, "laserCamera", laser);
        // Cases are plain, marked destroyed, and component removed before the message, and only
        // the plain case turns the laser on. The second blackout must never re-enable it.
        turnOn.isDestroyed = destroyed;
        laser.enabled = false; Go(); Host.Step();
        if (removed) Object.Destroy(turnOn);
        MessageKit.post(GlobalMessages.Blackout);
        Assert.Equal(!destroyed && !removed, laser.enabled);
        laser.enabled = false; MessageKit.post(GlobalMessages.Blackout);
        Assert.False(laser.enabled);
    }

    [Theory]
    [InlineData("Blink"), InlineData("Spinner"), InlineData("Billboard"), InlineData("Worldmap"), InlineData("Ray")]
    [InlineData("Teleporter"), InlineData("PC"), InlineData("Mobile"), InlineData("Platform"), InlineData("Email")]
    public void SmallVisualsShow(string name)
    {
        GameObject go = Level.Child(Root, name);
        var mesh = go.AddComponent<MeshRenderer>();
        // Every case gets a mesh and four Text children named after the email fields, which serve
        // as text, Spinner host or platform objects.
        var texts = new[] { "date", "title", "sender", "content" }.Select(f => Level.Child(go, f).AddComponent<Text>()).ToArray();
        bool Forward() => (go.transform.forward - Vector3.right).magnitude < 0.01f;
        switch (name)
        {
            case "Blink":
                // Hidden at 0.55 s and shown again at 1.05 s.
                go.AddComponent<Blink>(); Go(); Host.Run(0.55f); Assert.False(mesh.enabled);
                Host.Run(0.5f); Assert.True(mesh.enabled); break;
            case "Spinner":
                texts[0].text = "Loading"; texts[0].gameObject.AddComponent<Spinner>(); Go();
                // After 4.1 s three dots follow the word, and 0.5 s later the text is empty.
                Host.Run(4.1f); Assert.Equal("Loading. . . ", texts[0].text);
                Host.Run(0.5f); Assert.Equal("", texts[0].text); break;
            case "Billboard":
                level.Camera.transform.position = new Vector3(10, 5, 0);
                go.AddComponent<BillboardLaub>(); Go(); Host.Step(); Assert.True(Forward()); break;
            case "Worldmap":
                go.AddComponent<Worldmap>(); Go(); Host.Run(30f); Assert.True(Forward()); break;
            case "Ray":
                // Red drops from 1 to 0.6 in 0.1 s. By 0.22 s the object is destroyed, which
                // Unity's null comparison reports as true.
                mesh.material.color = Color.red; go.AddComponent<ElectricRayVanish>(); Go();
                Host.Run(0.1f); Assert.Equal(0.6f, mesh.material.color.r, 3);
                Host.Run(0.12f); Assert.True(go == null); break;
            case "Teleporter":
                go.transform.position = Vector3.up;
                // OnDrawGizmos is sent by hand, and exactly one entry must be recorded: at the
                // object's position, with 0.3 and a half-transparent light blue.
                go.AddComponent<TeleporterTargetPosition>(); Go(); go.SendMessage("OnDrawGizmos");
                Assert.Equal((go.transform.position, 0.3f, new Color(0.5f, 0.5f, 1, 0.5f)), Gizmos.Drawn.Single()); break;
            case "PC":
            case "Mobile":
                if (name == "PC") go.AddComponent<PCOnly>(); else go.AddComponent<MobileOnly>();
                Go(); Assert.Equal(name == "Mobile", go.activeSelf); break;
            case "Platform":
                var objects = go.AddComponent<PlatformDependentObjects>();
                GameObject mobile = texts[0].gameObject, pc = texts[1].gameObject;
                Level.Set(objects, "mobileObjects", new[] { mobile });
                Level.Set(objects, "pcObjects", new[] { pc });
                // The mobile object starts inactive and must be switched on, while the pc one is
                // switched off.
                mobile.SetActive(false); Go(); Host.Step();
                Assert.Equal((true, false), (mobile.activeSelf, pc.activeSelf)); break;
            case "Email":
                var email = go.AddComponent<UpdateEmailFields>();
                // Fields are set by the Text objects' names, and SetFields must write each string
                // into the Text of the same name.
                foreach (Text t in texts) Level.Set(email, t.name, t);
                Go(); email.SetFields("date", "title", "sender", "content");
                Assert.All(texts, t => Assert.Equal(t.name, t.text)); break;
        }
    }

    [Fact]
    public void MinigameColorsSkipUnknownCodesAndEndOnBlack()
    {
        var mesh = Add<MeshRenderer>("Colors");
        mesh.gameObject.AddComponent<MinigameColors>(); Go();
        MinigameColors.Instance.SetColors(new List<string> { "BLU", "XYZ", "BIO" });
        var seen = new List<Color>();
        // Samples are 1 s apart: blue, red, black, blue shows that XYZ is skipped and black closes
        // each pass.
        for (int i = 0; i < 4; i++, Host.Run(1f)) seen.Add(mesh.material.color);
        Host.Run(0.5f);
        MinigameColors.Instance.SetColors(new List<string> { "COM" }); // a new round replaces the old blinking
        // After the new round at 4.5 s the samples are green, then black, then green again at 7.1
        // s, with the old codes gone.
        for (int i = 0; i < 2; i++, Host.Run(1f)) seen.Add(mesh.material.color);
        Host.Run(0.6f);
        seen.Add(mesh.material.color);
        Assert.Equal(new[] { new Color(0, 0, 1), new Color(1, 0, 0), Color.black, new Color(0, 0, 1), new Color(0, 1, 0), Color.black, new Color(0, 1, 0) }, seen);
    }

    [Fact]
    public void HelpersWaitInRealTimeAndPrefsKeysMatchTheLevel()
    {
        PlayerPrefs.SetInt(PlayerPrefsKeys.UPGRADES_MAX_HEALTH, 1);
        PlayerPrefs.SetInt(PlayerPrefsKeys.UPGRADES_MAX_ENERGY_ON_START, 1);
        Go(); Host.Step();
        Assert.Equal(1.19f, Energy, 4); // 1.2 less one leak
        var map = MinimapManager.Instance;
        map.Toggle(); // opens and pauses the game
        // A toggle at 0.5 s is ignored while the game is paused. The toggle at 1.1 s closes the
        // map.
        Host.Run(0.5f); map.Toggle();
        Assert.True(map.IsOpen() && Time.timeScale == 0);
        Host.Run(0.6f); map.Toggle();
        Assert.False(map.IsOpen());
        // A difference of 0.00009 counts as equal and 0.0002 does not.
        Assert.Equal((true, false), (Utils.Approximately(0.5f, 0.50009f), Utils.Approximately(0.5f, 0.5002f)));
    }

    [Theory, InlineData(12f, 100f), InlineData(-3f, 0f), InlineData(2.5f, 25f)]
    public void MapClampsToItsOutputRange(float value, float mapped)
    {
        // 12 clamps to 100 and -3 to 0, while 2.5 maps linearly to 25.
        Assert.Equal(mapped, Utils.Map(value, 0f, 10f, 0f, 100f), 4);
    }
}
