/*
 * Every frame, copies the isMove and isFront flags of the BeltControlScript on the same GameObject
 * into the Animator bool parameters of the same names, so the arrow animation follows the belt's
 * power and direction.
 */
using UnityEngine;

public class BeltArrowAnimationScript : MonoBehaviour
{
    Animator animator;
    BeltControlScript beltControlScript;
    void Start()
    {
        animator = gameObject.GetComponent<Animator>();
        beltControlScript = gameObject.GetComponent<BeltControlScript>();
    }

    void Update()
    {
        //矢印ベルトの電源オン＝アニメーション再生
        if (beltControlScript.isMove == true)
        {
            animator.SetBool("isMove", true);
        }
        else
        {
            animator.SetBool("isMove", false);
        }

        //矢印ベルトが順転＝アニメーション再生
        if (beltControlScript.isFront == true)
        {
            animator.SetBool("isFront", true);
        }
        else
        {
            animator.SetBool("isFront", false);
        }
    }
}
