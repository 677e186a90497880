/*
 * Exposes a flag set in the inspector through a read-only getter.
 */
using UnityEngine;

public class WallSwitchStatus : MonoBehaviour
{
    [SerializeField]
    private bool isStartSwitch;

    //Getter

    public bool GetIsStartSwitch() {
        return isStartSwitch;
    }
}
