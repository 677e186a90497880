/*
 * Clicking loads the DallatecTitle scene in place of the current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QTTilebuttonscript : MonoBehaviour
{
    public void Onclick(){
        SceneManager.LoadScene("DallatecTitle");
    }
}
