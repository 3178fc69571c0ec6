/*
 * Beeps and blinks this icon faster as the monster nears the player's heart. Update recomputes the
 * period every frame, and BeepAndBlink reads it for the red half and the white half of each beep.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine;

public class MonsterDetectorGUI : MonoBehaviour
{
	private UnityEngine.UI.Image icon;

	private MonsterController monsterController;

	private Transform monsterT,playerT;

	private float sqDistance;

	private float period;

	[SerializeField] private AudioSource audioSource;

	[SerializeField] private AudioClip beepSound;

	[SerializeField] private GameObject parent;


	// Use this for initialization
	private void Start ()
	{
		this.icon = GetComponent<UnityEngine.UI.Image>();
		this.monsterController = FindObjectOfType<MonsterController>();

		// Without a monster the whole detector is hidden and no coroutine starts; Update's null
		// check covers this case.
		if (this.monsterController == null)
		{
			this.parent.SetActive(false);
			return;
		}

		this.monsterT = this.monsterController.transform;
		this.playerT = CustomSingleton<PlayerManager>.Instance.Heart.transform;

		StartCoroutine(this.BeepAndBlink());
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (this.monsterController != null)
		{
			this.sqDistance = Vector3.SqrMagnitude(this.monsterT.position - this.playerT.position);

			// Squared distance avoids a square root; the call pairs 49 (7 units) with 0.2 seconds
			// and 400 (20 units) with 2 seconds.
			this.period = Utils.Map(this.sqDistance, 7 * 7, 20 * 20, 0.2f, 2f);

		}
	}

	private IEnumerator BeepAndBlink()
	{

		while (true)
		{
			// While the monster sleeps or materializes, it stays silent and rechecks once a
			// second.
			if (this.monsterController.IsSleeping() || this.monsterController.IsMaterializing())
			{
				yield return Utils.GetDelay(1f);
			}
			else {
				MasterAudio.PlaySound3DAtTransform("FX", this.playerT, 1f, null, 0f, "Success", false, false);
				this.icon.color = Color.red;
				yield return  Utils.GetDelay(0.5f * this.period);
				this.icon.color = Color.white;
				yield return Utils.GetDelay(0.5f * this.period);

			}
		}
	}
}
