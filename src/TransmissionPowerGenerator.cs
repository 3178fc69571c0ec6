/*
 * Plays a generator's destruction when Die is called: it shows the burst and particle effects,
 * posts TransmissionGeneratorDestroyed through MessageKit, hides the miracules object and the
 * interaction icon, and stops the hologram rotation.
 */
using Prime31.MessageKit;
using UnityEngine;

public class TransmissionPowerGenerator : MonoBehaviour
{
    [SerializeField] private GameObject particles;
    [SerializeField] private GameObject interactionIcon;
    [SerializeField] private GameObject miracules;
    [SerializeField] private GameObject burst;

    private RotateHologram rotate;
    
    // Use this for initialization
    void Start()
    {
        rotate = GetComponentInChildren<RotateHologram>();
    }

    public void Die()
    {
        burst.SetActive(true);
        MessageKit.post(PlayerMessages.TransmissionGeneratorDestroyed);
        particles.SetActive(true);
        miracules.SetActive(false);
        // rotate is set only in Start, so Die needs Start to have run and a child RotateHologram
        // to exist.
        rotate.enabled = false;
        interactionIcon.SetActive(false);
    }
}
