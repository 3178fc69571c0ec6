/*
 * Valve that can be turned once: a click rotates turnable 90 degrees on z over one second, hides
 * the icon, plays a valve sound and posts WaterPoweredOff, then disables the collider and ends the
 * interaction.
 */
using Prime31.MessageKit;
using UnityEngine;

public class Valve : Interactable {

    [SerializeField] private GameObject icon;
    private Collider coll;

    public GameObject turnable;

    // Use this for initialization
    void Start () 
    {
        iTween.Init(turnable);
        coll = GetComponent<Collider>();

	}
	
    public override void Clicked()
	{
	    iTween.RotateAdd(turnable, iTween.Hash("z", 90, "time", 1.0f, "easetype", "easeInOutQuad"));
        icon.SetActive(false);
        DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransform("Valves", gameObject.transform);
	    MessageKit.post(GlobalMessages.WaterPoweredOff);

        coll.enabled = false;
	    Interactable.InteractionEnd();
	}
}
