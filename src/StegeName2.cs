using UnityEngine;
using UnityEngine.UI;

public class StegeName2 : MonoBehaviour
{
    private Text stagename;
    public float fadespeed = 0.01f;
    // Start is called before the first frame update
    void Start()
    {
        stagename = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Alpha drops by fadespeed every frame, so fade time depends on frame rate, and the fade
        // never stops.
        stagename.color = new Color(stagename.color.r, stagename.color.g, stagename.color.b, stagename.color.a - fadespeed);
    }
}
