/*
 * Plays narrator lines one at a time. addToQueue wraps each line in a new Queueable object, and
 * playQueue checks once per second, starting the next only after the previous one is marked
 * finished. Queueable.Play then runs ShowNarrator, and the window closes through CloseNarrator,
 * which sets that finished flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyQueue : CustomSingleton<MyQueue>
{
	private Queue<Queueable> queue;
	private Queueable lastOne;

	/// <summary>
	/// Time the latest line started; MiraculeCloud waits until 60 seconds past it before taunting.
	/// </summary>
	public float lastPlayedAt;

	[SerializeField] private GameObject narratorWindow,narratorText;
	[SerializeField] private LorraNex.Gradient miraGradient, jarvisGradient;
    private Animator windowAnimator;
	private Text text;
	[SerializeField] private ScrollRect scrollRect;
	private bool isActive;
	private float speed = 0.1f;
    // Use this for initialization
    private void Start () {
		this.queue = new Queue<Queueable>();
		this.text = this.narratorText.GetComponent<Text>();
		this.windowAnimator = this.narratorWindow.GetComponent<Animator>();
		StartCoroutine("playQueue");
    }

	private IEnumerator playQueue()
	{

		while(true) {

			if (this.lastOne == null || this.lastOne.isFinished == true) {

				if (this.queue.Count > 0) {
					this.lastOne = this.queue.Dequeue ();
					this.lastOne.Play ();
					this.lastPlayedAt = Time.time;
				}
			}

			yield return Utils.GetDelay (1f);
			
        }

  	}

	public void addToQueue(string[] narrator)
	{
		GameObject qObj = new GameObject ();
		qObj.name = "Queueable";
		Queueable q = qObj.AddComponent<Queueable>();
		q.narrator = narrator;
		this.queue.Enqueue(q);
	}

	public IEnumerator ShowNarrator(Queueable q, float _speed)
	{
		this.text.text = "\n\n\n"+q.narrator[1];
		this.speed = _speed;

		// A speaker other than "mira" or "jarvis" leaves both gradients as they were.
		if (q.narrator[2] == "mira") {

			this.miraGradient.enabled = true;
			this.jarvisGradient.enabled = false;

		} else if (q.narrator[2] == "jarvis") {

			this.miraGradient.enabled = false;
			this.jarvisGradient.enabled = true;
		}

		this.windowAnimator.SetTrigger("OpenNarrationWindow");
		yield return Utils.GetDelay(0.5f);


		// Lines under 44 characters show for two seconds; longer ones scroll in Update at the
		// line's own speed.
		if (q.narrator[1].Length < 44)
		{ 
				this.narratorText.SetActive(true);
				yield return Utils.GetDelay(2f);
				this.CloseWindow();
        }
		else {
				this.isActive = true;
				yield return Utils.GetDelay(0.2f);
				this.narratorText.SetActive(true);

		}
    }

	private void CloseWindow()
	{
		StartCoroutine(this.CloseNarrator());
	}

	private void Update()
	{
		if (this.isActive)
		{
			if (this.scrollRect.verticalNormalizedPosition > 0)
			{
				// At speed 0.1 the view moves from 1 to 0 in about ten seconds, then the window
				// closes.
				this.scrollRect.verticalNormalizedPosition -= this.speed * Time.deltaTime;
			}
			else {
				this.isActive = false;
                StartCoroutine(this.CloseNarrator());
            }
		}

	}

	private void changePosition(float position)
	{
		this.scrollRect.verticalNormalizedPosition = position;
	}

	private IEnumerator CloseNarrator()
	{
		this.narratorText.SetActive(false);
        this.windowAnimator.SetTrigger("CloseNarrationWindow");
		// Resetting to the top readies the next long line; after 1.5 seconds the current line is
		// finished and playQueue may start another.
		this.scrollRect.verticalNormalizedPosition = 1f;
		yield return Utils.GetDelay(1.5f);
		this.lastOne.isFinished = true;
	}
}
