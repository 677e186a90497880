using UnityEngine;

public class MoveAniCtrl : MonoBehaviour
{
    [SerializeField]
    private Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        animator = this.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void IsMove()
    {
        animator.SetBool("isMove", true);
    }

    public void IsStop()
    {
        animator.SetBool("isMove", false);
    }
}
