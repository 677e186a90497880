/*
 * On each left click, casts a ray from the main camera through the mouse position. If it hits a
 * collider, it shows one of two UI objects, chosen by the hit object's tag. Both UI objects are
 * hidden in Awake, and nothing in this class hides them again.
 */
using UnityEngine;

public class ClickSwitch : MonoBehaviour
{
    private GameObject clickedGameObject;

    //識別してUIを表示
    public GameObject UI1;
    public GameObject UI2;

    private void Awake()
    {
        //識別してUIを表示
        UI1.SetActive(false);
        UI2.SetActive(false);
    }


    void Update()
    {
        //左クリック
        if (Input.GetMouseButtonDown(0))
        {
            clickedGameObject = null;

            //Rayを作る（カメラ位置、マウス座標を通る光線を作る）
            //ScreenPointToRayメソッドで2Dの座標を3D空間上に変換
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            //見えている物体の位置、上の方で作った光線の位置を比較して当たっているか判定
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit))
            {

                //clickedGameObject: クリックしたGameObject
                clickedGameObject = hit.collider.gameObject;

        
                //識別してUIを表示
                if (clickedGameObject.CompareTag("Item"))
                {
                    UI1.SetActive(true);
                }

                // Tag comparison is case-sensitive, so "Item" and "item" are separate tags, each
                // mapped to its own UI object.
                if (clickedGameObject.CompareTag("item"))
                {
                    UI2.SetActive(true);
                }
            }
        }
    }
}
