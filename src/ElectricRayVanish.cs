using UnityEngine;

public class ElectricRayVanish : MonoBehaviour
{

	/// <summary>
	/// Static, so every ray fades from the colour read off the first ray ever enabled.
	/// </summary>
	private static Color? originalColor;
	private Material mat;
	private float vanishingSpeed = 5.0f;
	private float progress = 1.0f;

	private void OnEnable ()
	{
		if (mat == null) {
			mat = GetComponent<Renderer> ().material;
		}
		if (!originalColor.HasValue) {
			originalColor = mat.GetColor ("_Color");
		}

		// Set random material offset to get some randomness in the UV pattern
		mat.mainTextureOffset = new Vector2 (Random.Range (0.0f, 1.0f), 0.0f);
		progress = 1.0f;
	}
	// Update is called once per frame
	void Update ()
	{
		mat.SetColor ("_Color", Color.Lerp (Color.black, originalColor.Value, progress));
		// Progress falls from 1 to 0 at 5 per second, so the fade lasts 0.2 seconds.
		progress -= vanishingSpeed * Time.deltaTime;

		if (progress <= 0) {
			vp_Utility.Destroy (gameObject);
		}
	}
}
