/*
 * Locks and hides the cursor, or unlocks and shows it, by changing the engine's global Cursor
 * state.
 */
using UnityEngine;

public class MouseManager : CustomSingleton<MouseManager>
{
	public void lockMouse()
	{
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
	}

	public void unlockMouse()
	{
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
	}
}
