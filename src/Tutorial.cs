/*
 * Locks the mouse, then queues the avatar-activation narration after 0.1 s and, ten seconds later,
 * posts message 21 and sets the establish-connection task.
 */
using System.Collections;
using UnityEngine;
using Prime31.MessageKit;

public class Tutorial : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(ActivatingAvatar());

        MouseManager.Instance.lockMouse();
    }

    IEnumerator ActivatingAvatar()
    {
        yield return Utils.GetDelay(0.1f);
        MyQueue.Instance.addToQueue(Narrator.JARVIS_ACTIVATING_AVATAR);

        yield return Utils.GetDelay(10f);
        MessageKit.post(21);
        TaskManager.Instance.SetNewTask(TaskSummary.ESTABLISH_CONNECTION_WITH_AVATAR);
    }
}
