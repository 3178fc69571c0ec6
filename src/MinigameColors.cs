/*
 * Shows a looping color code on this object's material: SetColors turns the codes into colors,
 * then Blink shows each one for one second, forever.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MinigameColors : CustomSingleton<MinigameColors>
{
	private Material mat;

	private List<Color> colors;

	public void SetColors(List<string> list)
	{
		this.colors = new List<Color>();

		// Codes other than the four listed add nothing, so ["BLU", "XYZ"] yields blue, then black.
		foreach (string item in list)
		{
			if (item == "BLU")
			{
				this.colors.Add(new Color(0, 0, 1));
			}
			else if (item == "HEX")
			{
				this.colors.Add(new Color(1, 1, 0));
			}
			else if (item == "BIO")
			{
				this.colors.Add(new Color(1, 0, 0));
			}
			else if (item == "COM")
			{
				this.colors.Add(new Color(0, 1, 0));
			}
			
		}
		// Black always comes last, marking the end of each cycle.
		this.colors.Add(Color.black);

		this.mat = gameObject.GetComponent<MeshRenderer>().material;
		// A new call replaces the Blink loop already running.
		StopAllCoroutines();
		StartCoroutine(Blink());

	}

	private IEnumerator Blink()
	{
		while(true)
		{
		foreach (Color c in colors)
			{

				this.mat.color = c;
				yield return Utils.GetDelay(1f);
			}
		}
	}
}
