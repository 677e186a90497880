using UnityEngine;

public class BeltOnOffScript : MonoBehaviour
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

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Bullet")
        {
            Debug.Log("OnOffSwitch!!");
            Destroy(other.gameObject);
            beltControlScript.OnOff();
        }

        if (other.gameObject.tag == "Player")
        {
            Debug.Log("OnOffSwitch!!");
            beltControlScript.OnOff();
        }

    }
}
