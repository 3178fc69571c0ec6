/*
 * Reports whether the hacker upgrade key holds exactly 1; a missing key counts as 0.
 */
using UnityEngine;

public class HackerUpgradeManager : CustomSingleton<HackerUpgradeManager>
{
    public bool HasUpgrade()
    {
        return PlayerPrefs.GetInt(PlayerPrefsKeys.UPGRADES_HACKER, 0) == 1;
    }
}
