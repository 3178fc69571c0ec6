using UnityEngine;

/// <summary>
/// Experience points, saved in PlayerPrefs. BuyUpgrade does not check the balance; callers do.
/// </summary>
public class ExpManager : CustomSingleton<ExpManager>
{
    public int GetPoints()
    {
        return PlayerPrefs.GetInt(PlayerPrefsKeys.EXP_POINTS, 0);
    }

    public void AddPoints(int points)
    {
        PlayerPrefs.SetInt(PlayerPrefsKeys.EXP_POINTS, GetPoints() + points);
    }

    public void BuyUpgrade(int cost)
    {
        AddPoints(-cost);
    }
}
