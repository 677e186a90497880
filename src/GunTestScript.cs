using UnityEngine;

public class GunTestScript : MonoBehaviour
{
    public GameObject bulletPrefab;
    public GameObject weapon;
    public float shotPower;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            Shot();
        }
    }


    void Shot()
    {
        GameObject bullet = Instantiate(bulletPrefab, weapon.transform.position, Quaternion.identity);
        bullet.GetComponent<Rigidbody>().AddForce(weapon.transform.forward * shotPower);
        Destroy(bullet, 3);
    }
}
