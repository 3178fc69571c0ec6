/*
 * Drives a built level frame by frame to check cloaking, the fog flash on hits, the turret and two
 * bullets. Start builds the level inactive, lets a callback add objects, activates it, records
 * center text and steps once. Every test except the receded-bullet one calls Start before reading
 * level. Turret wires private fields by name before activation, and Spawn runs a bullet for one
 * frame.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using Prime31.MessageKit;
using UnityEngine;
using Xunit;

public class CloakTurretBulletTests : GameTest
{
    Level level;
    List<string> center = new List<string>();
    TurretDetectionCollider range;
    GameObject alert, sparks, tur;
    MeshRenderer mesh;
    Material wreck = new Material();
    /// <summary>
    /// Fog compares these 0–255 colours within 0.01.
    /// </summary>
    static readonly Color Normal = C(29, 34, 45), Cloaked = C(50, 80, 150), Hit = C(200, 100, 100);

    static Color C(float r, float g, float b) => new Color(r / 255f, g / 255f, b / 255f);

    /// <summary>
    /// The callback runs while Root is inactive, so whatever it adds is set up before the level
    /// starts.
    /// </summary>
    void Start(System.Action<Level> add = null)
    {
        level = Level.Build(false);
        add?.Invoke(level);
        level.Root.SetActive(true);
        MessageKit<string>.addObserver(Events.CenterText, center.Add);
        Host.Step();
    }

    void Cloak() => level.Managers.SendMessage("CloakButton");
    bool Cloaking => level.Handler.Cloak.Active;
    float Energy => level.Handler.Health.Get();
    string Weapon => level.Player.GetComponent<vp_WeaponHandler>().CurrentWeaponName;
    static bool Played(string v) => MasterAudio.Played.Any(p => p.VariationName == v);
    static void PostHit() => MessageKit<float>.post((int)EventID.HIT_THIRD_PERSON, 0.1f);
    static void Peak() { Host.Step(1 / 12f); Host.Step(0.01f); } // shown a frame after

    /// <summary>
    /// Checks that the global falloff colour equals the camera background and matches c in red,
    /// green and blue within 0.01, with alpha ignored. It also checks the factor to three decimals.
    /// </summary>
    static void Fog(Color c, float factor)
    {
        Color g = Shader.GetGlobalColor("_FalloffColor");
        Assert.Equal(g, Camera.main.backgroundColor);
        Assert.Equal(new[] { c.r, c.g, c.b }, new[] { g.r, g.g, g.b }, (x, y) => Mathf.Abs(x - y) < 0.01f);
        Assert.Equal(factor, Shader.GetGlobalFloat("_FalloffFactor"), 3);
    }

    /// <summary>
    /// The set callback runs while the object is inactive, and one step then gives the component
    /// its first frame. Assert.False on the result relies on a destroyed object converting to
    /// false, so it checks that the bullet removed itself.
    /// </summary>
    static GameObject Spawn<T>(System.Action<T> set = null) where T : Component
    {
        var go = new GameObject();
        go.SetActive(false);
        T b = go.AddComponent<T>(); set?.Invoke(b);
        go.SetActive(true);
        Host.Step();
        return go;
    }

    void Aim(GameObject go) => level.Camera.transform.LookAt(go.transform);

    /// <summary>
    /// Sparks start inactive so that turning them on can be seen.
    /// </summary>
    void Turret(Level l)
    {
        var go = tur = Level.Child(l.Root, "Turret");
        go.transform.position = new Vector3(0, 0, 10);
        var ctl = go.AddComponent<TurretController>();
        var dmg = go.AddComponent<TurretDamageHandler>();
        alert = Level.Child(go, "Alert");
        (sparks = Level.Child(go, "Sparks")).SetActive(false);
        mesh = go.AddComponent<MeshRenderer>();
        foreach (var (f, v) in new (string, object)[] { ("turretController", ctl), ("alertIndicator", alert), ("turretDestroyedMaterial", wreck),
            ("turretMeshRenderers", new[] { mesh }), ("sparks", sparks), ("burst", Level.Child(go, "Burst")), ("coll", go.AddComponent<Collider>()) })
            Level.Set(dmg, f, v);
        range = Level.Child(go, "Range").AddComponent<TurretDetectionCollider>();
        Level.Set(range, "turretControler", ctl);
    }

    [Fact]
    public void CloakButtonCloaksAndTutorialGunUncloaks()
    {
        // Cloaking costs 0.01 at once and 0.01 more by 2.5 s. The tutorial gun then ends it, and
        // the total stays at 0.02 through three more seconds.
        Start(l => Level.Child(l.Root, "Gun").AddComponent<TutorialGun>());
        float e = Energy;
        Cloak();
        Assert.True(Cloaking);
        Assert.Null(Weapon);
        Assert.Equal(0.2f, level.GunMaterial.color.a);
        Assert.Equal(e - 0.01f, Energy, 4);
        Host.Run(2.5f);
        Assert.Equal(e - 0.02f, Energy, 4);
        Trigger(Object.FindObjectOfType<TutorialGun>(), level.Handler);
        Assert.False(Cloaking);
        Assert.Equal("ShockRifle", Weapon);
        Assert.Equal(new[] { "Cloacking activated", "Cloacking deactivated" }, center);
        Assert.Equal(2, PlayerPrefs.GetInt(PlayerPrefsKeys.STATS_TIME_IN_CLOAK_MODE));
        Host.Run(3f);
        Assert.Equal(e - 0.02f, Energy, 4);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CloakStaysOnAndOffForAtLeastASecond()
    {
        Start();
        // In each pass the press at 0.5 s must change nothing and the press 0.6 s later must flip
        // the state. The second pass starts at the moment cloak went off, so its first press is
        // ignored too.
        foreach (bool on in new[] { true, false })
        {
            Cloak(); Host.Run(0.5f); Cloak();
            Assert.Equal(on, Cloaking);
            Host.Run(0.6f); Cloak();
            Assert.Equal(!on, Cloaking);
        }
    }

    [Fact]
    public void CloakEndsWhenEnergyRunsOut()
    {
        Start();
        // With 0.025 energy, less the 0.01 start cost, cloak must hold past 2 s but not reach 3.1
        // s.
        level.Handler.Health.Set(0.025f);
        Cloak();
        Host.Run(2f);
        Assert.True(Cloaking);
        Host.Run(1.1f);
        Assert.False(Cloaking);
        Assert.Equal("Not enough energy", center.Last());
        Assert.True(Played("Fail"));
    }

    [Fact]
    public void FogFlashesOnAHitAndSettlesBack()
    {
        Start();
        Fog(Normal, 0.1f);
        PostHit(); Peak();
        Fog(Hit, 0.12f);
        Host.Run(0.2f);
        Fog(Normal, 0.1f);
    }

    [Fact]
    public void AHitDuringAFlashIsIgnored()
    {
        Start();
        // The check 0.2 s after the first hit expects Normal, so this second hit, 0.1 s into the
        // flash, must not restart it.
        PostHit(); Host.Run(0.1f);
        PostHit(); Host.Run(0.1f);
        Fog(Normal, 0.1f);
    }

    [Fact]
    public void FadeOutBeatsHitAndHitBeatsCloak()
    {
        Start();
        // Cloak gives Cloaked at 0.15 and a hit overrides it. After fade-out a hit shows only
        // black at 0.3.
        Cloak(); Host.Run(1.1f);
        Fog(Cloaked, 0.15f);
        PostHit(); Peak();
        Fog(Hit, 0.12f);
        MessageKit.post((int)EventID.RESPAWN_FADE_OUT);
        Host.Run(5.1f);
        PostHit(); Peak();
        Fog(Color.black, 0.3f);
    }

    [Fact]
    public void TurretShootsUntilShotDownAndCountsOnce()
    {
        int posts = 0;
        Start(Turret);
        // Posts and the stat must both stay at 1 after the second bullet, and the second range
        // entry must cost nothing.
        MessageKit.addObserver(PlayerMessages.TurretDestroyed, () => posts++);
        float e = Energy;
        Trigger(range, level.Handler);
        Assert.Equal(e - 0.1f, Energy, 4);
        Assert.True(Played("Shot"));
        Aim(tur);
        for (int i = 0; i < 2; i++)
        {
            Spawn<vp_TargetedBullet>();
            Assert.Equal(1, posts);
            Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsKeys.STATS_TURRETS_DESTROYED));
        }
        Assert.False(alert.activeSelf);
        Assert.True(sparks.activeSelf);
        Assert.Same(wreck, mesh.material);
        Assert.True(level.Handler.CameraEarthQuake.Active);
        Assert.True(Played("Explosion"));
        Trigger(range, level.Handler);
        Assert.Equal(e - 0.1f, Energy, 4);
    }

    [Fact]
    public void ACloakedPlayerEntersTurretRangeUnseen()
    {
        Start(Turret);
        float e = Energy;
        // While cloaked, entry costs only the 0.01 cloak charge, not the 0.1 shot.
        Cloak();
        Trigger(range, level.Handler);
        Assert.Equal(e - 0.01f, Energy, 4);
    }

    [Fact]
    public void RecededBulletHitsWhatItSpawnedInsideOf()
    {
        // Needs no level: the bullet spawns at the origin inside the target's collider, and 0.25
        // damage leaves 0.75.
        var target = new GameObject("Target");
        target.transform.position = new Vector3(0, 0, 0.2f);
        target.AddComponent<Collider>();
        var health = target.AddComponent<vp_DamageHandler>();
        Assert.False(Spawn<vp_RecededBullet>(b => b.Damage = 0.25f));
        Assert.Equal(0.75f, health.CurrentHealth);
    }

    [Fact]
    public void TargetedBulletHitsWhatThePlayerAimsAtOrMisses()
    {
        Start();
        // Health 0 adds no damage handler, so the wall only blocks.
        GameObject Put(Vector3 p, float health)
        {
            var go = new GameObject();
            go.transform.position = p;
            go.AddComponent<Collider>();
            if (health > 0) go.AddComponent<vp_DamageHandler>().CurrentHealth = health;
            return go;
        }
        GameObject c = Put(new Vector3(0, 0, 5), 3), d = Put(new Vector3(5, 0, 0), 1), wall = Put(new Vector3(-5, 0, 0), 0);
        // Two bullets take c from 3 to 1, and one takes d from 1 to 0 and deactivates it. Shots at
        // the wall or straight up leave no bullet behind.
        Aim(c);
        Spawn<vp_TargetedBullet>();
        Spawn<vp_TargetedBullet>();
        Aim(d);
        Spawn<vp_TargetedBullet>();
        Assert.Equal((1f, 0f, false), (c.GetComponent<vp_DamageHandler>().CurrentHealth, d.GetComponent<vp_DamageHandler>().CurrentHealth, d.activeSelf));
        Aim(wall);
        Assert.False(Spawn<vp_TargetedBullet>());
        level.Camera.transform.rotation = Quaternion.Euler(-90, 0, 0);
        Assert.False(Spawn<vp_TargetedBullet>());
        Assert.Empty(Host.Errors);
    }
}
