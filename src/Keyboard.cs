using Prime31.MessageKit;

public class Keyboard : WindowSingleton<Keyboard>
{
	protected override string WindowName
	{
		get { return "Keyboard"; }
	}

	/// <summary>
	/// Opens the keyboard and grants bio access at once with message 28. The window stays open
	/// until the player closes it.
	/// </summary>
	public void StartBioHacking()
	{
		this.Show();
		MessageKit.post(28);
	}
}
