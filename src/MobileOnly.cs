/*
 * Sets its own GameObject active in Awake; PCOnly does the opposite.
 */
using UnityEngine;
public class MobileOnly : MonoBehaviour
{
	private void Awake()
	{
		gameObject.SetActive (true);
	}
}
