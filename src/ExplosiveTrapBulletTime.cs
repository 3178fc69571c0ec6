/*
 * When a Player-tagged collider enters the trigger, this sends Damage with 10 to the linked object
 * and plays a short slow-motion effect on the global time scale.
 */
using System.Collections;
using UnityEngine;

public class ExplosiveTrapBulletTime : MonoBehaviour
{
    public GameObject objectToExplode;

    void Start()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            objectToExplode.SendMessage("Damage", 10f);
            StartCoroutine(PerformBulletTime());
        }
    }

    IEnumerator PerformBulletTime()
    {
        yield return Utils.GetDelay(0.1f);

        // Fades toward 0.15 one frame at a time and stops once the scale drops below 0.2, so it
        // exits before reaching the target.
        while (Time.timeScale >= 0.2f)
        {
            vp_TimeUtility.FadeTimeScale(0.15f, 0.1f);
            yield return null;
        }

        yield return Utils.GetDelay(0.3f);

        while (Time.timeScale < 1)
        {
            vp_TimeUtility.FadeTimeScale(1f, 0.1f);
            yield return null;
        }
    }
}
