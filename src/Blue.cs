/*
 * Sets isBulue when the Player touches it. UpdateStatus stores green at index 0 and orange at
 * index 1, so array needs two elements.
 */
using UnityEngine;

public class Blue : MonoBehaviour
{
    public int[] array;
    public bool isBulue;

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            isBulue = true; Debug.Log("Get" + array);

        }
    }
    public void UpdateStatus(int green, int orange)
    {
        array[0] = green;
        array[1] = orange;
        Debug.Log(green + orange);
    }
}
