/*
 * UI handlers that set orange to 0, 1 or 2 and log it; BlueTest reads this field.
 */
using UnityEngine;

public class ButtonTest2 : MonoBehaviour
{
    public int orange;
    public void None()
    {
        orange = 0;
        Debug.Log(orange);
    }
    public void Warp()
    {
        orange = 1;
        Debug.Log(orange);
    }
    public void Trans()
    {
        orange = 2;
        Debug.Log(orange);
    }
}
