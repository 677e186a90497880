/*
 * Caches the Animator in Start; RestartAnim fires its Restart trigger, so it needs Start to have
 * run.
 */
using UnityEngine;
using DG.Tweening;

public class RestartButtonAnim : MonoBehaviour
{
    private Animator anim;
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
    }
    
    public void RestartAnim()
    {
        anim.SetTrigger("Restart");
    }
}
