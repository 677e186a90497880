/*
 * Circles this object around orbitObject at radius orbitSize and height offset orbitOffset, always
 * facing it.
 */
using UnityEngine;

public class Orbit : MonoBehaviour
{
    [SerializeField]
    private Transform orbitObject;
    [SerializeField]
    private float orbitSize;
    [SerializeField]
    private float orbitOffset;

    // オブジェクトの周りを回る
    void Update()
    {
        // The angle grows π/4 radians per second, so one lap takes 8 s. At time 0 the object sits
        // at +orbitSize on z.
        float angle = Time.time * Mathf.PI * 0.25f;
        float x = orbitObject.position.x + Mathf.Sin(angle) * orbitSize;
        float y = orbitObject.position.y + orbitOffset;
        float z = orbitObject.position.z + Mathf.Cos(angle) * orbitSize;

        transform.position = new Vector3(x, y, z);
        transform.LookAt(orbitObject);
    }
}
