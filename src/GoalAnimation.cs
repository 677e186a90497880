using UnityEngine;

public class GoalAnimation : MonoBehaviour
{
    // Start is called before the first frame update
    float count;
    void Start()
    {
        count = 0;
    }


    // Update is called once per frame
    private void Update()
    {
        // count rises by one per frame, so it depends on the frame rate.
        count++;
    }
}
