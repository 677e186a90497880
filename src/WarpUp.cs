/*
 * Raises the object by UpSpeed on each physics step, e.g. 0.01 per 0.02 s step gives 0.5 units per
 * second.
 */
using UnityEngine;

public class WarpUp : MonoBehaviour
{
    [SerializeField] private float UpSpeed = 0.01f;

    private void FixedUpdate()
    {
        var tf = transform;
        var pos = tf.position;
        pos.y += UpSpeed;
        tf.position = pos;
    }
}
