/*
 * Spins its object every frame at Speed degrees per second about each local axis that is left
 * enabled. A disabled axis gets zero.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
    public float Speed = 5.0f;

    public bool RotateOnX = true;
    public bool RotateOnY = true;
    public bool RotateOnZ = true;

    void Update()
    {
        Vector3 rot = Vector3.one * Speed;
        if(RotateOnX == false)
        {
            rot.x = 0;
        }
        if(RotateOnY == false)
        {
            rot.y = 0;
        }
        if(RotateOnZ == false)
        {
            rot.z = 0;
        }

        // Scaling by frame time keeps the turn rate the same at any frame rate.
        transform.Rotate(rot * Time.deltaTime);
    }
}
