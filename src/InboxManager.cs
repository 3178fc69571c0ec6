/// <summary>
/// The inbox window, which WindowsManager shows and closes by the name Inbox.
/// </summary>
public class InboxManager : WindowSingleton<InboxManager>
{
	protected override string WindowName
	{
		get { return "Inbox"; }
	}
}
