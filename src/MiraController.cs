/*
 * Drives a ghost enemy through a coroutine state machine. After message 27 and a narrated delay,
 * she appears at a tagged node near the player with line of sight, builds power and charges to
 * where the player stood. She then fades out, parks far away, sleeps and repeats. MainLoop runs
 * the Do coroutine for the current state, and each one sets the next state. Global shader values
 * show her transparency, highlight color and distortion. Messages 33 and 10 stop all coroutines,
 * which halts MainLoop; nothing here restarts it.
 */
using System.Collections;
using Prime31.MessageKit;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
public class MiraController : MonsterController
{
	public Transform raycastOrigin;
	[SerializeField][Tooltip("Layers to test when raycasting by monster")]
	private LayerMask playerRaycastLayers;

    private GameObject[] miraNodes;
    [SerializeField][Space(20)]
    private ParticleSystem miracules;

    [Space(20)]
    [SerializeField]
    private Camera miraFaceCamera;

	/// <summary>
	/// Inactive is the state before activation and after Die; Sleep is the pause between attacks.
	/// </summary>
	private enum State
	{
		Inactive,
		Sleep,
		Materialize,
        AccumulatePower,
        Charge,
		DeMaterialize
	}
	private State state;
	private NavMeshAgent agent;
    private Animator animator;
    private vp_FPPlayerDamageHandler playerDamageHandler;
    private Transform target;
	private Transform player;
    private Vector3 chargeTargetPosition;
    private Collider coll;
	/// <summary>
	/// Set in Start to stoppingDistance + 0.5; used to decide that a charge or wait has arrived.
	/// </summary>
	private float targetReachedDistance;
    private LayerMask playerLayer;
    [SerializeField]
    private Color miraCalmColor = Color.cyan, miraEnragedColor = Color.red;
    [SerializeField]
    private float miraFinalTransparency = 0.7f;
    [SerializeField]
    private float miraFinalDistortion = 0.01f;
    private vp_DamageInfo damageInfo;
    [SerializeField] [Space(20)]
    private float miraDamage = 0.2f;
    private float miraSpeedFactor = 1f;
    private ParticleSystem.EmissionModule miraculeEmission;
    /// <summary>
    /// Start time for the fade and color ramps, shared by several coroutines.
    /// </summary>
    private float t;
    private PlaySoundResult miraAttackSound;
    /// <summary>
    /// Limits damage to one hit per charge; DoDeMaterialize resets it.
    /// </summary>
    private bool wasPlayerHit;
    private Vector3 farAwayPosition;
    private float sqrMagnitude;
    private RaycastHit hit;
    private Vector3 dirVector;

	void Start()
	{
		miraNodes = GameObject.FindGameObjectsWithTag("MiraNodes");
		agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
		player = CustomSingleton<PlayerManager>.Instance.Heart.transform;
		targetReachedDistance = agent.stoppingDistance + 0.5f;
		playerDamageHandler = CustomSingleton<PlayerManager>.Instance.Player.GetComponent<vp_FPPlayerDamageHandler>();
        coll = GetComponent<Collider>();

        damageInfo = new vp_DamageInfo(miraDamage, transform, vp_DamageInfo.DamageType.Unknown);

        // Handlers for 27 and 11 remove themselves, so each acts only once.
        MessageKit.addObserver(27, msg_ActivateMira);
        MessageKit.addObserver(11, msg_SpeedUpMira);
        MessageKit.addObserver(33, msg_TurnOffMira);
        MessageKit.addObserver(10, msg_MiraEndingSequence);
        MessageKit<float>.addObserver(46, msg_MiraDistortion);

        playerLayer = LayerMask.NameToLayer("LocalPlayer");

        miraculeEmission = miracules.emission;

        SetMiraHighlightColor(0);
        SetMiraTransparency(0);

        // Parking spot used while she is invisible between attacks and in the ending sequence.
        farAwayPosition = new Vector3(14.616f, 0.05f, -2.9f);

        miraFaceCamera.enabled = false;

        state = State.Inactive;
        StartCoroutine(MainLoop());
	}

