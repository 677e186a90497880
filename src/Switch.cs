/*
 * Switches a light object on or off each time a Bullet-tagged collider enters this trigger. It
 * starts from the isToggle value set in the inspector.
 */
using UnityEngine;

public class Switch : MonoBehaviour
{
    [SerializeField] private bool isToggle = true;

    [SerializeField]private GameObject lightObj;
    // Start is called before the first frame update
    void Start()
    {
        lightObj.SetActive(isToggle);
    }

   

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Bullet"))
        {
            Debug.Log("スイッチを切り替えました");

            isToggle = !isToggle;
            lightObj.SetActive(isToggle);
        }
    }

  
}
