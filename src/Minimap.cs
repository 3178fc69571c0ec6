/*
 * Hides the minimap by deactivating its own object, which also stops its updates.
 */
using UnityEngine;

public class Minimap : MonoBehaviour
{
	public void HideMinimap()
	{
		this.gameObject.SetActive(false);
	}
}
