/*
 * Opens and closes the "Menu" window through WindowsManager, playing the transition on open and
 * the fade-out on close, and keeps an open flag that MainMenuButton reads to toggle between the
 * two.
 */
using System;
using UnityEngine;

public class MenuManager : CustomSingleton<MenuManager>
{
	private bool isOpen;
	[SerializeField] private TransitionalObject mainTransition;

	public bool IsOpen()
	{
		return this.isOpen;
	}

	public void Show()
	{
		CustomSingleton<WindowsManager>.Instance.Show("Menu");
		this.mainTransition.TriggerTransition();
		this.isOpen = true;
		System.GC.Collect ();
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

	public void MainMenuButton()
	{
		if (this.isOpen)
		{
			this.CloseWindow();
		}
		else
		{
			this.Show();
		}
	}
}
