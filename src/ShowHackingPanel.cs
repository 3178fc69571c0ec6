/// <summary>
/// The hacking panel window, which WindowsManager knows as MatchSignalMinigame rather than by its
/// class name.
/// </summary>
public class ShowHackingPanel : WindowSingleton<ShowHackingPanel>
{
	protected override string WindowName
	{
		get { return "MatchSignalMinigame"; }
	}
}
