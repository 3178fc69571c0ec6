/*
 * Plays one narrator line: it starts the sound following the player, runs MyQueue.ShowNarrator on
 * this object, logs the text and destroys this object 50 seconds later.
 */
using System.Collections;
using System.Globalization;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;

public class Queueable : MonoBehaviour
{
	public bool isFinished;
	private Transform playerT;
	public string[] narrator;

	private void Awake()
	{
		// Awake runs inside addToQueue's AddComponent, so PlayerManager must already exist when a
		// line is queued.
		this.playerT = CustomSingleton<PlayerManager>.Instance.Player.transform;
	}

	public void Play()
	{
		if (this.narrator[0] != string.Empty) {
			MasterAudio.PlaySound3DFollowTransform ("Narrator", this.playerT, 1f, null, 0f, this.narrator [0], false, false);
			// Invariant culture makes "0.09" parse as 0.09 whatever the device's decimal
			// separator.
			StartCoroutine(CustomSingleton<MyQueue>.Instance.ShowNarrator (this, float.Parse(narrator [3], CultureInfo.InvariantCulture.NumberFormat)));
			this.AddToLog();
			StartCoroutine (this.DeleteObject ());
		} else {
			Debug.LogError("Nie ma podpietego dzwieku");
		}

	}

	private IEnumerator DeleteObject()
	{
		yield return Utils.GetDelay(50);
		Destroy(this.gameObject);
	}

	private void AddToLog()
	{
		CustomSingleton<LogManager>.Instance.AddToLogHistory(this.narrator[2], this.narrator[1]);
	}
}
