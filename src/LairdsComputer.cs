/// <summary>
/// A window that WindowsManager shows and closes by the name LairdsComputer.
/// </summary>
public class LairdsComputer : WindowSingleton<LairdsComputer>
{
	protected override string WindowName
	{
		get { return "LairdsComputer"; }
	}
}
