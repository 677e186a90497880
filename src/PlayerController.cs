/*
 * Moves the player along x by translating it directly each physics step. It turns the player
 * around at walls, keeps it moving while it falls, follows slope directions and holds it still
 * over wall switches, while a swaying model shows which way it faces. The working speed is kept in
 * speed; SetTmpSpeed parks it in tmpS when a fall starts and SetSpeed restores it on landing. The
 * global Stop flag drives resets: while stopped, the body is made kinematic and put back at its
 * start, and clearing the flag hands it back to physics. Collisions, triggers and Update set flags
 * that FixedUpdate and CheckReflectionByWall act on.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Units moved per physics step per unit of speed. For example, speed 2, this 0.01 and
    /// speedChangeRatio 1.25 move the player 0.025 per step.
    /// </summary>
    [SerializeField]
    private float speedRatioByFrame = 0.01f;  //プレイヤーの移動速度調整用

    [SerializeField]
    private float firstSpeed; //初めのスピード

    [SerializeField]
    private float jumpForce; //ジャンプ力

    private float angle = 20f; //ゆれの角度

    private float rotateSpeed = 3f; //ゆれの速さ

    public float speedChangeRatio = 1f; //プレイヤーの移動速度係数

    /// <summary>
    /// Holds speed while it is parked during a fall. Whenever this is non-zero, FixedUpdate moves
    /// with it instead of speed.
    /// </summary>
    private float tmpS; //スピードの一時保存用変数

    /// <summary>
    /// Set once the player has been sent back to the start while stopped. It makes CheckPlayerStop
    /// reset only once per stop, and makes FixedUpdate snap the model back to the facing for speed.
    /// </summary>
    private bool rbInitialized = false; //Rigidbodyを初期化するかどうか

    Rigidbody rb; //Rigidbodyの管理用

    [SerializeField]
    private GameObject model; //プレイヤーのモデル

    [SerializeField]
    private GameObject warpModel; //ワープ用プレイヤーのモデル

    WallActiveSwitch wallActiveSwitch; //壁判定管理用オブジェクト

    /// <summary>
    /// Set while the player is over a wall switch's centre. FixedUpdate then stops horizontal
    /// motion until a landing after a fall clears it.
    /// </summary>
    [SerializeField]
    private bool isCollisionWallSwitch; //壁判定のところとぶつかってるか

    [SerializeField]
    private bool isFalling; //落下判定

    [SerializeField]
    private float speed; //実際に動くときのスピード変数

    Vector3 defPos; //デフォルトの座標

    Quaternion defaultModelRot;

    /// <summary>
    /// Time added up over moving physics steps; it drives the sway sine wave.
    /// </summary>
    float sec;

    Quaternion defaultRotation;

    Animator animator;

    [SerializeField]
    Stop stop;

    /// <summary>
    /// Normalised slope direction taken from the Slope trigger; zero when the player is off slopes.
    /// </summary>
    private Vector3 slopeVec = Vector3.zero;

    bool isSlope;

    bool isWarping; //ワープ中かどうか

    CuePlayAtomExPlayer AudioPlayer; //AudioManager player

    bool isCollisionWarpGimmickBlock; //左右のワープブロック判定

    public bool playeIsReflectionByWall; //反射判定フラグ

    // Start is called before the first frame update
    void Start()
    {
        rb = this.GetComponent<Rigidbody>();
        wallActiveSwitch = GetComponent<WallActiveSwitch>();
        AudioPlayer = GameObject.FindGameObjectWithTag("CueSheet").GetComponent<CuePlayAtomExPlayer>();
        speed = firstSpeed;
        defPos = this.transform.position;
        defaultRotation = this.transform.rotation;
        defaultModelRot = model.transform.rotation;
        animator = model.GetComponent<Animator>();

        AdjustPlayerModelRotation(speed);
    }

    // Update is called once per frame
    void Update()
    {
        CheckPlayerStop(); //プレイヤーを停止させるかチェック

        // Bounces flagged in OnCollisionEnter are applied here, in Update, rather than inside the
        // collision callback.
        CheckReflectionByWall(); //跳ね返りチェック
    }

    private void FixedUpdate()
    {
        //判定オブジェクトとぶつかってない時
        if (isCollisionWallSwitch == false)
        {
            float moveSpeed = 0;


            // While a speed is parked in tmpS, or while warping, movement and facing use tmpS,
            // since speed is 0 during a fall; so a falling player keeps moving along x.
            if (isWarping || tmpS != 0f)
            {
                moveSpeed = tmpS;
            }
            else
            {
                moveSpeed = speed;
            }

            if (isSlope)
            {
                Vector3 movePos = Vector3.zero;

                // A leftward slope vector is negated, so the x part of the step always has the
                // sign of moveSpeed. For example, slope (−0.6, 0.8) at moveSpeed 1 with default
                // ratios becomes a step of (0.006, −0.008).
                if(slopeVec.x >= 0f)
                {
                    movePos = new Vector3(slopeVec.x * moveSpeed * speedRatioByFrame * speedChangeRatio, slopeVec.y * moveSpeed * speedRatioByFrame * speedChangeRatio, 0);
                }
                else
                {
                    float px = slopeVec.x * moveSpeed * speedRatioByFrame * speedChangeRatio;
                    float py = slopeVec.y * moveSpeed * speedRatioByFrame * speedChangeRatio;

                    movePos = new Vector3(-px, -py, 0);
                }
                // Translate works in the player's local space, so the body's own rotation affects
                // the direction.
                transform.Translate(movePos);//プレイヤー移動

            }
            else if(!isWarping)
            {
                // Plain horizontal step; off slopes, a warping player is not translated at all.
                this.transform.Translate(moveSpeed * speedRatioByFrame * speedChangeRatio, 0, 0);//プレイヤー移動
            }
            

            sec += Time.deltaTime;

            // Sway of ±angle degrees around up, layered on the resting rotation and the facing for
            // the sign of moveSpeed. The speed toggle also speeds up the sway.
            model.transform.rotation = Quaternion.AngleAxis(Mathf.Sin(sec * rotateSpeed * speedChangeRatio) * angle, Vector3.up) * defaultModelRot * GetPlayerModelRotation(moveSpeed);
        //判定オブジェクトとぶつかってるとき
        }
        else
        {
            // Clears horizontal velocity but keeps vertical velocity, so the player can still fall
            // while held at a wall switch.
            rb.velocity = new Vector3(0, rb.velocity.y, 0);//プレイヤー停止

        }


        //変更された回転量を反映させない
        if(rbInitialized && model.transform.rotation != defaultModelRot)
        {
            // While reset at the start, any sway left on the model is undone and the model is
            // turned to face by speed; this repeats on each step where the rotation differs.
            model.transform.rotation = defaultModelRot;
            warpModel.transform.rotation = defaultModelRot;

            AdjustPlayerModelRotation(speed);
        }
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        //壁とぶつかったとき
        if (collision.gameObject.CompareTag("Wall"))
        {
            //ワープ中のとき
            if (isWarping && CheckReflectNecessary(collision.transform.position.x, this.transform.position.x, tmpS))
            {
                
                // While warping, a wall bounces the player only if it lies ahead in the parked
                // direction of travel, as judged by CheckReflectNecessary.
                playeIsReflectionByWall = true;

            }
            else if(!isWarping && !isCollisionWarpGimmickBlock) //ワープ中でないとき
            {
                // Outside a warp, a wall bounces the player unless contact with a status-1 block
                // that has a warp target is pending; SetIsWarping clears that flag.
                playeIsReflectionByWall = true;
            }

            Debug.Log(collision.transform.parent.name + ":" + collision.gameObject.name);
            
        }

        //床とぶつかったとき
        if(collision.gameObject.CompareTag("Ground") || collision.gameObject.CompareTag("Gimmick"))
        {
            if (isFalling)
            {
                // Landing after a fall turns walls back on, restores the parked speed and releases
                // any wall-switch hold.
                wallActiveSwitch.ChangeActiveWall(true);
                this.SetSpeed(); 
                isCollisionWallSwitch = false;

                isFalling = false;
                
            }
        }

        if (collision.gameObject.CompareTag("Gimmick"))
        {
            GimmickBlock gb = collision.gameObject.GetComponent<GimmickBlock>();

            // CheckHasWarpToPos treats a target named like Unity's default new GameObject as
            // having no target.
            if(gb.GetStatusID() == 1 && CheckHasWarpToPos(gb))
            {
                isCollisionWarpGimmickBlock = true;//左右のワープブロック判定
            }
                
        }

        if(collision.gameObject.CompareTag("Ground") || collision.gameObject.CompareTag("Gimmick"))
        {
            // Landing sound 3 plays and the animator's isStop flag is cleared on every ground or
            // gimmick contact, not only after a fall.
            AudioPlayer.PlaySE(3);
            SetAnimationStop(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        //落下判定エリアと重なっている時
        if (other.gameObject.tag == "FallSwitch" && !isFalling)
        {
            // Entering a fall zone parks the speed, zeroes velocity and marks the player as
            // falling. The !isFalling check keeps a second zone from overwriting tmpS with the
            // already-zeroed speed.
            SetTmpSpeed();
            rb.velocity = Vector3.zero;
            isFalling = true;

            // Sound 4 and the stopped animation are skipped while the game is stopped.
            if(!Stop.instance.isStop) {
                AudioPlayer.PlaySE(4);
                SetAnimationStop(true);
            }

        }
        //移動上限に重なっている時
        if (other.gameObject.tag == "Limit")
        {
            // Reaching the limit calls Stop and puts the speed back to its starting value.
            stop.SetStop();
            speed = firstSpeed;
        }

        //坂と衝突しているとき
        if (other.gameObject.tag == "Slope" && !isSlope)
        {

            Vector2 s = other.GetComponent<Slope>().GetSlope();
            Debug.Log("slope:" + s);
            
            slopeVec = new Vector3(s.x, s.y, 0);

            // Gravity is turned off on slopes, so only the slope-aligned translation moves the
            // player.
            rb.useGravity = false;

            isSlope = true;

        }
    }

    private void OnTriggerStay(Collider other)
    {
        //壁
        if (other.gameObject.tag == "WallSwitch")
        {
            //スタートオブジェクトもしくは中心と当たっているとき、壁判定オブジェクトを変更
            if (other.GetComponent<WallSwitchStatus>().GetIsStartSwitch() || this.GetIsCollisionCenter(other.transform))
            {
                // Over a switch's centre, or any start switch, walls are switched off and the
                // player is held in place until it next lands after a fall.
                wallActiveSwitch.ChangeActiveWall(false);
                isCollisionWallSwitch = true;
            }

                
            
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Slope")
        {
            slopeVec = Vector3.zero;
            isSlope = false;

            rb.useGravity = true;
        }

    }

    //プレイヤーの停止をチェック
    private void CheckPlayerStop()
    {
        if(Stop.instance.isStop)
        {
            // On the first frame of a stop, the player is returned to the start; rbInitialized
            // keeps this to once per stop.
            if(rbInitialized == false)
            {
                InitializePosition();
                SetAnimationStop(Stop.instance.isStop);
                
            }
        }
        else
        {
            if(rbInitialized)
            {
                // When the stop ends, physics takes over again and rbInitialized is cleared so the
                // next stop can reset the player.
                rb.isKinematic = false;
                rbInitialized = false;

                SetAnimationStop(Stop.instance.isStop);
            }
            
        }
    }

    //反射が必要かどうかをチェック
    private bool CheckReflectNecessary(float wallPosX, float pPosX, float pSpeed)
    {
        float checkValue = wallPosX - pPosX;

        // True when the wall is on the side the player is heading. For example, wall at x 5,
        // player at 3 and speed +1 give checkValue 2 with speed ≥ 0, so the player bounces; a wall
        // behind the player gives false.
        if(checkValue < 0 && pSpeed < 0 || checkValue >= 0 && pSpeed >= 0)
        {
            return true;
        }

        return false;
    }

    //反射をチェック
    private void CheckReflectionByWall()
    {
        //反射判定がTrue、かつワープ中でないとき
        if(playeIsReflectionByWall == true && !isWarping)
        {
            // Reverses direction and flips the model, then clears the flag so one contact causes
            // one turn. While warping, the flag stays set and the turn waits until the warp ends.
            speed *= -1;
            AdjustPlayerModelRotation(speed);

            playeIsReflectionByWall = false;
        }
    }

    /// <summary>
    /// Restores the parked speed and clears tmpS so FixedUpdate goes back to using speed; returns
    /// the restored value.
    /// </summary>
    public float SetSpeed()
    {
        speed = tmpS;
        tmpS = 0;

        return speed;
    }

    public void SetTmpSpeed()
    {
        // A second call without SetSpeed in between would park 0 and lose the speed. The model
        // faces by the parked value, since speed is now 0.
        tmpS = speed;
        speed = 0;

        AdjustPlayerModelRotation(tmpS);
    }

    public void SetspeedChangeRatio(float ratio)
    {
        speedChangeRatio = ratio;
    }

    public GameObject GetPlayerModel()
    {
        return model;
    }

    public GameObject GetWarpModel()
    {
        return warpModel;
    }

    public bool CheckHasWarpToPos(GimmickBlock gb)
    {
        if(gb.GetWarpToObj().name != "New Game Object")
        {
            return true;
        }

        return false;
    }

    public void SetIsWarping(bool iswarp)
    {
        isWarping = iswarp;

        // Any change of warp state clears the pending warp-block flag that suppresses wall
        // bounces.
        if (isCollisionWarpGimmickBlock)
            isCollisionWarpGimmickBlock = false;
    }

    //プレイヤーのモデルの回転を速度によって調整
    public void AdjustPlayerModelRotation(float speed) {
        // Zero speed gets the same facing as positive speed; both models turn together so the warp
        // model matches.
        if (speed >= 0f)
        {
            model.transform.rotation = Quaternion.Euler(0, -90f, 0);
            warpModel.transform.rotation = Quaternion.Euler(0, -90f, 0);
        }
        else
        {
            model.transform.rotation = Quaternion.Euler(0, 90f, 0);
            warpModel.transform.rotation = Quaternion.Euler(0, 90f, 0);
        }

    }

    //モデルの回転をリターンする関数
    public Quaternion GetPlayerModelRotation(float speed)
    {
        // Same mapping as AdjustPlayerModelRotation, but the rotation is returned instead of
        // applied, so FixedUpdate can combine it with the sway.
        if (speed >= 0f)
        {
            return Quaternion.Euler(0, -90f, 0);

        }
        else
        {
            return Quaternion.Euler(0, 90f, 0);

        }
    }

    public void SetIsFalling(bool isFall)
    {
        this.isFalling = isFall;
    }
    public void SetAnimationStop(bool isStop)
    {
        // With no Animator, SetBool on null throws NullReferenceException; that is caught here, so
        // the animation is simply skipped.
        try {
            animator.SetBool("isStop", isStop);
        }catch(System.NullReferenceException) {
            //何もしない
        }
    }

    //Rigidbodyの初期化
    public void InitializePosition()
    {
        // Made kinematic first so physics does not move the body while it is placed at the start.
        rb.isKinematic = true;
        this.transform.position = defPos;
        rbInitialized = true;
        speed = firstSpeed;

        AdjustPlayerModelRotation(speed);
    }

    /// <summary>
    /// Unlike InitializePosition, this also restores the resting model rotation and the animator
    /// state before facing by speed. Setting rbInitialized stops CheckPlayerStop from resetting the
    /// player again.
    /// </summary>
    public void ResetPosition()
    {
        rb.isKinematic = true;
        this.transform.position = defPos;
        SetAnimationStop(Stop.instance.isStop);

        model.transform.rotation = defaultModelRot;
        warpModel.transform.rotation = defaultModelRot;

        speed = firstSpeed;
        AdjustPlayerModelRotation(speed);

        rbInitialized = true;
    }

    //スタートオブジェクトもしくは中心と当たっているか判定
    public bool GetIsCollisionCenter(Transform collisionTfm)
    {
        // The window is one step at the starting speed: firstSpeed 1, ratio 1.25 and 0.01 give
        // 0.0125, so contact counts only very near the other object's x.
        return Mathf.Abs(this.transform.position.x - collisionTfm.position.x) <= firstSpeed * speedChangeRatio * speedRatioByFrame;
    }
}
