/*
 * Pressing Escape plays sound effect 1, and the stage select scene is loaded once that sound has
 * ended.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EscapeKeyInput : MonoBehaviour
{
    [SerializeField]
    private string stageSelectSceneName;

    [SerializeField]
    private CuePlayAtomExPlayer SEPlayer;

    private bool isPushed = false;//キー重複防止

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)&& !isPushed)
        {
             
            SEPlayer.PlaySE(1);
            // Nothing in this class clears isPushed, so later Escape presses are ignored and no
            // second coroutine is started.
            isPushed = true;

            StartCoroutine(CallBackCheck.Checking(SEPlayer, () =>
            {
                Debug.Log("SE終了");
                SceneManager.LoadScene(stageSelectSceneName);
            }));
        }  
    }
}
