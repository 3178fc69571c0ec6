/*
 * Deactivates its own GameObject as soon as Awake runs.
 */
using UnityEngine;
public class PCOnly : MonoBehaviour
{
	private void Awake()
	{
		gameObject.SetActive(false);
	}
}
