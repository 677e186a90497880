/*
 * Pressing F flips the material's _Enabledistortion float between 0 and 1, since 1 − 0 = 1 and 1 −
 * 1 = 0.
 */
using UnityEngine;

public class ToggleDistortion : MonoBehaviour
{
    public Material mat;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            mat.SetFloat("_Enabledistortion", 1-mat.GetFloat("_Enabledistortion"));
        }
    }
}
