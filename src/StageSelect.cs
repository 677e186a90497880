/*
 * Shows or hides the stage select panel, and changes scene only after the current sound effect has
 * finished.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StageSelect : MonoBehaviour
{
    [SerializeField]
    private GameObject StageSelectUI;

    [SerializeField]
    private CuePlayAtomExPlayer SEPlayer;

    public void ChangeScene(string sceneName)
    {
        // This plays no sound itself. It waits on the shared sound effect player, which takes at
        // least one physics step even when nothing is playing.
        StartCoroutine(CallBackCheck.Checking(SEPlayer, () =>
        {
            SceneManager.LoadScene(sceneName);
        }));

        
    }

    //左ボタンに反応
    public void StageSelectUIDisplayOn()
    {
        StageSelectUI.SetActive(true);
    }

    //右ボタンに反応
    public void StageSelectUIDisplayOff()
    {
        StageSelectUI.SetActive(false);
    }
}
