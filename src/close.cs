using UnityEngine;

public class close : MonoBehaviour
{

    public GameObject DefinePanel; //ボタンを押すと定義ゲームオブジェクトアクティブ
    public GameObject ItemPanel; //ボタンを押すと定義ゲームオブジェクトアクティブ



    public void Drop()
    {
        DefinePanel.SetActive(false);
        ItemPanel.SetActive(false);
    }


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
