using System;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

[RequireComponent (typeof(NavMeshAgent))]
public class Patrol : MonoBehaviour
{
	// Target to move to.
	private Transform target;

	// NavMeshAgent object that will be moved to target.
	private NavMeshAgent agent;

	// Distance at which target is considered reached.
	private float targetReachedDistance;

	private GameObject[] nodes;

	private void Start()
	{
		agent = GetComponent<NavMeshAgent> ();
		// The extra 0.1 keeps the agent from waiting forever just outside its stopping distance.
		this.targetReachedDistance = agent.stoppingDistance + 0.1f;
		StartCoroutine (this.PatrolCoroutine ());
		// Nodes are read after the coroutine starts. This works only because the coroutine's first
		// wait comes before any use of them.
		this.nodes = CustomSingleton<NodesManager>.Instance.GetAvailableNodes ();
	}

	private IEnumerator PatrolCoroutine()
	{
		// A random integer delay of 2 to 4 seconds keeps patrols from all setting off together.
		yield return  Utils.GetDelay(UnityEngine.Random.Range(2,5));

		while (true)
		{
			this.FindNewTarget();
			yield return this.WaitForPathComputedCoroutine();
			yield return this.WaitForTargetReachedCoroutine();
		}
	}

	public void FindNewTarget()
	{
		// Picks a random node, and the same node can be picked twice in a row. An empty node array
		// throws here.
		target = this.nodes[ UnityEngine.Random.Range( 0 , this.nodes.Length) ].transform;

		agent.SetDestination(this.target.position);
	}

	public void WaitForPathComputed()
	{
		StartCoroutine(this.WaitForPathComputedCoroutine());
	}

	public void WaitForTargetReached()
	{
		StartCoroutine(this.WaitForTargetReachedCoroutine());
	}

	private IEnumerator WaitForPathComputedCoroutine()
	{
		// Wait until NavMeshAgent.pathPending becomes false. It means that path computation has finished.
		yield return null;

		while (this.agent.pathPending)
		{
			yield return Utils.GetDelay(0.5f);
		}
	}

	private IEnumerator WaitForTargetReachedCoroutine()
	{
		// Wait until path computation is complete to be sure that NavMeshAgent.remainingDistance has correct value.
		yield return null;

		while (this.agent.remainingDistance >= this.targetReachedDistance)
		{
			yield return  Utils.GetDelay(0.5f);
		}
	}
}
