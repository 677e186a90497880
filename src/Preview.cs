/*
 * Runs short preview effects for one group of gimmick blocks at a time. One preview shows warp
 * markers with spawned warp effects for two seconds; the other swaps in see-through materials for
 * 1.5 seconds. Start waits until the GimmickController has built its block groups, then caches
 * each block's GimmickBlock and Renderer in lists indexed the same way, so [id][i] addresses the
 * same block in all three. ResetPreview cuts a running preview short and restores its state.
 * isPlayingEffect, read through GetIsPlayingEffect, reports whether a preview is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// プレビュー機能（プレイヤー入力時）
/// </summary>
public class Preview : MonoBehaviour
{
    [SerializeField]
    private GenerateWarpEffect gwe;

    private GimmickController gc;

    //内部のGimmickBlockを取得するための配列
    private List<List<GameObject>> gbList;

    //このリストにgbListのGimmickBlock情報を格納
    private List<List<GimmickBlock>> gbScriptList = new List<List<GimmickBlock>>();
    //上のMaterial情報バージョン。
    private List<List<Renderer>> gbRenderer = new List<List<Renderer>>();

    //プレビュー中のコルーチンを取得，強制終了させるための配列
    private IEnumerator[] effectCoroutines;

    //透過プレビュー中のコルーチン（tableごと），ResetPreviewで強制終了させるため
    private IEnumerator[] transCoroutines;

    /// <summary>
    /// プレビューのタイトル演出を管理するためのブーリアン値
    /// 演出中はShowBlo()、DropBlock()は実行されないようにする
    /// </summary>
    private bool isPlayingEffect;

    // Start is called before the first frame update
    IEnumerator Start()
    {
        gc = GetComponent<GimmickController>();

        //endlessループ対処
        while (gc.GetGimmickBlockList().Count == 0)
        {
            yield return null;//1flameずつ待機する
        }

        gbList = gc.GetGimmickBlockList();
        // One slot per group, so StartTransparentPreview can keep a handle per id for
        // StopCoroutine.
        transCoroutines = new IEnumerator[gbList.Count];
        //格納
        foreach (List<GameObject> gbListIn in gbList)
        {
            List<GimmickBlock> tmpScriptList = new();
            List<Renderer> tmpRendererList = new();

            foreach (GameObject obj in gbListIn)
            {
                tmpScriptList.Add(obj.GetComponent<GimmickBlock>());
                tmpRendererList.Add(obj.GetComponent<Renderer>());

            }
            gbScriptList.Add(tmpScriptList);
            gbRenderer.Add(tmpRendererList);
        }
    }

    private void DebugList()
    {
        for (int i = 0; i < gbScriptList.Count; i++)
        {
            // X.Lengthは次の行のX.Countと同じ
            for (int j = 0; j < gbScriptList[i].Count; j++)
            {
                Debug.Log($"gbScriptList[{i}][{j}]: {gbScriptList[i][j]}");
            }
        }
    }

    //ここから下の関数は、1テーブルのプレビュー機能のオンオフ

    /// <summary>
    /// ワープ予測線表示
    /// </summary>
    /// <param name="id">ブロックのidを引き渡す。</param> 
    public IEnumerator WarpPreviewCorou(int id)
    {
        isPlayingEffect = true;


        // Replaced on every warp preview, so ResetPreview can stop only the coroutines of the
        // latest call.
        effectCoroutines = new IEnumerator[gbList[id].Count];
        for (int i = 0; i < gbList[id].Count; i++)
        {
            gbScriptList[id][i].SetActiveWarpObj(true);
            
            // Each block gets its own effect burst at its own position, all sharing the single
            // GenerateWarpEffect.
            effectCoroutines[i] = gwe.GenerateCorou(gbList[id][i].transform.position);
            StartCoroutine(effectCoroutines[i]);          
        }

        //2秒後
        yield return new WaitForSeconds(2f);

        for (int i = 0; i < gbList[id].Count; i++)
        {
            gbScriptList[id][i].SetActiveWarpObj(false);
            isPlayingEffect = false;
        }

    }

    /// <summary>
    /// 透過プレビューをこのオブジェクトで開始し，ResetPreviewで止められるよう保持する。
    /// </summary>
    public void StartTransparentPreview(int id)
    {
        // Stored before starting, so that case 2 of ResetPreview can stop this exact enumerator.
        transCoroutines[id] = TransparentPreviewCorou(id);
        StartCoroutine(transCoroutines[id]);
    }

    public IEnumerator TransparentPreviewCorou(int id)
    {
        isPlayingEffect = true;

        for (int i = 0; i < gbList[id].Count; i++)
        {
            Debug.Log("透過");
            gbRenderer[id][i].material = gbScriptList[id][i].GetTransMaterial();
        }

        if (isPlayingEffect)
        {
            yield return new WaitForSeconds(1.5f);
        }
        else
        {
            yield break;
        }

        // After 1.5 s, each block gets its default material back.
        for (int i = 0; i < gbList[id].Count; i++)
        {
            gbRenderer[id][i].material = gbScriptList[id][i].GetDefaultMaterial();
        }
        isPlayingEffect = false;
    }

    /// <summary>
    /// 強制的に1table分の演出をやめる。
    /// </summary>
    /// <param name="mode">プレビューモード</param>
    /// <param name="id">操作するtableのID</param>
    public void ResetPreview(int mode, int id)
    {
        switch (mode)
        {
            //ワープ予測線
            case 1:
                // Removes the effects already spawned; stopping the coroutines below prevents any
                // further spawns.
                gwe.DestroyEffects();

                for (int i = 0; i < gbList[id].Count; i++)
                {
                    gbScriptList[id][i].SetActiveWarpObj(false);
                    try
                    {
                        // effectCoroutines holds the handles of the last warp preview and may be
                        // null or shorter than this group. Those exceptions are caught and
                        // ignored.
                        StopCoroutine(effectCoroutines[i]);
                    }
                    catch (System.NullReferenceException) { }
                    catch (System.IndexOutOfRangeException) { }
                }
                break;

            //透過
            case 2:
                for (int i = 0; i < gbList[id].Count; i++)
                {
                    // Materials are restored before stopping, because the stopped coroutine never
                    // reaches its own restore step.
                    gbRenderer[id][i].material = gbScriptList[id][i].GetDefaultMaterial();
                }

                StopCoroutine(transCoroutines[id]);
                break;

        }

        // Cleared for every mode, including modes with no case.
        isPlayingEffect = false;
    }

    public bool GetIsPlayingEffect()
    {
        return isPlayingEffect;
    }
}
