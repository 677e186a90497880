/*
 * Quits the application when Onclick is called, e.g. by a UI button.
 */
using UnityEngine;

public class Exitbuttonscript : MonoBehaviour
{
    public void Onclick(){
        Application.Quit(); 
    }
}
