/*
 * LoadMenu loads the "Menu" scene and does nothing else.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitGameAndBackToMenu : MonoBehaviour {

	public void LoadMenu()
	{
		SceneManager.LoadScene("Menu");

	}
}
