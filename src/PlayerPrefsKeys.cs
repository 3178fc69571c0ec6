/// <summary>
/// Collects the string keys for saved settings, upgrades, boosts, statistics, the quality level and
/// achievement flags, grouped by topic. Every reader and writer of a value must go through the same
/// constant. Changing a string here leaves anything saved under the old key unread. The strings are
/// the real identifiers, and they do not always follow the constant names.
/// </summary>
public static class PlayerPrefsKeys
{
    public const string SKIP_TUTORIAL = "skipTutorial";
    public const string SKIP_INTRO = "skipIntro";
    public const string EXP_POINTS = "expPoints";

    public const string MUSIC_VOLUME = "musicVolume";
    public const string FX_VOLUME = "fxVolume";
    public const string BRIGHTNESS = "brightness";
    public const string SENSITIVITY = "sensitivity";

    /// <summary>
    /// Only the fast-charger value carries an upgrades prefix; the other upgrade values leave it
    /// out.
    /// </summary>
    public const string UPGRADES_FAST_CHARGER = "upgradesFastCharger";
    public const string UPGRADES_MAX_ENERGY_ON_START = "maxEnergyOnStart";
    public const string UPGRADES_CHEAPER_WEAPON = "cheaperWeapon";
    public const string UPGRADES_MAX_HEALTH = "maxHealth";
    public const string UPGRADES_HACKER = "hacker";

    /// <summary>
    /// Boost and statistics values use snake_case, unlike the camelCase setting keys above.
    /// </summary>
    public const string BOOST_MOVEMENT_SPEED = "boost_movement_speed";
    public const string BOOST_EFFICIENT_WEAPON = "boost_efficient_weapon";

    public const string STATS_CAMERAS_DESTROYED = "stats_cameras_destroyed";
    public const string STATS_BATTERIES_COLLECTED = "stats_batteries_collected";
    public const string STATS_KEYCARDS_COLLECTED = "stats_keycards_collected";
    public const string STATS_TIME_IN_CLOAK_MODE = "stats_time_in_cloak_mode";
    public const string STATS_TOTAL_TIME = "stats_total_time";
    public const string STATS_TURRETS_DESTROYED = "stats_turrets_destroyed";
    public const string STATS_RESPAWN_COUNTER = "stats_respawn_counter";

    public const string QUALITY = "quality";

    /// <summary>
    /// Achievement values are upper case and repeat their constant names.
    /// </summary>
    public const string ACHIEVEMENT_TUTORIAL = "ACHIEVEMENT_TUTORIAL";
    public const string ACHIEVEMENT_SPRINTER = "ACHIEVEMENT_SPRINTER ";
    public const string ACHIEVEMENT_GAME_FINISHED = "ACHIEVEMENT_GAME_FINISHED";
    public const string ACHIEVEMENT_PACIFIST = "ACHIEVEMENT_PACIFIST";
    public const string ACHIEVEMENT_IMMORTAL = "ACHIEVEMENT_IMMORTAL";
    public const string ACHIEVEMENT_CAMERA_BREAKER = "ACHIEVEMENT_CAMERA_BREAKER";
    public const string ACHIEVEMENT_TURRET_BREAKER = "ACHIEVEMENT_TURRET_BREAKER";
}
