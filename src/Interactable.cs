using UnityEngine;

/// <summary>
/// Something the player taps. Only one interaction runs at a time, across all interactables: it
/// lasts from the tap until InteractionEnd, which the interactable or WindowsManager.Close calls.
/// </summary>
public abstract class Interactable : MonoBehaviour
{
	private static bool isInteracting;

	public abstract void Clicked();

	public void Interact()
	{
		if (isInteracting)
		{
			return;
		}

		isInteracting = true;
		this.Clicked();
	}

	public static void InteractionEnd()
	{
		isInteracting = false;
	}
}
