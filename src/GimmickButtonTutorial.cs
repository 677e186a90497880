/*
 * Keeps exactly one of orange1 and orange2 active: Awake and None show orange1, and Transparent
 * shows orange2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using TMPro;
//以下のスクリプトどこか使ってない場所に置いてください(なくても正常に動くので)
public class GimmickButtonTutorial : MonoBehaviour
{
    public GameObject orange1;
    public GameObject orange2;

    /// <summary>
    /// Awake sets this default state before any Start in the scene runs.
    /// </summary>
    void Awake()
    {
        orange1.SetActive(true);
        orange2.SetActive(false);
    }
    void Update()
    {
        
    }

    public void Transparent()
    {
        orange2.SetActive(true);
        orange1.SetActive(false);
    }
    public void None()
    {
        orange1.SetActive(true);
        orange2.SetActive(false);
    }

}
