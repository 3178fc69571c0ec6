/*
 * Drives a NavMesh agent that patrols between randomly chosen nodes while a separate loop plays
 * random animation triggers and controls when the agent may move. Move sets the agent's speed, and
 * PatrolCoroutine keeps picking a node, waiting for the path and then waiting for arrival. Both
 * loops begin with a delay, so agent and nodes, which are assigned in Start after the coroutines
 * are launched, are set before either loop reads them.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
public class Bug : MonoBehaviour {
    private Animator animator;
    private NavMeshAgent agent;
    [SerializeField] private float agentSpeed;
    
    private string[] triggers;
    private Transform target;
    private float targetReachedDistance;
    
    [SerializeField] private GameObject[] nodes;
    
    private void Start() {
        // Five of the eight entries are Walk, so each pick walks with chance 5/8 and plays any one
        // attack with chance 1/8.
        triggers = new string[] {"Attack_1", "Attack_2", "Attack_3", "Walk", "Walk", "Walk", "Walk", "Walk"};
        animator = GetComponent<Animator>();
        StartCoroutine("Move");
        agent = GetComponent<NavMeshAgent>();
        // Used by WaitForTargetReachedCoroutine; with a stoppingDistance of 1, the agent counts as
        // arrived below 1.1.
        targetReachedDistance = agent.stoppingDistance + 0.1f; // Small extra to make omre precise the stop distance.
        StartCoroutine(PatrolCoroutine());
        nodes = CustomSingleton<NodesManager>.Instance.GetAvailableNodes();
    }

    private IEnumerator Move() {
        yield return Utils.GetDelay(2f);
        while (true) {
            var tmpTrigger = triggers[Random.Range(0, triggers.Length)];          

            animator.SetTrigger(tmpTrigger);

            if (tmpTrigger == "Walk") {
                agent.speed = agentSpeed;
            }

            if (tmpTrigger == "Attack_1" || tmpTrigger == "Attack_2" || tmpTrigger == "Attack_3") {
                MasterAudio.PlaySound3DAtVector3("Bug", transform.position, 0.3f, null, 0f , null);
            }
            
            yield return Utils.GetDelay(2.5f);
            
            // Speed is nonzero only during a Walk window, so the agent advances on its patrol path
            // in bursts and stands still through attacks.
            agent.speed = 0;
        }


    }
    
    private IEnumerator PatrolCoroutine() {
        // Random.Range with int arguments excludes the maximum, so the first delay is 2, 3 or 4.
        yield return Utils.GetDelay(Random.Range(2,5));
        while (true) {
            FindNewTarget();
            yield return WaitForPathComputedCoroutine();
            yield return WaitForTargetReachedCoroutine();
        }
    }

    public void FindNewTarget() {
        target = nodes[Random.Range(0, nodes.Length)].transform;
        agent.SetDestination(target.position);
    }

    public void WaitForPathComputed() {
        StartCoroutine(WaitForPathComputedCoroutine());
    }

    public void WaitForTargetReached() {
        StartCoroutine(WaitForTargetReachedCoroutine());
    }

    private IEnumerator WaitForPathComputedCoroutine() {
        // Waits one frame after SetDestination, then polls pathPending every 0.5 delay.
        yield return null;
        while (agent.pathPending) {
            yield return Utils.GetDelay(0.5f);
        }
    }

    private IEnumerator WaitForTargetReachedCoroutine() {
        yield return null;
        // remainingDistance is read only after PatrolCoroutine has waited for the path, so it
        // measures the new route.
        while (agent.remainingDistance >= targetReachedDistance) {
            yield return Utils.GetDelay(0.5f);
        }
    }
}
