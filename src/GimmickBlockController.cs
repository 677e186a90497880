/*
 * Applies the effects of a gimmick block's mode number. Mode 1 warps; mode 2 makes the block
 * passable and see-through; mode 3 plays a sound and calls the Stop component; mode 4 shows the
 * goal text once; mode 0 does nothing. ResetByStatus undoes the setup of the previous mode and
 * ChangeByStatus applies the setup of the new one, so a mode change calls them in that order.
 * ActionByStatus runs the mode's action on request. The GimmickController, found by its
 * GameController tag, supplies block groups by ID for warp targets and is told when a warp
 * finishes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// GimmickBlockのMode変更に関するスクリプト。
/// PreviewVer.
/// </summary>
public class GimmickBlockController : MonoBehaviour
{
    /// <summary>
    /// Looked up in Start, and again in GetWarpToPosition if that method runs before Start.
    /// </summary>
    private GimmickController gc;

    //ワープ先に使うAtag付きオブジェクト
    private List<GameObject> targets;
    //ワープ先に使う最も近いAtag付きオブジェクト
    private GameObject nearObj;

    public GameObject goalTextObj;  //ゴール時に表示するテキスト

    [SerializeField] 
    private Stop stop;

    [SerializeField]
    private CuePlayAtomExPlayer AudioPlayer;

    /// <summary>
    /// Guards Goal so that the BGM and the goal text trigger only the first time.
    /// </summary>
    private bool isGoal;

    private void Start()
    {
        gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GimmickController>();
    }


    public void ActionByStatus(int mode, GameObject player, GameObject playerModel, GameObject playerWarpModel, GimmickBlock block)
    {
        // Mode 2 has no action here. Its effect lives entirely in the collider and material
        // changes made by ChangeByStatus.
        switch (mode)
        {
            default:
                break;
            case 1:
                Warp(player, playerModel, playerWarpModel, block);
                break;
            case 2:
                break;
            case 3:
                Death();
                break;
            case 4:
                Goal();
                break;
            case 0:
                break;

        }
    }

    public void ResetByStatus(GameObject wallSwitch, int beforeMode, GameObject block, GameObject warpObj, GameObject warpLine)
    {
        Renderer rd = block.GetComponent<Renderer>();

        switch (beforeMode)
        {
            default:
                break;
            case 1:
                // Turns off the block's warp flag and hides its warp marker and line, reversing
                // case 1 of ChangeByStatus.
                block.GetComponent<GimmickBlock>().SetWarpJudge(false);
                warpObj.SetActive(false);
                warpLine.SetActive(false);
                break;
            case 2:
                // GetComponentInChildren also searches the block itself, so childCol may be the
                // same collider as col.
                Collider col = block.GetComponent<Collider>();
                Collider childCol = block.GetComponentInChildren<Collider>();
                //defaultMatは初期値として非表示になるが、Startで更新される
                ResetInvisible(col, childCol, rd, block.GetComponent<GimmickBlock>().GetDefaultMaterial());
                ChangeWallSwitchActive(wallSwitch, false);
                break;
            case 0:
            case 3:
            case 4:
                break;
        }
    }

    public void ChangeByStatus(GameObject wallSwitch, int afterMode, GameObject block, GameObject warpObj, GameObject warpLine)
    {
        Renderer rd = block.GetComponent<Renderer>();
        switch (afterMode)
        {
            default:
                break;
            case 1:
                GimmickBlock gb = block.GetComponent<GimmickBlock>();
                gb.SetWarpJudge(true);
                warpObj.SetActive(true);
                // The line is aimed at the block's stored warp target before it is shown.
                warpLine.transform.LookAt(gb.GetWarpToObj().transform.position);
                warpLine.SetActive(true);
                break;
            case 2:
                Collider col = block.GetComponent<Collider>();
                Collider childCol = block.GetComponentInChildren<Collider>();
                Invisible(col, childCol, rd, block.GetComponent<GimmickBlock>().GetTransMaterial());
                ChangeWallSwitchActive(wallSwitch, true);
                break;
            case 0:
            case 3:
            case 4:
                break;
        }
    }

    /// <summary>
    /// Declared async void so the two dissolve waits do not block the frame; callers cannot await
    /// it. Both blocks' warp flags are cleared before the first await, so another trigger during
    /// the animation finds GetWarpJudge false.
    /// </summary>
    private async void Warp(GameObject player, GameObject playerModel, GameObject playerWarpModel, GimmickBlock block)
    {
        PlayerController pc = player.GetComponent<PlayerController>();
        if (block.GetWarpJudge())
        {
            Debug.Log("移動処理実行");

            nearObj = block.GetWarpToObj();
            // GetWarpToPosition may return a bare new GameObject with no GimmickBlock, and this
            // check rejects it.
            if (nearObj != null && nearObj.GetComponent<GimmickBlock>() != null)
            {
                //移動中はプレイヤーの速度を変更させない
                pc.SetIsWarping(true);

                nearObj.GetComponent<GimmickBlock>().SetWarpJudge(false);
                Debug.Log("移動先のBlockID：" + nearObj);
                block.SetWarpJudge(false);
                               

                //SE再生
                AudioPlayer.PlaySE(7);

                //落下速度の保管
                pc.SetTmpSpeed();

                //プレイヤーモデルの入れ替え
                playerModel.SetActive(false);
                playerWarpModel.SetActive(true);

                PlayerDissolveController pdc = playerWarpModel.GetComponent<PlayerDissolveController>();
                // DissolveCorou(1) plays the dissolve-out. The delay that follows converts
                // GetDissolveTime seconds to milliseconds (for example, 0.8 s becomes 800 ms), so
                // the move waits for the dissolve-out to end.
                StartCoroutine(pdc.DissolveCorou(1));
                
                //dissolveアニメーションのフレームレートは30
                await Task.Delay((int)(pdc.GetDissolveTime() * 1000));


                // The player lands half a unit above the target, with z forced to 0.
                player.transform.position = new Vector3(nearObj.transform.position.x, nearObj.transform.position.y + 0.5f, 0);
                // Dissolves back in at the new spot, then waits the same time before swapping the
                // models back.
                StartCoroutine(pdc.DissolveCorou(0));
                await Task.Delay((int)(pdc.GetDissolveTime() * 1000));

                playerWarpModel.SetActive(false);
                playerModel.SetActive(true);

                //落下速度をセット
                float speed = pc.SetSpeed();
                Debug.Log("セット");

                //プレイヤーモデルの向きを調整
                pc.AdjustPlayerModelRotation(speed);

                pc.SetIsWarping(false);

                //StatusPartの変更管理
                gc.ResetStatusPart(block.GetBlockID());
            }
        }
    }


    /// <summary>
    /// blockObj(ワープ前のオブジェクト）からワープ先でIDが最も近いオブジェクトを辞書型配列から送る関数
    /// </summary>
    /// <param name="blockObj">ワープ前のオブジェクト</param>
    /// <returns>ワープ先の座標</returns>
    public GameObject GetWarpToPosition(GameObject blockObj, GimmickBlock block)
    {
        GameObject nearPosObj = null;

        if (gc == null)
        {
            gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GimmickController>();
        }

        // Candidates are the blocks registered under this block's ID, that is, its own group.
        targets = gc.GetGimmickBlockList()[block.GetBlockID()];

        //最も近いオブジェクトまでの距離
        float nearDistance = 1000f;

        // Picks the nearest candidate: with others at 3 and 5 units, 3 wins. Blocks within 0.01
        // units, or 1000 units or more away, are never chosen.
        foreach (GameObject target in targets)
        {
            if (target != blockObj)
            {
                //配列から返された距離が近かったら、座標、IDを更新
                float blockDistance = Vector3.Distance(blockObj.transform.position, target.transform.position);

                if ((blockDistance > 0.01f) && (nearDistance > blockDistance))
                {
                    nearDistance = blockDistance;
                    nearPosObj = target;
                }
            }
        }
        // No other block in the group: an empty object stands for "no target".
        return nearPosObj != null ? nearPosObj : new GameObject();
    }

    //ブロックのColliderをOFFにし、Materialを透過用に変更する。
    private void Invisible(Collider col, Collider childCol, Renderer rd, Material warpMat)
    {
        // Both the block's collider and the one found in its children are switched off, so nothing
        // collides with the block.
        col.enabled = false;
        childCol.enabled = false;      //ブロックのColliderをOFFにする

        rd.material = warpMat;
    }

    private void ResetInvisible(Collider col, Collider childCol, Renderer rd, Material defMat)
    {
        col.enabled = true;
        childCol.enabled = true;      //ブロックのColliderをONにする

        rd.material = defMat;
    }


    private void ChangeWallSwitchActive(GameObject wallSwitch, bool isActive)
    {
        if (wallSwitch.activeSelf != isActive)
        {
            wallSwitch.SetActive(isActive);
        }
    }


    private void Death()
    {
        AudioPlayer.PlaySE(8);
        stop.SetStop();
    }

    private void Goal()
    {
        if (isGoal == false)
        {
            AudioPlayer.PlayBGM(3);
            goalTextObj.SetActive(true);

            isGoal = true;
        }
    }

}
