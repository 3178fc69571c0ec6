/*
 * Singleton that runs the player's cloak as the Cloak activity of vp_FPPlayerEventHandler.
 * Toggling asks the handler to start or stop the cloak, and registering in OnEnable lets the
 * handler call CanStart_Cloak, OnStart_Cloak and OnStop_Cloak. Starting requires 0.01 payable
 * health; it fades the gun material, unwields the weapon and launches CloakCoroutine, which keeps
 * paying until payment fails and then stops the cloak. Stopping restores the gun and switches to
 * the ShockRifle. isCloaked mirrors this state for IsCloaked and TutorialStopCloak.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using Prime31.MessageKit;
using UnityEngine;

public class CloakManager : CustomSingleton<CloakManager> {
    private vp_FPPlayerEventHandler playerHandler;

    [SerializeField] private Material gunMaterial;

    private Coroutine cloakCoroutine;
    private Coroutine flashScreen;

    private bool isCloaked;
    
    private void Awake() {
        playerHandler = CustomSingleton<PlayerManager>.Instance.playerHandler;
    }

    private void Start() {
        iTween.Init(gameObject);
        // The cloak must stay on for at least 1 and stay off for at least 1 between toggles.
        playerHandler.Cloak.MinDuration = 1;
        playerHandler.Cloak.MinPause = 1;
    }

    void CloakButton() {
        ToggleCloak();
    }

    void ToggleCloak() {
        // Toggle input is ignored while the game is paused.
        if (playerHandler.PauseWrapper.Get()) {
            return;
        }
        if (playerHandler.Cloak.Active) {
            playerHandler.Cloak.TryStop(true);
        } else {
            playerHandler.Cloak.TryStart(true);
        }
    }

    //  need to disable cloak when disabling script. For tutorial
    public void TutorialStopCloak() {
        if (isCloaked) {
            playerHandler.Cloak.TryStop(true);    
        }
    }

    protected virtual void OnEnable() {
        if (playerHandler != null) // in case cloak is disabled before awake, like SetOption(), do that double check
            playerHandler.Register(this);
    }

    protected virtual void OnDisable() {
        if (playerHandler != null) // necessary when you make enable/disable scene transition while cloak active
            playerHandler.Unregister(this);
    }

    protected virtual bool CanStart_Cloak() {
        // Only checks that 0.01 can be paid; the first payment is made in CloakCoroutine.
        if (playerHandler.CanPayByHealth.Try(0.01f)) {
            return true;
        }
        MessageKit<string>.post(Events.CenterText, "Not enough energy");
        MasterAudio.PlaySound("FX", 1f, null, 0f, "Fail");
        return false;
    }

    protected virtual void OnStart_Cloak() {
        cloakCoroutine = StartCoroutine(CloakCoroutine());
        // An alpha of 0.2 makes the gun translucent while cloaked; OnStop_Cloak sets it back to 1.
        gunMaterial.color = new Color(1f, 1f, 1f, 0.2f);
        MasterAudio.PlaySound("FX", 1f, null, 0f, "beep");
        MessageKit<string>.post(Events.CenterText, "Cloacking activated");
        playerHandler.Unwield.Send();
        isCloaked = true;
        //  stats
        CustomSingleton<StatsManager>.Instance.CloakOn();
    }

    protected virtual void OnStop_Cloak() {
        // cloakCoroutine was stored by OnStart_Cloak, so the payment loop ends with the cloak.
        StopCoroutine(cloakCoroutine);
        gunMaterial.color = new Color(1f, 1f, 1f, 1f);
        MasterAudio.PlaySound("FX", 1f, null, 0f, "beep");
        MessageKit<string>.post(Events.CenterText, "Cloacking deactivated");
        playerHandler.SetWeaponByName.Try("ShockRifle");
        isCloaked = false;
        //  stats
        CustomSingleton<StatsManager>.Instance.CloakOff();
    }

    IEnumerator CloakCoroutine() {
        // Each pass checks and then pays 0.01, so the first payment is immediate and later ones
        // follow every 1.5 delay.
        while (playerHandler.CanPayByHealth.Try(0.01f)) {
            playerHandler.PayByHealth.Try(0.01f);
            yield return Utils.GetDelay(1.5f);
        }
        // Reached only once health can no longer pay, which ends the cloak and tells the player
        // why.
        playerHandler.Cloak.Stop(0);
        MessageKit<string>.post(Events.CenterText, "Not enough energy");
        MasterAudio.PlaySound("FX", 1f, null, 0f, "Fail");
    }

    public bool IsCloaked() {
        return isCloaked;
    }
}
