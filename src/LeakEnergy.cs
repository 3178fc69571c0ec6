/*
 * Drains player health on a fixed interval by charging a small amount through the player's
 * pay-by-health event for as long as the coroutine runs.
 */
using System.Collections;
using UnityEngine;

public class LeakEnergy : MonoBehaviour
{
    private vp_FPPlayerEventHandler player;
    private float currentHealth;

    [SerializeField]
    private float leakInterval = 20f;
    [SerializeField]
    private float leakAmount = 0.01f;

    private void Start()
    {
        player = CustomSingleton<PlayerManager>.Instance.playerHandler;
        StartCoroutine(LeakingEnergy());
    }

    private IEnumerator LeakingEnergy()
    {
        while (true)
        {
            player.PayByHealth.Try(leakAmount);
            // The charge comes before the wait, so the first leak happens as soon as Start runs.
            yield return Utils.GetDelay(leakInterval);
        }
    }
}
