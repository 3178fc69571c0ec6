using UnityEngine;

/// <summary>
/// Holds the scene's player. It also answers the player handler's PauseWrapper value, so pausing
/// through the handler stops scaled time and unpausing restarts it, and its TargetedGameObject.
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

    /// <summary>
    /// What the player aims at: the first collider that a ray from the main camera along its
    /// forward meets, when that object can take damage; otherwise nothing.
    /// </summary>
    protected virtual GameObject OnValue_TargetedGameObject
    {
        get
        {
            Transform cam = Camera.main.transform;
            RaycastHit hit;
            if (Physics.Raycast(cam.position, cam.forward, out hit, float.MaxValue, Physics.DefaultRaycastLayers)
                && hit.collider.GetComponent<vp_DamageHandler>() != null)
            {
                return hit.collider.gameObject;
            }
            return null;
        }
    }
}
