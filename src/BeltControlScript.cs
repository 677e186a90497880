/*
 * Moves rigidbodies resting on this belt along its forward axis while isMove is on, and lets the
 * arrow keys or other scripts toggle power, reverse direction and step the speed. Update rebuilds
 * moveVec each frame from the current forward axis, speed and isFront. OnCollisionStay then
 * applies moveVec to each touching body, so a change from any caller takes effect on the next
 * frame.
 */
using UnityEngine;

public class BeltControlScript : MonoBehaviour
{
    [Header("変数名をマウスオーバーすると一応説明が出るよ")]
    
    [SerializeField]
    [Tooltip("現在の移動速度(float)")]
    float speed;

    [Tooltip("初期速度(float)")]
    public float minSpeed;

    [Tooltip("最大速度(float)")]
    public float maxSpeed;

    [Tooltip("速度の変化量(flaot)")]
    public float varianceSpeed;

    [Tooltip("電源オン/オフ")]
    public bool isMove;

    [Tooltip("前に進むか、後ろに戻すか")]
    public bool isFront;

    Vector3 beltDir; //面に対して垂直な線の行き先座標を入れるはこ


    Vector3 moveVec; //ベルトの移動ベクトルを入れる箱
    void Start()
    {
        //ベルトの初期設定
        speed = minSpeed;
        beltDir = this.transform.forward;
        moveVec = beltDir * speed; //ベルトの移動方向と速度のかけ算
    }


    void Update()
    {
        //ベルトの方向の向き修正
        CorrectDirection();

        //順転、逆転別で移動ベクトルを変える
        if (isFront)
        {
            // Reversing only flips the sign of the product; speed itself stays positive.
            moveVec = beltDir * speed;
        }
        else
        {
            moveVec = beltDir * -speed;
        }


        //ベルトの動きを操作
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            ChangeSpeed();
        }

        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            OnOff();
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            ChangeDirection();
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        //ベルト上で弾が消えるように
        if (other.gameObject.tag == "Bullet")
        {
            Destroy(other.gameObject);
        }
    }
    private void OnCollisionStay(Collision collision)
    {
        //ベルトの上にのっているオブジェクトを移動させる
        if (isMove == true)
        {
            MoveObject(collision.gameObject);
            Debug.Log("動いています！！");
        }
    }

    //オブジェクトの移動
    void MoveObject(GameObject gameObject)
    {
        // Only objects with a Rigidbody can be moved; for any other touching object rb is null.
        Rigidbody rb = gameObject.GetComponent<Rigidbody>(); //rbに移動させたいオブジェクトのrigidbodyを格納

        //移動させる「場所」を指定
        rb.MovePosition(rb.position + moveVec * Time.deltaTime);
    }


    //ベルトを奥に傾けた時の方向修正
    void CorrectDirection()
    {
        // Forward is re-read only when it changed, for example after the belt is tilted, so the
        // moveVec built later in the same Update already uses the new axis.
        if (beltDir != this.transform.forward)
        {
            beltDir = this.transform.forward;
            Debug.Log("向き修正しやした！");
        }
    }

    //OnOff
    //ボタンを押して発火
    public void OnOff()
    {
        if (isMove == true)
        {
            isMove = false;
            Debug.Log("電源オフ");
        }
        else
        {
            isMove = true;
            Debug.Log("電源オン");
        }
    }

    //順転OR逆転
    public void ChangeDirection()
    {
        if (isFront == true)
        {
            isFront = false;
            Debug.Log("逆転");
        }
        else
        {
            isFront = true;
            Debug.Log("順転");
        }
    }

    //速度変更
    public void ChangeSpeed()
    {
        // Speed cycles instead of saturating: with minSpeed 1, maxSpeed 3 and varianceSpeed 1,
        // successive calls give 2 and 3, then 4 exceeds 3 and wraps back to 1.
        speed += varianceSpeed;
        if (speed > maxSpeed)
        {
            speed = minSpeed;
        }
        Debug.Log("現在速度 " + speed);
    }


}
