/*
 * Slides the object along its local x axis while D or A is held, moving speed units per frame
 * rather than per second.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public float speed = 0.1f;

    void Update()
    {
        if (Input.GetKey(KeyCode.D))
        {
            transform.Translate(speed, 0, 0);
        }
        if (Input.GetKey(KeyCode.A))
        {
            transform.Translate(-speed, 0, 0);
        }
    }
}
