using UnityEngine;



/// <summary>
/// Example controller for physical wheel.
/// </summary>
/// 
public class ExampleWheelController : MonoBehaviour
{    
    /// <summary>
    /// The acceleration.
    /// </summary>
    public float acceleration;

    /// <summary>
    /// Sets the motion vector amount of the wheel.
    /// </summary>
    public Renderer motionVectorRenderer;
    
    private Rigidbody m_Rigidbody;

    private static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
    
    // Use this for initialization
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.maxAngularVelocity = 100;
    }    

    // Update is called once per frame
    void Update()
    {

        //Throttle
        if(Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1.0f * acceleration, 0f, 0f), ForceMode.Acceleration);            
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1.0f * acceleration, 0f, 0f), ForceMode.Acceleration);            
        }        

        //Calculate motion vector amount.
        var amount = -m_Rigidbody.angularVelocity.x / 100f;        
        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(amount, -0.25f, 0.25f));
    }
}
