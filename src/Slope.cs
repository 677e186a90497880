using UnityEngine;

public class Slope : MonoBehaviour
{
    [SerializeField]
    private Vector2 slope = Vector2.zero;

    // Start is called before the first frame update
    void Start()
    {
        // Normalized so slope movement runs at the same speed as flat movement. A zero vector
        // stays zero.
        slope = slope.normalized;
    }

    public Vector2 GetSlope() { return slope; }
}
