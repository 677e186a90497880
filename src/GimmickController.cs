/*
 * Gathers every object tagged Gimmick into groups indexed by block ID, keeps one status per ID,
 * and applies statuses to whole groups of blocks. Start builds the groups, sizes the status array
 * to the group count, then asks every block to find its warp target, so block IDs must already be
 * set. SetStatus and ReSetStatus write the array and then call SetStatusID on each block of each
 * group, which lets the block controller undo the old status and apply the new one.
 */
using System;  
using System.Collections.Generic;  
using UnityEngine;

public class GimmickController : MonoBehaviour
{
    //ギミックオブジェクトのリスト　各ブロックごとにリストを生成する
    private List<List<GameObject>> gimmickObject = new List<List<GameObject>>();

    //状態変数のリスト
    private int[] statusList;

    // Start is called before the first frame update
    void Start()
    {
        AddGimmickBlockList();
        InitializeStatusList();

        SetWarpToObj();
        
    }

    //ギミックオブジェクトのリストにデータを挿入する
    private void AddGimmickBlockList()
    {
        //オブジェクトの取得
        GameObject[] gimmicks = GameObject.FindGameObjectsWithTag("Gimmick");

        //ブロックIDに応じてギミックオブジェクトのリストに挿入する
        foreach(GameObject gimmick in gimmicks)
        {
            int id = gimmick.GetComponent<GimmickBlock>().GetBlockID();  //ギミックスクリプト

            //IDが1より小さい、かつギミックオブジェクトリストの要素数が1より小さいとき
            if(gimmickObject.Count < 1 && id < 1)
            {
                // Creates the first group when the list is empty and the ID is 0.
                gimmickObject.Add(new List<GameObject>());
            }
            else if(id > gimmickObject.Count - 1)//要素数ーの要素番号が指定のIDより小さい時
            {
                // Grows the list up to and including this ID, so IDs can arrive in any order and
                // gaps get empty groups. For example, with 1 group and ID 3, groups 1, 2 and 3 are
                // added.
                for(int i = gimmickObject.Count; i <= id; i++)
                {
                    gimmickObject.Add(new List<GameObject>());
                }
            }

            gimmickObject[id].Add(gimmick);

        }
    }

    //状態識別用変数のリストを初期化
    private void InitializeStatusList()
    {
        // One status slot per block ID, all starting at 0.
        statusList = new int[gimmickObject.Count];
        for (int i = 0; i < statusList.Length; i++)
        {
            statusList[i] = 0;
        }
    }

    //ワープ先のオブジェクトをセット
    private void SetWarpToObj()
    {
        Debug.Log("ワープ先取得開始");
        for (int i = 0; i < gimmickObject.Count; i++)
        {
            for(int j = 0; j < gimmickObject[i].Count; j++)
            {
                // Runs after grouping, so each block asks the block controller for its target
                // once, at start.
                gimmickObject[i][j].GetComponent<GimmickBlock>().SetWarpToPos();
            }
        }
        Debug.Log("ワープ先取得終了");
    }

    //ギミックオブジェクトリストリターン
    public List<List<GameObject>> GetGimmickBlockList()
    {
        // Returns the live list, so callers see and can change the same groups.
        return gimmickObject;
    }

    //gimmickObjectを確認する用
    private void DebugList()
    {
        for (int i = 0; i < gimmickObject.Count; i++)
        {
            for (int j = 0; j < gimmickObject[i].Count; j++)
            {
                Debug.Log(string.Format("gimmickObject[{0}][{1}]: {2}", i, j, gimmickObject[i][j]));
            }
        }
    }

    //Statusを更新する
    public void SetStatus(int[] statusList)
    {
        //状態識別用変数リストに引数の変数リストを挿入
        for(int i=0; i<statusList.Length; i++)
        {
            // Copies by position, so the argument must not be longer than the number of groups.
            // ChangeGimmick passes two values, for IDs 0 and 1, and any further groups keep their
            // status.
            this.statusList[i] = statusList[i];
        }

        // The bound is the parameter, which shadows the field, so only the first statusList.Length
        // groups are updated.
        for (int i = 0; i < statusList.Length; i++)
        {
            for(int j = 0; j < gimmickObject[i].Count; j++)
            {
                gimmickObject[i][j].GetComponent<GimmickBlock>().SetStatusID(statusList[i]);
            }
        }
    }

    public void ReSetStatus()
    {
        for (int i = 0; i < statusList.Length; i++)
        {
            statusList[i] = 0;
        }

        for (int i = 0; i < gimmickObject.Count; i++)
        {
            for (int j = 0; j < gimmickObject[i].Count; j++)
            {
                // Each block is sent 0, so it undoes its current status and applies status 0 even
                // when it already had that status.
                gimmickObject[i][j].GetComponent<GimmickBlock>().SetStatusID(statusList[i]);
            }
        }
    }

    //指定のIDのブロックのステータスを戻す
    public void ResetStatusPart(int blockID)
    {
        // Sets the blocks of one group to 0 without changing the stored status for that ID.
        for(int i = 0; i < gimmickObject[blockID].Count; i++)
        {
            gimmickObject[blockID][i].GetComponent<GimmickBlock>().SetStatusID(0);
        }
    }

}
