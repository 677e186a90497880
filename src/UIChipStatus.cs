/*
 * Holds two IDs set in the inspector, each defaulting to 9999, and exposes them through read-only
 * getters.
 */
using UnityEngine;

public class UIChipStatus : MonoBehaviour
{
    [SerializeField]
    private int statusBlockID = 9999;
    [SerializeField]
    private int statusID = 9999;

    public int GetStatusBlockID() {
        return statusBlockID;
    }

    public int GetStatusID() {
        return statusID;
    }
}
