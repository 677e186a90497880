/*
 * Spawns a burst of warp effect prefabs at a point, one every coolTime seconds, and destroys each
 * one on a timer after effectGenerateTime seconds. Another component starts GenerateCorou as a
 * coroutine. It calls Generate, which records each instance in warpEffects so that DestroyEffects
 * can remove any that are still alive early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GenerateWarpEffect : MonoBehaviour
{
    [SerializeField]
    private GameObject warpPrefab;

    [SerializeField]
    private int generateNum = 5;

    [SerializeField]
    private float effectGenerateTime = 1f;

    private List<GameObject> warpEffects = new List<GameObject>();

    //生成間隔 = 秒数 / 生成数
    private float coolTime;

    void Start()
    {
        // With the defaults, 1 second over 5 spawns gives a 0.2 second gap, so the whole burst
        // spans one effect lifetime.
        coolTime = effectGenerateTime / generateNum;
        Debug.Log(coolTime);
    }

    //君のための生成メソッド
    public IEnumerator GenerateCorou(Vector3 GeneratePos)
    {
        for(int i = 0; i < generateNum; i++)
        {
            
            // Each effect is raised half a unit above the given position.
            Generate(new Vector3(GeneratePos.x, GeneratePos.y + 0.5f, GeneratePos.z));
            yield return new WaitForSeconds(coolTime);
        }
        if(warpEffects.Count > 0)
        {
            // Clearing drops the references once the burst ends. The timed Destroy calls already
            // queued still remove the objects.
            warpEffects.Clear();
        }

    }

    private void Generate(Vector3 pos)
    {
        //オブジェクトの生成
        GameObject warpEffect = Instantiate(warpPrefab, pos, Quaternion.Euler(90f, 0f, 0));

        //リストに格納 destroy用
        warpEffects.Add(warpEffect);

        Destroy(warpEffect, effectGenerateTime);
    }

    /// <summary>
    /// 処理がズレた時のためのゲームオブジェクトの強制Destroy
    /// </summary>
    public void DestroyEffects()
    {
        foreach (GameObject warpEffect in warpEffects)
        {
            try
            {
                Destroy(warpEffect);
            }
            catch(System.NullReferenceException) { }
        }
    }
}
