/*
 * Clicking starts bio hacking on the Keyboard; when message 28 arrives, the red door's collider is
 * enabled, the observer is removed and this object is deactivated.
 */
using Prime31.MessageKit;
using UnityEngine;

public class RedAreaAccessControl : Interactable {
	[SerializeField] private Collider redDoor;
	// Use this for initialization
	private void Awake () {
		MessageKit.addObserver(28 , this.BioAccessGranted);
	}

	private void OnDestroy () {
		MessageKit.removeObserver(28 , this.BioAccessGranted);
	}

	public override void Clicked()
	{
		CustomSingleton<Keyboard>.Instance.StartBioHacking();
	}

	private void BioAccessGranted()
	{
		this.redDoor.enabled = true;
		MessageKit.removeObserver(28 , this.BioAccessGranted);
		this.gameObject.SetActive(false);
	}
}
