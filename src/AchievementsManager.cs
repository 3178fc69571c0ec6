using UnityEngine;

/// <summary>
/// An achievement is earned when its key holds 1. Earning one again changes nothing.
/// </summary>
public class AchievementsManager : CustomSingleton<AchievementsManager>
{
    public void AchievementTutorial()
    {
        PlayerPrefs.SetInt(PlayerPrefsKeys.ACHIEVEMENT_TUTORIAL, 1);
    }

    public void GameFinished()
    {
        PlayerPrefs.SetInt(PlayerPrefsKeys.ACHIEVEMENT_GAME_FINISHED, 1);
    }

    public void Pacifist()
    {
        PlayerPrefs.SetInt(PlayerPrefsKeys.ACHIEVEMENT_PACIFIST, 1);
    }

    public void Immortal()
    {
        PlayerPrefs.SetInt(PlayerPrefsKeys.ACHIEVEMENT_IMMORTAL, 1);
    }

    public void Sprinter()
    {
        PlayerPrefs.SetInt(PlayerPrefsKeys.ACHIEVEMENT_SPRINTER, 1);
    }
}
