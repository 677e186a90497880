/*
 * Button handlers: one quits the application, the other reloads the active scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//ゲームを終了するときに使用している
public class Quit : MonoBehaviour
{
    public void QuitGame()
    {
        Application.Quit();
        return;
    }

    public void Restart()
    {
        SceneManager.LoadScene (SceneManager.GetActiveScene().name);
    }
}
