/*
 * Escape flips the active state of the pause panel and pause button, the same toggle the pause
 * button click performs.
 */
using UnityEngine;

public class Pausescript : MonoBehaviour
{
    [SerializeField] private GameObject pauseUI;
    [SerializeField]private GameObject pausebutton;
    void Update(){
        if (Input.GetKeyDown(KeyCode.Escape))
            {
               pauseUI.SetActive(!pauseUI.activeSelf);
                pausebutton.SetActive(!pausebutton.activeSelf);
        }
    }
   
}