    private void OnDestroy()
    {
        MessageKit.removeObserver(27, msg_ActivateMira);
        MessageKit.removeObserver(11, msg_SpeedUpMira);
        MessageKit.removeObserver(33, msg_TurnOffMira);
        MessageKit.removeObserver(10, msg_MiraEndingSequence);
        MessageKit<float>.removeObserver(46, msg_MiraDistortion);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Only the first Player contact in a charge deals damage.
            if (!wasPlayerHit)
            {
                playerDamageHandler.Damage(damageInfo);
                wasPlayerHit = true;
            }
        }
    }

    IEnumerator DoInactive()
	{
        yield return Utils.GetDelay(1f);
    }

    void msg_ActivateMira()
    {
        MessageKit.removeObserver(27, msg_ActivateMira);
        StartCoroutine(MiraActivation());
    }
    IEnumerator MiraActivation()
    {
        CustomSingleton<MyQueue>.Instance.addToQueue(Narrator.MIRA_HOST);

        // The state change is picked up by MainLoop within its one-second DoInactive poll.
        yield return Utils.GetDelay(15f);

        state = State.Materialize;
    }

    void msg_SpeedUpMira()
    {
        miraSpeedFactor = 1.5f;
        MessageKit.removeObserver(11, msg_SpeedUpMira);
    }

    /// <summary>
    /// Turns her off as message 33 does, and for good: the detector reads her as asleep, and her
    /// disabled collider hurts nobody.
    /// </summary>
    public override void Die()
    {
        msg_TurnOffMira();
        state = State.Inactive;
        coll.enabled = false;
    }

    public override bool IsSleeping()
    {
        // An inactive Mira reports as sleeping too, the same as one resting between attacks.
        return state == State.Inactive || state == State.Sleep;
    }

    public override bool IsMaterializing()
    {
        return state == State.Materialize;
    }

    void msg_TurnOffMira()
    {
        // This also ends MainLoop and any running state coroutine.
        StopAllCoroutines();
        StartCoroutine(TurnOffMira());
    }
    IEnumerator TurnOffMira()
    {
        anim_Stop();
        if (miraAttackSound != null)
            miraAttackSound.ActingVariation.FadeOutNow(0.5f);

        t = Time.time;
        // The amount falls from 1 to 0 over 0.5 s, e.g. 0.25 s in gives 0.5, half of
        // miraFinalTransparency.
        while (Time.time <= t + 0.5f)
        {
            SetMiraTransparency(2 * (0.5f + t - Time.time));
            yield return null;
        }

        SetMiraTransparency(0);
    }

    void msg_MiraEndingSequence()
    {
        StopAllCoroutines();
        StartCoroutine(MiraEndingSequence());
    }

    IEnumerator MiraEndingSequence()
    {
        yield return Utils.GetDelay(3f);
        anim_EndingSequence();
        agent.Warp(farAwayPosition);

        SetMiraTransparency(0);
        SetMiraHighlightColor(1);

        miraFaceCamera.enabled = true;

        // A local t that shadows the shared field.
        float t = Time.time;
        while (Time.time <= t + 10f)
        {
            // Rises from 0 only to 0.5 over 10 s, reaching 0.35 with the default
            // miraFinalTransparency of 0.7.
            SetMiraTransparency((Time.time - t)/(10f*2f));
            yield return null;
        }
    }

    void msg_MiraDistortion(float duration)
    {
        StartCoroutine(MiraDistortions(duration));
    }
    IEnumerator MiraDistortions(float duration)
    {
        // 0.7 gives 70% of miraFinalDistortion, 0.007 by default.
        SetMiraDistortion(0.7f);
        PlaySoundResult res = MasterAudio.PlaySound("FX", 1f, null, 0f, "ElectricZap");
        yield return Utils.GetDelay(duration);
        SetMiraDistortion(0f);
        res.ActingVariation.Stop(false);
    }

    IEnumerator DoSleep()
	{
        anim_Stop();
        coll.enabled = false;
        miraculeEmission.enabled = false;

		// Random.Range with ints yields 8 to 11, so the sleep lasts 8–11 s, or 4–5.5 s after the
		// speed-up.
		yield return Utils.GetDelay((2f-miraSpeedFactor)*Random.Range(8, 12));
		state = State.Materialize;
	}
    IEnumerator DoMaterialize()
	{
        int tries = 0;
		Transform positionCandidate;
        while (true)
		{
            tries = 0;
            // Up to 15 random node picks per frame; if none qualifies, the outer loop waits a
            // frame and tries again without limit.
            for (; tries < 15; tries++) // 15 tries
            {
                positionCandidate = miraNodes[Random.Range(0, miraNodes.Length)].transform;

                sqrMagnitude = Vector3.SqrMagnitude(player.position - positionCandidate.position);
                // Keeps nodes between about 1.41 and 5.92 units from the player, the square roots
                // of 2 and 35.
                if (sqrMagnitude > 35)
                    continue;
                if (sqrMagnitude < 2)
                    continue;

                if (RaycastPlayer(positionCandidate.position))
                {
                    agent.Warp(positionCandidate.position);
                    agent.enabled = false;
                    transform.LookAt(player);
                    yield return null; // wait for transform to update
                    agent.enabled = true;
                    break;
                }
            }
            // tries reaches 15 only when the for loop ran out without a break.
            if (tries == 15)
            {
                yield return null; // go to next loop
                continue;
            }
            else // player found, break
                break;
		}
        yield return null; //wait for transform to update

        miraAttackSound = MasterAudio.PlaySound3DAtTransform("Mira", gameObject.transform);

        t = Time.time;
        while (Time.time <= t + 0.5f)
        {
            // Fades in from 0 to 1 over 0.5 s.
            SetMiraTransparency(2*(Time.time-t));
            yield return null;
        }

        state = State.AccumulatePower;
    }
    IEnumerator DoAccumulatePower()
    {
        anim_AccumulatePower();
        miraculeEmission.enabled = true;


        t = Time.time;
        while (Time.time <= t + 1f)
        {
            // Ramps from the calm color to the enraged color over one second.
            SetMiraHighlightColor(Time.time-t);
            yield return null;
        }

        state = State.Charge;
    }

    IEnumerator DoCharge()
	{
        anim_Charge();
        coll.enabled = true;
        miraculeEmission.enabled = false;

        // The player's position is taken once, so the charge does not follow later movement.
        chargeTargetPosition = player.position;
        agent.SetDestination(chargeTargetPosition);
        yield return null; //wait to get a new path

        while (true)
		{
			// Arrives once within stoppingDistance + 0.5 of the fixed target.
			if (agent.remainingDistance < targetReachedDistance)
			{
                state = State.DeMaterialize;
                break;
            }
            yield return null;
        }
	}
    IEnumerator DoDeMaterialize()
	{
        coll.enabled = false;
        anim_Stop();
        // miraAttackSound is set in DoMaterialize, which always runs before this state.
        miraAttackSound.ActingVariation.FadeOutNow(0.5f);

        t = Time.time;
        while (Time.time <= t + 0.5f)
        {
            SetMiraTransparency(2*(0.5f+t-Time.time));
            yield return null;
        }
        SetMiraTransparency(0);

        // Moved away only after the fade completes, so she is invisible while she warps.
        agent.Warp(farAwayPosition);


        SetMiraHighlightColor(0);
        state = State.Sleep;
        wasPlayerHit = false;
    }

	/// <summary>
	/// States are checked in order within one pass, so Sleep through DeMaterialize can run back to
	/// back. DeMaterialize's change to Sleep, though, waits for the next pass after the frame
	/// yield.
	/// </summary>
	IEnumerator MainLoop()
	{
		while (true)
		{
			if (state == State.Inactive)
				yield return StartCoroutine(DoInactive());
			if (state == State.Sleep)
				yield return StartCoroutine(DoSleep());
			if (state == State.Materialize)
				yield return StartCoroutine(DoMaterialize());
            if (state == State.AccumulatePower)
                yield return StartCoroutine(DoAccumulatePower());
            if (state == State.Charge)
                yield return StartCoroutine(DoCharge());
			if (state == State.DeMaterialize)
				yield return StartCoroutine(DoDeMaterialize());
			yield return null;
		}
	}

    void anim_Stop()
    {
        animator.SetTrigger("idle");
        // Speed 0 keeps the agent still while she is idle.
        agent.speed = 0f;
    }
    void anim_AccumulatePower()
    {
        animator.SetTrigger("accumulate_power");
        agent.speed = 0.1f;
    }
    void anim_Charge()
    {
        animator.SetTrigger("charge");
        // 25 normally, 37.5 once the speed factor becomes 1.5.
        agent.speed = 25f * miraSpeedFactor;
    }
    void anim_EndingSequence()
    {
        animator.SetTrigger("ending_sequence");
        agent.speed = 0f;
    }

    void SetMiraHighlightColor(float amount)
    {
        // Global shader values, so every material reading these names changes together.
        Shader.SetGlobalColor("_ScifiHighlightsColor", Color.Lerp(miraCalmColor, miraEnragedColor, amount));
    }
    void SetMiraTransparency(float amount)
    {
        Shader.SetGlobalFloat("_MiraTransparency", Mathf.Lerp(0f, miraFinalTransparency, amount));
    }
    void SetMiraDistortion(float amount)
    {
        Shader.SetGlobalFloat("_MiraDistortion", Mathf.Lerp(0f, miraFinalDistortion, amount));
    }



    /// <summary>
    /// Starts the wait without returning it, so callers cannot yield on its completion.
    /// </summary>
    public void WaitForPathComputed()
    {
    	StartCoroutine(WaitForPathComputedCoroutine());
    }

    public void WaitForTargetReached()
    {
        StartCoroutine(WaitForTargetReachedCoroutine());
    }

    /// <summary>
    /// Re-aims the agent at target every 0.5 s; a null target is skipped and the loop keeps
    /// running.
    /// </summary>
    IEnumerator UpdateTargetPosition()
    {
    	while(true)
    	{
	    	yield return Utils.GetDelay(0.5f);

	    	if (target != null)
				agent.SetDestination(target.position);
		}
    }
    IEnumerator WaitForPathComputedCoroutine()
    {
        yield return null;
        // Waits a frame, then polls pathPending every 0.2 s.
        while(agent.pathPending)
        {
            yield return Utils.GetDelay(0.2f);
        }
    }
    IEnumerator WaitForTargetReachedCoroutine()
    {
        yield return null;
        // Polls every 0.5 s until within targetReachedDistance.
        while (agent.remainingDistance >= targetReachedDistance)
        {
            yield return Utils.GetDelay(0.5f);
        }
    }
    private bool RaycastPlayer(Vector3 _raycastOrigin)
    {
        dirVector = player.position - _raycastOrigin;
        // Casts 50 units toward the player against playerRaycastLayers. The result is true only
        // when the first collider hit is on the LocalPlayer layer, so anything blocking in between
        // makes it false.
        Physics.Raycast(_raycastOrigin, dirVector, out hit, 50f, playerRaycastLayers);
        if (hit.collider != null) 
            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("LocalPlayer"))
            {
                return true;
            }
        return false;
    }
}
