/*
 * Each click flips the active state of both the pause panel and the pause button.
 */
using UnityEngine;

public class Pausebuttonscript : MonoBehaviour
{
    [SerializeField] private GameObject pauseUI;
    [SerializeField] private GameObject pausebutton;

   public void OnClick(){
       pauseUI.SetActive(!pauseUI.activeSelf);
       pausebutton.SetActive(!pausebutton.activeSelf);
   }
}
