using UnityEngine;

public class Goal : MonoBehaviour
{
    //ゴール判定用
    public bool isGoal;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //ゴール地点のオブジェクトを非表示
        if (isGoal)
        {
            this.gameObject.SetActive(false);
        }
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            isGoal = true;
        }
    }
}
