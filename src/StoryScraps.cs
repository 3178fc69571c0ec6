/// <summary>
/// The story scraps window, which WindowsManager shows and closes by the name StoryScraps.
/// </summary>
public class StoryScraps : WindowSingleton<StoryScraps>
{
	protected override string WindowName
	{
		get { return "StoryScraps"; }
	}
}
