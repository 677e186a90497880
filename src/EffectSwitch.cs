/*
 * When Start runs, finds the object tagged GameController and stores its GimmickController in gc;
 * Update has no body, so nothing else happens per frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectSwitch : MonoBehaviour
{
    public GameObject UI;
    public float posX;
    public float posY;
    public GameObject target;
    Vector2 UIPos;

    public GimmickController gc;
    GimmickController gimmickController;

    private int gimmickType1;
    private int gimmickType2;

    public bool isOpen;
    void Start()
    {
        gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GimmickController>(); //ゲームコントローラー起動
    }

    void Update()
    {
      
        
    }






}
