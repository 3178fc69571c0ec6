using DarkTonic.MasterAudio;
using UnityEngine;

/// <summary>
/// Fires one shot at the player's heart each time the player is detected, until the turret is
/// deactivated; a deactivated turret never fires again.
/// </summary>
public class TurretController : MonoBehaviour
{
    [SerializeField] private float damage = 0.1f;

    private bool isActive = true;
    private Transform heart;
    private vp_FPPlayerDamageHandler playerDamageHandler;

    void Start()
    {
        heart = CustomSingleton<PlayerManager>.Instance.Heart.transform;
        playerDamageHandler = CustomSingleton<PlayerManager>.Instance.Player.GetComponent<vp_FPPlayerDamageHandler>();
    }

    public void PlayerDetected()
    {
        if (!isActive)
            return;

        transform.LookAt(heart);
        playerDamageHandler.Damage(damage);
        MasterAudio.PlaySound3DAtTransform("FX", transform, 1f, null, 0f, "Shot");
    }

    public void DeactivateTurret()
    {
        isActive = false;
    }
}
