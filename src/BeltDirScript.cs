using UnityEngine;

public class BeltDirScript : MonoBehaviour
{
    public GameObject beltConveyor;
    BeltControlScript beltControlScript;
    // Start is called before the first frame update
    void Start()
    {
        beltControlScript = beltConveyor.GetComponent<BeltControlScript>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider bullet)
    {
        if (bullet.gameObject.tag == "Bullet")
        {
            Debug.Log("DirectionSwitch!!");
            Destroy(bullet.gameObject);
            beltControlScript.ChangeDirection();
        }

        if (bullet.gameObject.tag == "Player")
        {
            Debug.Log("DirectionSwitch!!");
            beltControlScript.ChangeDirection();
        }

    }

}
