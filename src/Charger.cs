/*
 * Charging station that trades a limited stock of charge for player energy while the player stands
 * in its trigger, and shows the stock on a TextMesh. Entering the trigger starts Charge, which
 * spends one unit per interval and calls EnergyManager whenever the player handler accepts health.
 * Leaving the trigger stops Charge and clears the text. Recharge refills one unit per 5 delay, up
 * to 50. A fast-charger upgrade, arriving either as a MessageKit event or as a saved PlayerPrefs
 * flag, halves the interval.
 */
using System.Collections;
using System.Text;
using DarkTonic.MasterAudio;
using UnityEngine;
using Prime31.MessageKit;

public class Charger : MonoBehaviour {
    private vp_FPPlayerEventHandler player;

	[SerializeField] private TextMesh txt;
    private Coroutine charge;
    private StringBuilder sb;
    private int CAPACITY = 50;
    private int currentCapacity = 50;
    private float chargingTimeInterval = 0.5f;

    private void Awake() {
        MessageKit.addObserver(Events.FastCharger, UpgradeFastCharger);
        // Seven characters cover the longest text, "50/50".
        sb = new StringBuilder(7);
    }

    private void OnDestroy() {
        MessageKit.removeObserver(Events.FastCharger, UpgradeFastCharger);
    }
    
    private void Start () {
        player = CustomSingleton<PlayerManager>.Instance.playerHandler;
        if(PlayerPrefs.GetInt("upgradesFastCharger", 0) == 1) {
            UpgradeFastCharger();
            MessageKit.removeObserver(Events.FastCharger, UpgradeFastCharger);
        }
        StartCoroutine(Recharge());
    }

    private void UpgradeFastCharger() {
        // Halves the 0.5 tick, which doubles the charge rate; removing the observer means the
        // upgrade is applied only once.
        chargingTimeInterval = 0.25f;
        MessageKit.removeObserver(Events.FastCharger, UpgradeFastCharger);
    }

    private void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            // Without the hacking upgrade no coroutine is started, and OnTriggerExit applies the
            // same check, so it has nothing to stop.
            if(CustomSingleton<HackerUpgradeManager>.Instance.HasUpgrade()) {
                charge = StartCoroutine(Charge());
                MasterAudio.PlaySound3DAtTransform("FX", gameObject.transform, 1f, null, 0f, "Charging");
            }
            else {
                MessageKit<string>.post(Events.CenterText, "Access denied. Hacking upgrade required.");
            }
            
        }
    }

    private void OnTriggerExit(Collider other) {
        if(other.CompareTag("Player") && CustomSingleton<HackerUpgradeManager>.Instance.HasUpgrade()) {
            if (charge != null) {
                StopCoroutine(charge);
                txt.text = string.Empty;
                MasterAudio.StopSoundGroupOfTransform(gameObject.transform, "FX");
            }
        }
    }

    private IEnumerator Charge() {
        while (true) {
            // A unit is spent only when both conditions hold; if the stock is 0 or the player
            // refuses 0.1 health, the tick only silences the charging sound and keeps polling.
            if (currentCapacity > 0 && player.CanEarnHealth.Try(0.1f)) {
                currentCapacity--;
                sb.Length = 0;
                // For example, when the stock drops from 50 to 49 the text reads "49/50".
                sb.AppendFormat("{0}/{1}", currentCapacity, CAPACITY);
                txt.text = sb.ToString();
                CustomSingleton<EnergyManager>.Instance.Charger();
            }
            else {
                MasterAudio.StopSoundGroupOfTransform(gameObject.transform, "FX");
            }
            yield return Utils.GetDelay(chargingTimeInterval);
        }
    }

    private IEnumerator Recharge() {
        while (true) {
            // Runs whether or not anyone is charging, and stops at CAPACITY.
            if (currentCapacity < CAPACITY) {
                currentCapacity++;
            }
            yield return Utils.GetDelay(5);
        }
    }
}
