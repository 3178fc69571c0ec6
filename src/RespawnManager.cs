using Prime31.MessageKit;
using UnityEngine;

/// <summary>
/// Brings the player back at the last activated respawn chamber when they die. Before any chamber
/// is activated, death fails the mission.
/// </summary>
public class RespawnManager : CustomSingleton<RespawnManager>
{
    private vp_FPPlayerEventHandler playerHandler;

    private Vector3 respawnPoint;
    private bool hasRespawnPoint;

    private void Awake()
    {
        playerHandler = CustomSingleton<PlayerManager>.Instance.playerHandler;
    }

    protected virtual void OnEnable()
    {
        if (playerHandler != null)
            playerHandler.Register(this);
    }

    protected virtual void OnDisable()
    {
        if (playerHandler != null)
            playerHandler.Unregister(this);
    }

    public void SetNewRespawnChamber(Vector3 position)
    {
        respawnPoint = position;
        hasRespawnPoint = true;
    }

    protected virtual void OnStart_Dead()
    {
        MessageKit.post((int)EventID.RESPAWN_FADE_OUT);
        PlayerPrefs.SetInt(PlayerPrefsKeys.STATS_RESPAWN_COUNTER, PlayerPrefs.GetInt(PlayerPrefsKeys.STATS_RESPAWN_COUNTER, 0) + 1);

        if (!hasRespawnPoint)
        {
            CustomSingleton<MissionFailedManager>.Instance.Show();
            return;
        }

        // The player comes back with full energy, and ending Dead lets them move again.
        CustomSingleton<PlayerManager>.Instance.Player.transform.position = respawnPoint;
        playerHandler.Health.Set(playerHandler.MaxHealth.Get());
        playerHandler.Dead.Stop(0);
    }
}
