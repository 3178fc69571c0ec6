using UnityEngine;
using UnityEngine.UI;

public class TaskManager : CustomSingleton<TaskManager>
{
    [SerializeField] private Text taskText;

    /// <summary>
    /// The new task replaces the one shown. A TaskManager made because the scene had none has no
    /// Text and shows nothing.
    /// </summary>
    public void SetNewTask(string task)
    {
        if (taskText != null)
            taskText.text = task;
    }
}
