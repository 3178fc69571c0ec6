/*
 * Every frame, once player health is within 0.001 of zero, deals a tiny damage hit through the
 * player's damage handler.
 */
using UnityEngine;

public class KillPlayerIfAlmostZeroHealth : MonoBehaviour
{
    private vp_FPPlayerDamageHandler damageHandler;

    void Start()
    {
        damageHandler = CustomSingleton<PlayerManager>.Instance.Player.GetComponent<vp_FPPlayerDamageHandler>();
    }

    void Update()
    {
        if (Utils.Approximately(CustomSingleton<PlayerManager>.Instance.playerHandler.Health.Get(), 0f, 0.001f))
        {
            // This repeats on every frame while health stays near zero.
            damageHandler.Damage(0.01f);
        }
    }
}
