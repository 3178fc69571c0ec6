using UnityEngine;

/// <summary>
/// Energy is the player's health. Devices are paid for from it, and chargers add to it.
/// </summary>
public class EnergyManager : CustomSingleton<EnergyManager>
{
    /// <summary>
    /// When not 0, PayByHealth starts the player with this energy.
    /// </summary>
    public float currentEnergy;

    [SerializeField] private float turnOnCost = 0.2f;

    /// <summary>
    /// Every device costs the same. When the player cannot pay, nothing is taken and the narrator
    /// says there is not enough energy.
    /// </summary>
    public bool TurnOn(string device)
    {
        if (CustomSingleton<PlayerManager>.Instance.playerHandler.PayByHealth.Try(turnOnCost))
            return true;

        CustomSingleton<MyQueue>.Instance.addToQueue(Narrator.JARVIS_NOT_ENOUGH_ENERGY);
        return false;
    }

    public void Charger()
    {
        CustomSingleton<PlayerManager>.Instance.playerHandler.EarnHealth.Try(0.1f);
    }
}
