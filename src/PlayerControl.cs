using UnityEngine;

public class PlayerControl : MonoBehaviour
{

    public float speed;          //プレイヤーの移動速度
    public float rotateSpeed;    //回転速度
    public float jumpPower;

    private Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = this.gameObject.GetComponent<Rigidbody>();
        if (speed == 0)
        {
            speed = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey("w"))  //"w"ボタンを押すと前に進む処理
        {
            transform.position += transform.forward * speed * Time.deltaTime;  //自分<->前後方向
        }
        //バックしたい時
        if (Input.GetKey("s"))    //"s"ボタンを押すと後ろに進む処理
        {
            transform.position += -transform.forward * speed * Time.deltaTime;   //自分<->前後方向
        }
        
        //右に回転
        if (Input.GetKey("d")) //"d"ボタンを押すと右に曲がる処理                                                     
        {
            transform.Rotate(transform.up * rotateSpeed * Time.deltaTime); 
        }
       //左に回転
        if(Input.GetKey("a")) //"a"ボタンを押すと左に曲がる処理
        {
            transform.Rotate(-transform.up * rotateSpeed * Time.deltaTime);
        }
        //ジャンプ
        if(Input.GetKeyDown(KeyCode.Space))
        {
            rb.AddForce(transform.up * jumpPower * Time.deltaTime*100);
        }
    }
}
