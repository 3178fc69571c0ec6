using UnityEngine;

/// <summary>
/// Something the player taps. The engine sends the tap as OnMouseDown, only while the object's
/// collider is enabled, so an interactable that disables its collider cannot be used again. Only
/// one interaction runs at a time, across all interactables: it lasts from the tap until
/// InteractionEnd, which the interactable or WindowsManager.Close calls.
/// </summary>
public abstract class Interactable : MonoBehaviour
{
	private static bool isInteracting;

	public abstract void Clicked();

	private void OnMouseDown()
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
