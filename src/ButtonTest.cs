/*
 * UI handlers that set green to 0, 1 or 2 and log it; BlueTest reads this field.
 */
using UnityEngine;

public class ButtonTest : MonoBehaviour
{
  public int green;
    public void None()
    {
        green = 0;
        Debug.Log(green);
    }
    public void Warp()
    {
        green = 1;
        Debug.Log(green);
    }
    public void Trans()
    {
        green = 2;
        Debug.Log(green);
    }
}
