/*
 * Clicking asks EnergyManager to turn on "RespawnChamber"; on success the chamber disables its
 * collider, shows particles, hides its icon, beeps and becomes the respawn point. InteractionEnd
 * runs whether or not it succeeded.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class RespawnChamber : Interactable
{
	private Collider coll;

	[SerializeField] private GameObject particles, icon;

	private float lastAt;

	private void Start()
	{
		this.coll = GetComponent<Collider>();
	}

	public override void Clicked()
	{
		if (CustomSingleton<EnergyManager>.Instance.TurnOn("RespawnChamber"))
		{
			this.coll.enabled = false;
			particles.SetActive(true);
			this.icon.SetActive(false);
            MasterAudio.PlaySound("FX", 1f, null, 0f, "beep", false, false);
			CustomSingleton<RespawnManager>.Instance.SetNewRespawnChamber(this.gameObject.transform.position);
		}

		InteractionEnd();
	}
}
