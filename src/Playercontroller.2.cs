/*
 * W, S, D and A move the object along its own forward and right axes at speed units per second.
 */
using UnityEngine;

public class Playercontroller : MonoBehaviour
{

    public float speed = 5.0f;


    // Start is called before the first frame update
    void Start()
    {
                
    }

    // Update is called once per frame
    void Update()
    {
         // Held keys add up: opposite keys cancel, and diagonal movement is about 1.41 times
         // faster.
         if(Input.GetKey(KeyCode.W)){
              transform.position+=transform.forward*speed*Time.deltaTime;
         }
         if (Input.GetKey(KeyCode.S)){
              transform.position -= transform.forward * speed * Time.deltaTime;
         }
         if (Input.GetKey(KeyCode.D)){
             transform.position+=transform.right * speed * Time.deltaTime;
         }
         if (Input.GetKey(KeyCode.A)){
             transform.position-=transform.right * speed * Time.deltaTime;
         }    
    }
}
