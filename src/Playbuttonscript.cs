/*
 * Clicking loads the DallatecGame scene in place of the current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Playbuttonscript : MonoBehaviour
{
    public void OnClick(){
        SceneManager.LoadScene("DallatecGame");
    }
}
