/*
 * When the Player touches this object, reads the current green and orange choices from the two
 * gimmick button panels, writes them into array and hands array to the GimmickController on
 * gimmickController. SetStatus and UpdateStatus run inside the collision handler before the
 * controller call, so array is already filled when it is passed on.
 */
using UnityEngine;

public class SaveStatus : MonoBehaviour //「HozonObj」タグの付いたオブジェクトにアタッチする
{
    //ギミックをシーン遷移をしても削除しないように設定するスクリプト
    
    //※ GimmickControllerスクリプトのアタッチされている「GameController」は消されてしまいます
    //デバッグボタンがある場所に配置(ゲームシーンで毎回初期化されてしまうが、消されてしまうよりかはマシなのでこのまま)

    public int[] array; //保存用の変数
    private int green; //緑のギミックの値を格納する変数
    private int orange; //橙のギミックの値を格納する変数
    [SerializeField] GameObject greenUI; //選択した緑のギミックの値を取得
    [SerializeField] GameObject orangeUI; //選択した橙のギミックの値を取得
    [SerializeField] GameObject gimmickController; //保存した値を格納するオブジェクト 

    //タグを持つオブジェクトに触れたら
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            //値を格納する変数に押されたボタンの値を代入
            green = greenUI.GetComponent<GimmickButton_Green>().GetGreen();
            orange = orangeUI.GetComponent<GimmickButton_Orange>().GetOrange();

            SetStatus(); //status配列に値を格納
            //最後にGimmickControllerにstatus配列の値を渡す
            gimmickController.GetComponent<GimmickController>().SetStatus(array); //シーン遷移先で反映
        }
    }

    //保存用変数に値を格納
    private void SetStatus()
    {
        UpdateStatus(green, orange);
    }

    //保存用変数ののとき橙の値を各変数に代入することで保存する
    private void UpdateStatus(int green, int orange)
    {
        // Orange is stored at index 0 and green at index 1, so array needs two elements; green 1
        // and orange 2 give {2, 1} and a logged sum of 3.
        array[1] = green;
        array[0] = orange;
        Debug.Log(array[0] + array[1]);
    }
}
