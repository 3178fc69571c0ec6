/*
 * Runs the transmission-tower objective. At start it turns on three randomly chosen objects tagged
 * Radar and hides the rest. It then counts each generator-destroyed message, queuing narration on
 * the first and second and refreshing the task text, which message 14 also refreshes. After the
 * third destruction it stops listening, switches to the find-and-destroy task, posts message 9 and
 * queues closing narration.
 */
using Prime31.MessageKit;
using UnityEngine;


public class TransmissionTower : MonoBehaviour
{
    private int currentlyDestroyedGenerators;
    private int generatorsToDestroy = 3;

    void Awake()
    {
        MessageKit.addObserver(PlayerMessages.TransmissionGeneratorDestroyed, GeneratorDestroyed);
        MessageKit.addObserver(14, ChangeTicker);
    }

    void OnDestroy()
    {
        MessageKit.removeObserver(PlayerMessages.TransmissionGeneratorDestroyed, GeneratorDestroyed);
        MessageKit.removeObserver(14, ChangeTicker);
    }

    void Start()
    {
        var generators = new System.Collections.Generic.List<GameObject>(GameObject.FindGameObjectsWithTag("Radar"));
        foreach (var generator in generators)
        {
            generator.SetActive(false);
        }

        // Each pick is removed from the list so no object is chosen twice. With fewer than three
        // tagged objects the list runs empty, Random.Range(0, 0) returns 0 and the indexing
        // throws.
        for (int i = 0; i < generatorsToDestroy; i++)
        {
            GameObject tmp = generators[Random.Range(0, generators.Count)];
            tmp.SetActive(true);
            generators.Remove(tmp);
        }
    }

    void ChangeTicker()
    {
        TaskManager.Instance.SetNewTask(TaskSummary.Format(TaskSummary.DESTROY_SATELLITES, currentlyDestroyedGenerators));
    }

    void GeneratorDestroyed()
    {
        currentlyDestroyedGenerators++;

        if (currentlyDestroyedGenerators == 1)
        {
            MyQueue.Instance.addToQueue(Narrator.MIRA_PRIME);
        }
        else if (currentlyDestroyedGenerators == 2)
        {
            MyQueue.Instance.addToQueue(Narrator.MIRA_I_AM_WHAT_THEY);
        }

        ChangeTicker();

        if (currentlyDestroyedGenerators >= generatorsToDestroy)
        {
            MessageKit.removeObserver(PlayerMessages.TransmissionGeneratorDestroyed, GeneratorDestroyed);
            TaskManager.Instance.SetNewTask(TaskSummary.FIND_AND_DESTROY_MIRA);
            MessageKit.post(9);
            MyQueue.Instance.addToQueue(Narrator.MIRA_THEY_SENT_YOU);
        }
    }
}
