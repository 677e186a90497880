/*
 * Caches the Animator in Start; StartAnim then fires that Animator's Start trigger.
 */
using UnityEngine;
using DG.Tweening;

public class StartButtonAnim : MonoBehaviour
{
    private Animator anim;
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
    }
    
    public void StartAnim()
    {
        anim.SetTrigger("Start");
    }
}
