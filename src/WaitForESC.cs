/*
 * Loads the Menu scene in the frame Escape is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WaitForESC : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        SceneManager.LoadScene("Menu");

    }
}
