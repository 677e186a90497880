/*
 * Keeps the first instance in a static field and reloads the active scene by name when Restart is
 * called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Rstart : MonoBehaviour
{
    public static Rstart instance;

    public bool isRstart;
    
    public void Awake()
    {
       if (instance == null)
        {
            instance = this;
        }
        
    }
    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        DontDestroyOnLoad(this);
    }
}
