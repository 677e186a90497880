/*
 * Turns the Type values chosen in the inspector into ints and hands them to the Blue component on
 * blue. ChangeGreen and ChangeOrange must be called to fill green and orange; until then both stay
 * 0. Once Blue has set isBulue, Update pushes the current pair to it every frame.
 */
using UnityEngine;

public class GimmickButton : MonoBehaviour
{
    public int orange; //オレンジのギミックを入れ、Blue.csに送る
    public int green; //グリーンのギミックを入れ、Blue.csに送る
    /// <summary>
    /// The numeric values match the ints the switches below assign, so none, warp and trans become
    /// 0, 1 and 2.
    /// </summary>
    enum Type //列挙型の定義
    {
        none = 0,
        warp = 1,
        trans = 2
    }
    [SerializeField] GameObject blue;
    [SerializeField] Type greenObj;
    [SerializeField] Type orangeObj;
    public void ChangeGreen()
    {
        switch (greenObj)
        {
            case Type.none:
                green = 0;
                break;

            case Type.warp:
                green = 1;
                break;

            case Type.trans:
                green = 2;
                break;
        }
        Debug.Log("green :" + green);
    }

    public void ChangeOrange()
    {
        switch (orangeObj)
        {
            case Type.none:
                orange = 0;
                break;

            case Type.warp:
                orange = 1;
                break;

            case Type.trans:
                orange = 2;
                break;
        }
        Debug.Log("orange :" + orange);
    }



    void Update()
    {
       if (blue.GetComponent<Blue>().isBulue)
       {
            SetStart();
       }
    }

    public void SetStart()
    {
        blue.GetComponent<Blue>().UpdateStatus(green, orange);
    }
}
