using UnityEngine;

public class LordTutorialScript : MonoBehaviour
{
    [SerializeField]
    private string sceneName;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void LordTutorial()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
    }
}
