/*
 * On Submit, resets the time scale that the end of a round set to zero, then loads build scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndScreen : MonoBehaviour
{
    void Update()
    {
        if (Input.GetButtonDown("Submit"))
        {
            Time.timeScale = 1;
            SceneManager.LoadScene(0);
        }
    }
}
