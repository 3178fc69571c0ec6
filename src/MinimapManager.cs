/*
 * Toggles the "Minimap" window through WindowsManager. Opening or closing through Show or
 * CloseWindow starts a one-second Lock, and Toggle ignores calls while it lasts, so a quick second
 * press cannot reverse a transition still under way.
 */
using System.Collections;
using UnityEngine;

public class MinimapManager : CustomSingleton<MinimapManager>
{
	private bool isOpen;

	[SerializeField] private TransitionalObject mainTransition;

	[SerializeField] private Animator closeButton;

	[SerializeField] private Minimap minimap;

	private bool isLocked;



	public bool IsOpen()
	{
		return this.isOpen;
	}

	public void Toggle()
	{
		if (!isLocked) {

			if (this.isOpen) {
				this.CloseWindow ();
			} else {
				this.Show ();
			}
		}
	}

	private IEnumerator Lock ()
	{
		isLocked = true;
		yield return StartCoroutine(Utils.WaitForRealSeconds(1f));
		isLocked = false;
	}

	public void Show()
	{
		StartCoroutine(Lock());
		CustomSingleton<WindowsManager>.Instance.Show("Minimap");
		this.mainTransition.TriggerTransition();
		this.closeButton.enabled = true;
		this.isOpen = true;
	}

	public void CloseWindow()
	{
		StartCoroutine(Lock ());
		CustomSingleton<WindowsManager>.Instance.Close ();
		this.Close ();
	}

	/// <summary>
	/// Close alone starts no Lock; it hides the minimap, fades out and disables the close button's
	/// animator.
	/// </summary>
	public void Close()
	{
		this.minimap.HideMinimap ();
		this.mainTransition.TriggerFadeOut ();
		this.closeButton.enabled = false;
		this.isOpen = false;
	}
}
