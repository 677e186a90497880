/*
 * Caches the Animator in Start; Rule2 then fires that Animator's Rule2 trigger.
 */
using UnityEngine;
using DG.Tweening;

public class Rule2Anim : MonoBehaviour
{
    private Animator anim;
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
    }
    
    public void Rule2()
    {
        anim.SetTrigger("Rule2");
    }
}
