/*
 * Shows the "MissionFailed" window with its transition and close button and pauses the MasterAudio
 * mixer. Quit and Restart clear the player pause, then load "Menu" or "Loading".
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MissionFailedManager : CustomSingleton<MissionFailedManager>
{
	private bool isOpen;

	private vp_FPPlayerEventHandler playerHandler;

	[SerializeField] private TransitionalObject mainTransition;

	[SerializeField] private Animator closeButton;

	private void Start()
	{
		// Quit and Restart use this cached handler, so Start must have run before either is
		// called.
		this.playerHandler = CustomSingleton<PlayerManager>.Instance.playerHandler;
	}

	public bool IsOpen()
	{
		return this.isOpen;
	}

	public void Show()
	{
		CustomSingleton<WindowsManager>.Instance.Show("MissionFailed");
		this.mainTransition.TriggerTransition();
		this.isOpen = true;
		MasterAudio.PauseMixer();
		this.closeButton.enabled = true;
	}

	public void Quit()
	{
		this.playerHandler.PauseWrapper.Set.Invoke(false);
		SceneManager.LoadScene("Menu");
	}

	public void Restart()
	{
		this.playerHandler.PauseWrapper.Set.Invoke(false);
		SceneManager.LoadScene("Loading");
	}
}
