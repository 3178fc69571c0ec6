/*
 * On Start, activates every mobile object and deactivates every PC object, without checking the
 * running platform.
 */
using UnityEngine;
public class PlatformDependentObjects : MonoBehaviour
{
	[SerializeField] private GameObject[] mobileObjects;
	[SerializeField] private GameObject[] pcObjects;

	private void Start()
	{
		foreach (GameObject go in this.mobileObjects) {
			go.SetActive (true);
		}

		foreach (GameObject go in this.pcObjects) {
			go.SetActive (false);
		}
	}
}
