using UnityEngine;

/// <summary>
/// Holds the scene's player. It also answers the player handler's PauseWrapper value, so pausing
/// through the handler stops scaled time and unpausing restarts it.
/// </summary>
public class PlayerManager : CustomSingleton<PlayerManager>
{
    public GameObject Player;
    public vp_FPPlayerEventHandler playerHandler;
    public GameObject Heart;

    private bool isPaused;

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

    protected virtual bool OnValue_PauseWrapper
    {
        get
        {
            return isPaused;
        }
        set
        {
            isPaused = value;
            Time.timeScale = value ? 0f : 1f;
        }
    }
}
