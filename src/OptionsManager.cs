/// <summary>
/// The options window, which WindowsManager shows and closes by the name Options.
/// </summary>
public class OptionsManager : WindowSingleton<OptionsManager>
{
	protected override string WindowName
	{
		get { return "Options"; }
	}
}
