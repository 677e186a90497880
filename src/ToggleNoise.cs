/*
 * Pressing R flips the material's _Sharpennoise float between 0 and 1, since 1 − 0 = 1 and 1 − 1 =
 * 0.
 */
using UnityEngine;

public class ToggleNoise : MonoBehaviour
{
    public Material mat;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            mat.SetFloat("_Sharpennoise", 1 - mat.GetFloat("_Sharpennoise"));
        }
    }
}
