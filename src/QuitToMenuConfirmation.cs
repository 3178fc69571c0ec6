/*
 * Shows the "QuitToMenuConfirmation" window and pauses the MasterAudio mixer while it is open.
 * CloseWindow also closes it in WindowsManager, while Close alone unpauses, fades out and disables
 * the close button. Quit clears the player pause and loads "Menu".
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitToMenuConfirmation : CustomSingleton<QuitToMenuConfirmation>
{
	private bool isOpen;

	private vp_FPPlayerEventHandler playerHandler;

	[SerializeField] private TransitionalObject mainTransition;

	[SerializeField] private Animator closeButton;

	private void Start()
	{
		this.playerHandler = CustomSingleton<PlayerManager>.Instance.playerHandler;
	}

	public bool IsOpen()
	{
		return this.isOpen;
	}

	public void Show()
	{
		CustomSingleton<WindowsManager>.Instance.Show("QuitToMenuConfirmation");
		this.mainTransition.TriggerTransition();
		this.closeButton.enabled = true;
		this.isOpen = true;
		MasterAudio.PauseMixer();
	}

	public void CloseWindow()
	{
		CustomSingleton<WindowsManager>.Instance.Close ();
		this.Close ();
	}

	public void Close()
	{
		MasterAudio.UnpauseMixer();

		this.mainTransition.TriggerFadeOut ();
		this.closeButton.enabled = false;
		this.isOpen = false;
	}

	public void Quit()
	{
		// Clears the pause through the handler cached in Start, before the scene changes.
		this.playerHandler.PauseWrapper.Set.Invoke(false);
		SceneManager.LoadScene("Menu");
	}
}
