/*
 * Keeps the player's energy as the health value of the player event handler and answers its pay,
 * can-pay, earn and can-earn attempts, posting message 44 after each change. Start sets health
 * from saved preferences or a default, then lets a nonzero energy-manager value override it.
 */
using Prime31.MessageKit;
using UnityEngine;

public class PayByHealth : MonoBehaviour
{
    private vp_FPPlayerEventHandler playerHandler;

    [SerializeField]
    private float startingHealth = 0.5f;

    /// <summary>
    /// Awake runs before OnEnable, so playerHandler is already set when Register uses it.
    /// </summary>
    private void Awake()
    {
        playerHandler = CustomSingleton<PlayerManager>.Instance.playerHandler;
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("maxHealth", 0) == 1)
            playerHandler.MaxHealth.Set(1.2f);

        if (PlayerPrefs.GetInt("maxEnergyOnStart", 0) == 1)
        {
            playerHandler.Health.Set(playerHandler.MaxHealth.Get());
        }
        else
        {
            playerHandler.Health.Set(startingHealth);
        }

        // A stored energy of exactly zero counts as none, so the value chosen above stays.
        if (CustomSingleton<EnergyManager>.Instance.currentEnergy != 0f)
        {
            playerHandler.Health.Set(CustomSingleton<EnergyManager>.Instance.currentEnergy);
        }

        MessageKit.post(44);
    }

    void OnEnable()
    {
        playerHandler.Register(this);
    }

    void OnDisable()
    {
        playerHandler.Unregister(this);
    }

    private bool OnAttempt_PayByHealth(float price)
    {
        var curHealth = playerHandler.Health.Get();
        // A price equal to health within the tolerance is refused along with any larger one, so
        // paying cannot empty health: with health 0.5, prices 0.5 and 0.6 fail while 0.4 leaves
        // 0.1.
        if (price > curHealth || Utils.Approximately(price, curHealth, 0.001f))
            return false;

        playerHandler.Health.Set(curHealth - price);

        MessageKit.post(44);
        return true;
    }

    private bool OnAttempt_CanPayByHealth(float price)
    {
        var curHealth = playerHandler.Health.Get();
        if (price > curHealth || Utils.Approximately(price, curHealth, 0.001f))
            return false;

        return true;
    }

    private bool OnAttempt_EarnHealth(float amount)
    {
        var maxHealth = playerHandler.MaxHealth.Get();
        var curHealth = playerHandler.Health.Get();
        if (Utils.Approximately(maxHealth, curHealth, 0.001f))
            return false;

        // Clamped to the maximum: health 1.0 with max 1.2 and amount 0.5 becomes 1.2.
        playerHandler.Health.Set(Mathf.Min(maxHealth, curHealth + amount));

        MessageKit.post(44);
        return true;
    }

    private bool OnAttempt_CanEarnHealth(float amount)
    {
        var maxHealth = playerHandler.MaxHealth.Get();
        var curHealth = playerHandler.Health.Get();
        if (Utils.Approximately(maxHealth, curHealth, 0.001f))
        {
            MessageKit<string>.post(Events.CenterText, "Fully charged");
            return false;
        }

        return true;
    }
}
