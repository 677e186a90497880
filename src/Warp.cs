using UnityEngine;

public class Warp : MonoBehaviour
{
    [SerializeField]
    private Transform WarpPoint2;

    bool warpJudge = true;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (warpJudge)
        {
            if (collision.gameObject.CompareTag("Player"))
            {
                Debug.Log("ワープ");
                collision.gameObject.transform.position = WarpPoint2.position + Vector3.up;

                warpJudge = false;
            }
        }
    }
}
