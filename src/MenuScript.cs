/*
 * Main menu input: Submit resets the time scale and loads build scene 1, and Escape quits the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{
    void Update()
    {
        if (Input.GetButtonDown("Submit"))
        {
            Time.timeScale = 1;
            SceneManager.LoadScene(1);
        }

        if (Input.GetKeyDown("escape"))
        {
            Application.Quit();
        }
    }
}
