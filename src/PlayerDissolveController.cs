/*
 * Fades the player's skinned meshes in or out by stepping a _Transparent_Ratio value on all their
 * materials, in phaseNum equal steps over dissolveTime seconds. Mode 1 raises the ratio from −1,
 * mode 0 lowers it from 1, and any other mode holds it at 0. Start runs an appear pass, and
 * GetDissolveTime exposes the duration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDissolveController : MonoBehaviour
{
    [SerializeField]
    private float dissolveTime = 1f;    //ディゾルブ時間

    [SerializeField]
    private int phaseNum = 20;  //分割数

    //SkinnedMeshRenderー格納用
    private SkinnedMeshRenderer[] m_MeshRenderers;

    // Start is called before the first frame update
    void Start()
    {
        m_MeshRenderers = this.GetComponentsInChildren<SkinnedMeshRenderer>();


        // Mode 1 is appearing: the ratio rises from -1.
        //出現時に実行する
        StartCoroutine(DissolveCorou(1));
    }

    //消滅or出現
    public IEnumerator DissolveCorou(int argMode)
    {
        //所定の値を用意
        float ratio = InitializeRatioByMode(argMode);
        // The step covers a range of 2 over phaseNum steps, 0.1 with 20 steps. Because the ratio
        // is written before it is advanced, the last value applied in mode 1 is 0.9.
        float changeRatio = 2f / phaseNum;

        //MeshRenderer格納
        if (m_MeshRenderers == null)
        {
            // Also fetched here in case the coroutine runs before Start has filled the array.
            m_MeshRenderers = this.GetComponentsInChildren<SkinnedMeshRenderer>();
        }

        //間隔的に出現
        for (int i = 0; i < phaseNum; i++)
        {
            /*
                 *各Mesh用のマテリアル取得
                 *メッシュ数の判定
                 *取得したマテリアルに値反映
                 *マテリアルをMeshに反映
                 *Meshを各オブジェクトに反映
                 */
            for (int j = 0; j < m_MeshRenderers.Length; j++)
            {
                // Renderer.materials returns a copy of the array, so the edited array is assigned
                // back below.
                Material[] materials = m_MeshRenderers[j].materials;

                foreach (Material mat in materials)
                {
                    mat.SetFloat("_Transparent_Ratio", ratio);
                }

                m_MeshRenderers[j].materials = materials;
            }

            ratio = ChangeRatioByMode(argMode, ratio, changeRatio);

            // With 20 steps over 1 second, each wait is 0.05 seconds, and the waits add up to
            // dissolveTime.
            yield return new WaitForSeconds(dissolveTime / phaseNum);
        }
    }

    //モードに応じた比率の初期化
    private float InitializeRatioByMode(float argMode)
    {
        switch (argMode)
        {
            case 0:
                return 1;

            case 1:
                return -1;

            default:
                return 0f;
        }
    }

    //モードに応じた比率の変更
    private float ChangeRatioByMode(float argMode, float argRatio, float argStep)
    {
        switch (argMode)
        {
            case 0:
                argRatio -= argStep;
                break;

            case 1:
                argRatio += argStep;
                break;

            default:
                argRatio = 0f;
                break;
        }

        return argRatio;
    }

    public float GetDissolveTime()
    {
        return dissolveTime;
    }
}
