using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The log window. Every narrated line is added to its text, labelled with the speaker.
/// </summary>
public class LogManager : WindowSingleton<LogManager>
{
	[SerializeField] private Text logText;

	protected override string WindowName
	{
		get { return "Log"; }
	}

	public void AddToLogHistory(string speaker, string text)
	{
		// A LogManager made because the scene had none has no Text, and keeps no history.
		if (this.logText == null)
		{
			return;
		}

		this.logText.text += speaker.ToUpper() + ": " + text + "\n";
	}
}
