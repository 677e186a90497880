/*
 * Moves this object along its own forward axis while it is on a belt, in the direction set by the
 * last switch it touched. Contact with a FrontSwitch or BackSwitch, through collision or trigger,
 * sets one direction flag and clears the other. Touching a Belt sets isBelt, and leaving a Belt
 * trigger clears it. Update then moves the object beltpower units per second by setting its
 * position directly.
 */
using UnityEngine;

public class Beltcontroll : MonoBehaviour
{
    private Rigidbody rb;
    public bool isBelt;
    public bool isfrontSwitch;
    public bool isbackSwitch;
    public float beltpower=1f;


    void Start()
    {
        rb=GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // The contact handlers clear one flag when they set the other, so normally only one branch
        // runs; with neither flag set the object stays still.
        if(isfrontSwitch&&isBelt){
            transform.position+=transform.forward*beltpower*Time.deltaTime;
        }
        if(isbackSwitch&&isBelt){
            transform.position -= transform.forward * beltpower * Time.deltaTime;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag=="FrontSwitch"&&isfrontSwitch==false){
            isfrontSwitch = true;
            isbackSwitch = false;
            Debug.Log("Switch front");
        }
        if(collision.gameObject.tag=="BackSwitch"&&isbackSwitch==false){
            isbackSwitch = true;
            isfrontSwitch = false;
            Debug.Log("Switch back");
        }
        if(collision.gameObject.tag=="Belt"){
            isBelt=true;
            Debug.Log("Belt now");
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "FrontSwitch" && isfrontSwitch == false)
        {
            isfrontSwitch = true;
            isbackSwitch = false;
            Debug.Log("Switch front");
        }
        if (other.gameObject.tag == "BackSwitch" && isbackSwitch == false)
        {
            isbackSwitch = true;
            isfrontSwitch = false;
            Debug.Log("Switch back");
        }
        if (other.gameObject.tag == "Belt")
        {
            isBelt = true;
            Debug.Log("Belt now");
        }
    }

    /// <summary>
    /// Only a trigger exit clears isBelt; a collision with a Belt leaves it set.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Belt")){
            isBelt = false;
        }
    }

}
