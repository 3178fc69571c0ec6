/*
 * Trigger that alerts the assigned turret when an object tagged Player enters, but only while the
 * player is not cloaked.
 */
using UnityEngine;

public class TurretDetectionCollider : MonoBehaviour
{
    [SerializeField] private TurretController turretControler;


    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !CustomSingleton<CloakManager>.Instance.IsCloaked())
        {
            turretControler.PlayerDetected();
        }
    }

}
