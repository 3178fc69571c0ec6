/*
 * Hurts the player while they stay inside this trigger, posts message 3 on each entry and queues
 * up to two narrator taunts.
 */
using System.Collections;
using UnityEngine;

using Prime31.MessageKit;

public class MiraculeCloud : MonoBehaviour
{
	private vp_FPPlayerDamageHandler playerDamageHandler;

	private Coroutine doDmgCoroutine;

	private int tauntsCounter;

	private void Start()
	{
		this.playerDamageHandler = CustomSingleton<PlayerManager>.Instance.Player.GetComponent<vp_FPPlayerDamageHandler>();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			MessageKit.post(3);

			// Deals 0.01 damage per second until OnTriggerExit stops this coroutine.
			this.doDmgCoroutine = StartCoroutine (this.DoDmg());

			// A taunt needs the queue idle for over 60 seconds: last played at 100, entering at
			// 161 passes since 160 < 161; the first taunt is MIRA_YOUR_BODY, the second
			// MIRA_HUMANS.
			if ((this.tauntsCounter < 2) && CustomSingleton<MyQueue>.Instance.lastPlayedAt + 60f < Time.time)
			{
				this.tauntsCounter++;

				if (this.tauntsCounter == 1)
				{

					CustomSingleton<MyQueue>.Instance.addToQueue(Narrator.MIRA_YOUR_BODY);
				}
				else if (this.tauntsCounter == 2)
				{
					CustomSingleton<MyQueue>.Instance.addToQueue(Narrator.MIRA_HUMANS);
				}
			}
		}
	}
	private void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			StopCoroutine (this.doDmgCoroutine);
		}
	}

	private IEnumerator DoDmg()
	{
		while (true)
		{
			this.playerDamageHandler.Damage(0.01f);
			yield return Utils.GetDelay(1f);
		}
	}
}
