/*
 * Each click flips the active state of the pause panel and pause button, the same toggle the pause
 * button performs.
 */
using UnityEngine;

public class Returnscript : MonoBehaviour
{
    [SerializeField] private GameObject pauseUI;
    [SerializeField] private GameObject pausebutton;
    public void OnClick(){
        pauseUI.SetActive(!pauseUI.activeSelf);
        pausebutton.SetActive(!pausebutton.activeSelf);
    }
}
