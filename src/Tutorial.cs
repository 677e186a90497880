/*
 * Runs the tutorial stage: an opening camera sequence, a start button that sets the player
 * walking, click-to-open gimmick menus, and reactions to walls, enemies, lasers and the goal.
 * Start hides the buttons and menus, records reference positions and launches Camera1, and the
 * start and restart buttons then appear on timers. Update turns the player to match isRight, moves
 * it while isPlayerMove is set and raycasts mouse clicks. The collision and trigger handlers flip
 * isRight, stop movement or set this object's position to a recorded point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;
using DG.Tweening;
//GameSceneのチュートリアルはほとんどここに集約されています
public class Tutorial : MonoBehaviour
{

    public CinemachineVirtualCamera vcam1; //最初のカメラ
    public CinemachineVirtualCamera vcam2; //障害物にぶつかったときカメラ
    public CinemachineVirtualCamera vcam3; //ゴール付近のカメラ

    public bool isStartButton; //スタートボタンを押されたら発動
    public bool isPlayerMove = false; //プレイヤーが動き始めたら発動
    bool isRight; //走っている方角を判定する
    public bool isWarp; //ワープを選択したチェック

    [SerializeField]
    GameObject player, startButtonObj, restartButtonObj; //プレイヤーとボタンオブジェクト
    public GameObject switch1, switch2;
    public GameObject floor; //床
    public GameObject UI1, UI2;
    public GameObject stopObj; //UIを表示開始の位置取り
    public GameObject warpObj;
    GameObject clickedGameObject; //クリックされたオブジェクト
    Vector3 playerPos; //プレイヤーのポジション
    Vector3 firstPos; //プレイヤーの最初の位置
    Vector3 warpPos, warpPos1, warpPos2; //ワープしたときの位置
    Vector3 stopPos; //赤のUI位置
    public float speed = 3f; //プレイヤーのスピード
    public Transform warpTrans; //障害物にぶつかったとき
    public Transform warpTrans1; //ワープしたとき
    public Transform warpTrans2; //違うギミックを取得して同じギミックを選択したとき
    StartButtonAnim sAnim;
    RestartButtonAnim rAnim;
    Animator rule1Anim, rule2Anim; //ルールのアニメーションの宣言
    void Start()
    {
        startButtonObj.SetActive(false); //UIsetActive
        restartButtonObj.SetActive(false);
        warpObj.SetActive(false);
        // Cinemachine shows the live virtual camera with the highest Priority, so vcam1 (10)
        // starts in front of vcam2 (5).
        vcam1.Priority = 10; //カメラの設定
        vcam2.Priority = 5;
        UI1.SetActive(false);
        UI2.SetActive(false);
        switch1.SetActive(false); //Active

        // firstPos is this object's start position; RestartButton puts the player back there.
        firstPos = this.transform.position; //safePos取得
        warpPos = warpTrans.position;
        warpPos1 = warpTrans1.position;
        warpPos2 = warpTrans2.position; //warpTrans.position取得
        isRight = true;
        stopPos = stopObj.transform.position;
        sAnim = startButtonObj.GetComponent<StartButtonAnim>();
        rAnim = restartButtonObj.GetComponent<RestartButtonAnim>();
        rule1Anim = switch1.GetComponent<Animator>();
        rule2Anim = switch2.GetComponent<Animator>(); //設定

        rule2Anim.ResetTrigger("Rule2"); //Resetしないと動かないです

        StartCoroutine(Camera1()); //開始指示のタイマー


    }


    void Update()
    {
        playerPos = this.transform.position;
        if (isRight)
        {
            player.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        if (!isRight)
        {
            player.transform.localRotation = Quaternion.Euler(0, -180, 0);
        }
        //プレイヤーの移動
        if (isPlayerMove)
        {
            // Each frame the player advances along this object's right axis by speed times frame
            // time, for example 3 units per second at the default speed.
            player.transform.position += this.transform.right * speed * Time.deltaTime;
        }

        //Clickされたら
        if (Input.GetMouseButtonDown(0))
        {
            clickedGameObject = null; //まずはnull
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); //座標設定（orthograhic：平行な平面上、perspective：奥，手前）
            RaycastHit hit= new RaycastHit();
            if (Physics.Raycast(ray, out hit))
            {
                clickedGameObject = hit.collider.gameObject;

                // CompareTag is case-sensitive, so Item and item are separate tags that open UI1
                // and UI2 respectively.
                if (clickedGameObject.CompareTag("Item")) //クリックされたのが「Item」タグのオブジェクトなら
                {
                    UI1.SetActive(true);

                }

                if (clickedGameObject.CompareTag("item")) //クリックされたのが「item」タグのオブジェクトなら
                {
                    UI2.SetActive(true);
                }
            }
        }
    }

    //プレイヤーがタグ付けされたオブジェクトに触れたとき
    public void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Wall")
        {
            // Each Wall contact toggles the facing, so the player turns around at every wall.
            isRight = !isRight;

        }

        if (other.gameObject.tag == "Finish") // 止まるオブジェクトのタグ 
        {
            isPlayerMove = false;
        }
        if (other.gameObject.tag == "Enemy")
        {
            // Enemy contact sets this object straight to the recorded warpTrans position without
            // stopping movement.
            this.transform.position = warpPos; //障害物にぶつかった位置からワープ
        }



    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Stage")
        {
            isPlayerMove = false;
            // Tweens this object one unit along world x over one second after movement stops;
            // vcam3's Priority of 20 beats every other camera, so it takes over.
            this.transform.DOMove(this.transform.position + new Vector3(1, 0, 0), 1.0f);
            vcam3.Priority = 20;
            rule2();

        }
        // A Laser only moves this object to warpPos2 while WarpButton has set isWarp; None clears
        // that flag.
        if (isWarp && other.gameObject.tag == "Laser")
        {
            this.transform.position = warpPos2;
        }
    }
    public void StartButton() //開始ボタンを押したときの処理（OnClickで起動)
    {
        isPlayerMove = true;
        // The coroutine is started by name, so renaming Restart breaks this call without a compile
        // error.
        StartCoroutine("Restart");
        UI1.SetActive(false);
        UI2.SetActive(false);
    }

    public void RestartButton()
    {
        isPlayerMove = false;
        // Only the player's position and facing are reset; two seconds later SetRule hides floor
        // and shows switch1.
        player.transform.position = firstPos;
        isRight = true;
        StartCoroutine("SetRule");
        rule1Anim.SetTrigger("Rule1");
    }

    public void WarpButton()
    {
        isWarp = true;
        warpObj.SetActive(true);
    }

    public void None()
    {
        isWarp = false;
        warpObj.SetActive(false);
    }

    void rule2()
    {
        rule2Anim.SetTrigger("Rule2");
    }

    IEnumerator Camera1()
    {
        // At 1.5 s vcam2 (15) takes over, at 4.5 s vcam1 is back in front, and at 7.5 s the start
        // button appears and plays its animation.
        yield return new WaitForSeconds(1.5f);
        vcam2.Priority = 15;
        yield return new WaitForSeconds(3f);
        vcam2.Priority = 5;
        vcam1.Priority = 10;
        yield return new WaitForSeconds(3f);
        startButtonObj.SetActive(true);
        sAnim.StartAnim();
    }

    IEnumerator Restart()
    {
        // The restart button appears four seconds after StartButton is pressed.
        yield return new WaitForSeconds(4);
        restartButtonObj.SetActive(true);
        rAnim.RestartAnim();
    }

    IEnumerator SetRule()
    {
        yield return new WaitForSeconds(2);
        floor.SetActive(false);
        switch1.SetActive(true);
    }
    
}
