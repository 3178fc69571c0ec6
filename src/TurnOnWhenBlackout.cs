/*
 * Turns on the linked laser camera at the first Blackout message unless isDestroyed is set, then
 * unsubscribes and disables itself so that later blackouts do nothing.
 */
using Prime31.MessageKit;
using UnityEngine;

public class TurnOnWhenBlackout : MonoBehaviour
{
    [SerializeField] LaserCamera laserCamera;

    public bool isDestroyed = false;

    private void Start()
    {
        MessageKit.addObserver(GlobalMessages.Blackout,TurnOn);
    }

    private void OnDestroy()
    {
        MessageKit.removeObserver(GlobalMessages.Blackout, TurnOn);
    }

    private void TurnOn()
    {
        if (!isDestroyed)
        {
            laserCamera.enabled = true;

            MessageKit.removeObserver(GlobalMessages.Blackout, TurnOn);
            this.enabled = false;
        }
    }
}
