/*
 * Access terminal for the tutorial: one click posts message 22, disables its own collider and icon
 * so it cannot be used again, then queues the establishing narration and sets the infiltrate task.
 */
using Prime31.MessageKit;
using System.Collections;
using UnityEngine;

public class TutorialTerminal : Interactable
{
    Collider coll;
    [SerializeField]
    GameObject icon;

    void Start()
    {
        coll = GetComponent<Collider>();
    }

    public override void Clicked()
    {
        MessageKit.post(22);
        coll.enabled = false;
        icon.SetActive(false);
        StartCoroutine("HackingSequence");
        InteractionEnd();
    }

    IEnumerator HackingSequence()
    {
        MyQueue.Instance.addToQueue(Narrator.JARVIS_ESTABLISHING);
        TaskManager.Instance.SetNewTask(TaskSummary.INFILTRATE);
        yield return Utils.GetDelay(2f);
    }
}
