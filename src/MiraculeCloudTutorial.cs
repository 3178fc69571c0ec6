/*
 * Takes 0.01 from the player's health each second while the player stays inside this trigger:
 * entering starts a looping damage coroutine and leaving stops it.
 */
using System.Collections;
using UnityEngine;

public class MiraculeCloudTutorial : MonoBehaviour
{
    vp_FPPlayerDamageHandler playerDamageHandler;
    Coroutine doDmgCoroutine;

    void Start()
    {
        // The damage handler is looked up only once, so the player must already exist when Start
        // runs.
        playerDamageHandler = PlayerManager.Instance.Player.GetComponent<vp_FPPlayerDamageHandler>();
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.CompareTag("Player"))
        {
            doDmgCoroutine = StartCoroutine(DoDmg());
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.CompareTag("Player"))
        {
            StopCoroutine(doDmgCoroutine);
        }
    }

    IEnumerator DoDmg()
    {
        while (true)
        {
            playerDamageHandler.Damage(0.01f);
            yield return Utils.GetDelay(1f);
        }
    }
}
