/*
 * Keys 1 and 2 fire the forward and inverse transition triggers on the assigned Animator.
 */
using UnityEngine;

public class animationController : MonoBehaviour
{
    public Animator anim;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            anim.SetTrigger("activateTransition");
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            anim.SetTrigger("activateTransition_inv");
        }
    }
}
