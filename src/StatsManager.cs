using UnityEngine;

public class StatsManager : CustomSingleton<StatsManager>
{
    private float cloakedAt;

    public void TurretDestroyed()
    {
        PlayerPrefs.SetInt(PlayerPrefsKeys.STATS_TURRETS_DESTROYED, PlayerPrefs.GetInt(PlayerPrefsKeys.STATS_TURRETS_DESTROYED, 0) + 1);
    }

    public void CloakOn()
    {
        cloakedAt = Time.time;
    }

    /// <summary>
    /// Adds the whole seconds since CloakOn, in game time; the part of a second left over is
    /// dropped, so a 2.9 s cloak counts as 2.
    /// </summary>
    public void CloakOff()
    {
        int seconds = (int)(Time.time - cloakedAt);
        PlayerPrefs.SetInt(PlayerPrefsKeys.STATS_TIME_IN_CLOAK_MODE, PlayerPrefs.GetInt(PlayerPrefsKeys.STATS_TIME_IN_CLOAK_MODE, 0) + seconds);
    }
}
