/*
 * Trigger that ends the tutorial. When an object tagged Player enters, it stops the tutorial cloak
 * and asks the player event handler to switch to the weapon named ShockRifle.
 */
using UnityEngine;

public class TutorialGun : MonoBehaviour {

    private vp_PlayerEventHandler playerHandler;
    // Use this for initialization
    void Start()
    {
        playerHandler = CustomSingleton<PlayerManager>.Instance.playerHandler;
    }

    //Enable Prism Shocker after Tutorial
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            CustomSingleton<CloakManager>.Instance.TutorialStopCloak();
            playerHandler.SetWeaponByName.Try("ShockRifle");
        }
    }
}
