using UnityEngine;

/// <summary>
/// A window that WindowsManager closes by name. Show opens it through WindowsManager, which closes
/// every other window first; CloseWindow closes it there and fades it out, and Close only fades it
/// out, as MenuManager's do.
/// </summary>
public abstract class WindowSingleton<T> : CustomSingleton<T> where T : MonoBehaviour
{
	private bool isOpen;
	[SerializeField] protected TransitionalObject mainTransition;

	/// <summary>
	/// Must match the caller name that WindowsManager.Show tests for this window.
	/// </summary>
	protected abstract string WindowName { get; }

	public bool IsOpen()
	{
		return this.isOpen;
	}

	public void Show()
	{
		CustomSingleton<WindowsManager>.Instance.Show(this.WindowName);
		this.mainTransition.TriggerTransition();
		this.isOpen = true;
	}

	public void CloseWindow()
	{
		CustomSingleton<WindowsManager>.Instance.Close();

		this.Close();
	}

	public void Close()
	{
		this.mainTransition.TriggerFadeOut();
		this.isOpen = false;
	}
}
