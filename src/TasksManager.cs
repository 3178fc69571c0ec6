/// <summary>
/// The tasks window, which WindowsManager knows as Task rather than Tasks.
/// </summary>
public class TasksManager : WindowSingleton<TasksManager>
{
	protected override string WindowName
	{
		get { return "Task"; }
	}
}
