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
		// Stops this trigger's group on this transform, and then disables the trigger for good.
		MasterAudio.StopSoundGroupOfTransform(this.gameObject.transform,this.groupName);

		this.gameObject.SetActive(false);
	}
}
