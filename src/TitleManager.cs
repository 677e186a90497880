/*
 * Title-screen actions: StartGame loads the Stege1 scene and EndGame quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleManager : MonoBehaviour
{
    public void StartGame()
    {
        SceneManager.LoadScene("Stege1");
    }

    public void EndGame()
    {
        Application.Quit();
    }
}
