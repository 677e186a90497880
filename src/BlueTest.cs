/*
 * On contact with the Player, reads the values on the ButtonTest and ButtonTest2 components of bt1
 * and bt2, writes them into array and passes array to the GimmickController on gimmickController.
 */
using UnityEngine;

public class BlueTest : MonoBehaviour
{
    public int[] array; //保存用の変数
    private int green; //緑のギミックの値
    private int orange; //橙のギミックの値
    [SerializeField] GameObject bt1; //緑のテストボタン
    [SerializeField] GameObject bt2; //橙のテストボタン
    [SerializeField] GameObject gimmickController; //値を渡すオブジェクト

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            green = bt1.GetComponent<ButtonTest>().green;
            orange = bt2.GetComponent<ButtonTest2>().orange;

            SetStatus();
            gimmickController.GetComponent<GimmickController>().SetStatus(array);
        }
    }

    private void SetStatus()
    {
        UpdateStatus(green, orange);
    }

    private void UpdateStatus(int green, int orange)
    {
        // Orange goes to index 0 and green to index 1; with green 1 and orange 2 the array becomes
        // {2, 1} and the log prints their sum, 3.
        array[1] = green;
        array[0] = orange;
        Debug.Log(array[0] + array[1]);
    }
}
