/*
 * Gathers all objects tagged "node" once in Awake and returns that same array to every caller.
 */
using UnityEngine;

public class NodesManager : CustomSingleton<NodesManager>
{

	private GameObject[] nodes;

	private void Awake()
	{
		this.nodes = GameObject.FindGameObjectsWithTag("node");
	}

	public GameObject[] GetAvailableNodes()
	{
		return this.nodes;
	}


}
