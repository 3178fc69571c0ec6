/*
 * Game-over screen: unlocks the mouse for its buttons, which either start the Loading scene or
 * return to the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    void Start ()
    {
        // Unlocks mouse to use buttons
        CustomSingleton<MouseManager>.Instance.unlockMouse();
    }

    public void LoadScene()
    {
        SceneManager.LoadScene("Loading");
    }

    public void BackToMenu()
    {
        SceneManager.LoadScene("Menu");
    }
}
