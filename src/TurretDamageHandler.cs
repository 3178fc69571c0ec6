/*
 * Turret's handling of lethal damage, replacing the base Die: it stops the turret, hides its
 * alert, gives every listed renderer the destroyed material, shows sparks and a burst, shakes the
 * player camera, plays an explosion sound, counts the kill in stats, disables the collider and
 * posts TurretDestroyed.
 */
using DarkTonic.MasterAudio;
using Prime31.MessageKit;

using UnityEngine;

public class TurretDamageHandler : vp_DamageHandler
{
    [SerializeField] private TurretController turretController;
    [SerializeField] private GameObject alertIndicator;
    [SerializeField] private Material turretDestroyedMaterial;
    [SerializeField] private MeshRenderer[] turretMeshRenderers;
    [SerializeField] private GameObject sparks;
    [SerializeField] private GameObject burst;

    private vp_FPPlayerEventHandler playerHandler;
    [SerializeField] private Collider coll;

    // Use this for initialization
    void Start()
    {
        // Die uses this handler for the camera shake, so it must be cached before any lethal
        // damage arrives.
        playerHandler = CustomSingleton<PlayerManager>.Instance.playerHandler;

    }

    public override void Die()
    {
        turretController.DeactivateTurret();
        alertIndicator.SetActive(false);
        for (int i = 0; i < turretMeshRenderers.Length; i++)
        {
            turretMeshRenderers[i].material = turretDestroyedMaterial;
        }
        sparks.SetActive(true);
        burst.SetActive(true);

        // The strength is set before Start so the shake uses 0.35 on each axis.
        playerHandler.CameraEarthQuake.Argument = new Vector3(0.35f, 0.35f, 0.35f);
        playerHandler.CameraEarthQuake.Start(0f);
        MasterAudio.PlaySound3DAtTransform("FX", gameObject.transform,1, null,0, "Explosion");

        CustomSingleton<StatsManager>.Instance.TurretDestroyed();
        coll.enabled = false;

        MessageKit.post(PlayerMessages.TurretDestroyed);
    }
}
