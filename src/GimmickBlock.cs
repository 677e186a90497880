/*
 * A gimmick block whose behaviour is chosen by statusID and carried out by GimmickBlockController.
 * Touching the player passes the status, the player's models and this block to ActionByStatus.
 * Changing the status first undoes the old one and then applies the new one through the
 * controller. The warp target is looked up by SetWarpToPos, which GimmickController calls at
 * start.
 */
using UnityEngine;

public class GimmickBlock : MonoBehaviour
{
    [SerializeField]
    private int blockID;

    [SerializeField]
    private int statusID;

    //壁
    [SerializeField]
    private GameObject WallSwitch;

    //ワープオブジェクトの親
    [SerializeField]
    private GameObject WarpObj;

    //ワープライン
    [SerializeField]
    private GameObject WarpLine;

    //黄ギミック用マテリアル
    [SerializeField]
    private Material transMat;

    //デフォルトのマテリアル
    Material defaultMat;

    //GimmickManager
    GimmickBlockController gbc;

    //ワープ先
    private GameObject warpToObj;

    //先ワープ判定
    public bool warpJudge = false;

    PlayerController playerController;

    // Start is called before the first frame update
    void Start()
    {
        gbc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GimmickBlockController>();

        playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

        SetDefaultMat();
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Status 4 is also sent once on first contact, with null models, in addition to the
        // per-step calls from OnCollisionStay.
        if(collision.gameObject.CompareTag("Player") && statusID == 4)
        {
            Debug.Log("作動、ID:" + statusID);
            //ワープさせる
            gbc.ActionByStatus(statusID, collision.gameObject, null, null, this);
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        //プレイヤーと接触しているとき
        if (collision.gameObject.CompareTag("Player") && playerController.GetIsCollisionCenter(this.transform))
        {
            // Fires on every physics step of contact while the player's x is within firstSpeed ×
            // speedChangeRatio × speedRatioByFrame of this block's x. For example, firstSpeed 1,
            // ratio 1 and 0.01 give a window of 0.01, so the block acts only near its centre.
            gbc.ActionByStatus(statusID, collision.gameObject, playerController.GetPlayerModel(), playerController.GetWarpModel(), this);
        }
    }

    //デフォルトのマテリアルをセット
    private void SetDefaultMat()
    {
        //Rendererコンポーネントを持っているとき
        if (GetComponent<Renderer>() != null)
            defaultMat = GetComponent<Renderer>().material;
    }

    public int GetBlockID() { return blockID; }

    public int GetStatusID() { return statusID; }

    /// <summary>
    /// Holds the material read in Start; this stays null when the block has no Renderer.
    /// </summary>
    public Material GetDefaultMaterial() {return defaultMat;}

    public Material GetTransMaterial() { return transMat; }

    public bool GetWarpJudge() { return warpJudge; }

    /// <summary>
    /// Turns the warp object and its line on or off together. When turning them on, the line is
    /// first aimed at warpToObj, so SetWarpToPos must already have set it.
    /// </summary>
    public void SetActiveWarpObj(bool isActive)
    {
        WarpObj.SetActive(isActive);
        if(isActive == true)
        {
            WarpLine.transform.LookAt(warpToObj.transform.position);
        }
        
        WarpLine.SetActive(isActive);
    }

    public GameObject GetWarpToObj() { return warpToObj; }

    public void SetWarpJudge(bool warped) { warpJudge = warped; }

    public void SetStatusID(int id) 
    {
        //ステータス変更前の状態を戻す
        gbc.ResetByStatus(WallSwitch, statusID, gameObject, WarpObj, WarpLine);

        // Overwritten only after ResetByStatus has undone the previous status using the old
        // statusID; ChangeByStatus then applies the new one.
        statusID = id;

        //ステータス更新
        gbc.ChangeByStatus(WallSwitch, id, gameObject, WarpObj, WarpLine);
    }

    public void SetWarpToPos()
    {
        // gbc may still be null here, because GimmickController's Start can call this before this
        // block's Start has run, so the controller is looked up on demand.
        if(gbc == null)
            gbc =  GameObject.FindGameObjectWithTag("GameController").GetComponent<GimmickBlockController>();

        this.warpToObj = gbc.GetWarpToPosition(this.gameObject, this);
    }
}
