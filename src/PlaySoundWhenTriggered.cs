using DarkTonic.MasterAudio;
using UnityEngine;

[RequireComponent (typeof(Collider))]
public class PlaySoundWhenTriggered : MonoBehaviour
{
	[SerializeField] private string variationName;

	[SerializeField] private string groupName;

	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			// Plays again on every entry, so repeated entries stack.
			MasterAudio.PlaySound3DAtTransform(this.groupName, this.gameObject.transform, 1f, null, 0f, this.variationName, false, false);
        }
    }

	public void StopSound()
	{
		// Stops only the "FX" group on this transform, whatever groupName is set to, and then
		// disables the trigger for good.
		MasterAudio.StopSoundGroupOfTransform(this.gameObject.transform,"FX");

		this.gameObject.SetActive(false);
	}
}
