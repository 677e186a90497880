/*
 * Loops forever, flicking two shader properties of this object's material between off and short
 * glitch bursts of varying strength. The material is fetched and the coroutine started in Awake,
 * so the loop runs while the object stays active. One full cycle lasts 1.71 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Glitch : MonoBehaviour
{
    private Material material;

    private void Awake()
    {
        material = GetComponent<Renderer>().material;
        StartCoroutine(GlitchRoutine());
    }

    IEnumerator GlitchRoutine()
    {
        // Each cycle has eight steps, with pauses of 0.25, 0.25, 0.5, 0.1, 0.1, 0.1, 0.4 and 0.01
        // seconds, summing to 1.71 s. The strongest burst (0.1) is held for only 0.01 s before the
        // loop resets both values to 0.
        while (true)
        { 
            material.SetFloat("_GlitchStrength", 0.0f);
            material.SetFloat("_ScanlineOffset", 0.0f);
            yield return new WaitForSeconds(0.25f);

            material.SetFloat("_GlitchStrength", 0.05f);
            material.SetFloat("_ScanlineOffset", 0.5f);
            yield return new WaitForSeconds(0.25f);

            material.SetFloat("_GlitchStrength", 0.0f);
            material.SetFloat("_ScanlineOffset", 0.0f);
            yield return new WaitForSeconds(0.5f);

            material.SetFloat("_GlitchStrength", 0.03f);
            material.SetFloat("_ScanlineOffset", 0.5f);
            yield return new WaitForSeconds(0.1f);

            material.SetFloat("_GlitchStrength", 0.0f);
            material.SetFloat("_ScanlineOffset", 0.0f);
            yield return new WaitForSeconds(0.1f);

            material.SetFloat("_GlitchStrength", 0.05f);
            material.SetFloat("_ScanlineOffset", 0.5f);
            yield return new WaitForSeconds(0.1f);

            material.SetFloat("_GlitchStrength", 0.0f);
            material.SetFloat("_ScanlineOffset", 0.0f);
            yield return new WaitForSeconds(0.4f);

            material.SetFloat("_GlitchStrength", 0.1f);
            material.SetFloat("_ScanlineOffset", 0.5f);
            yield return new WaitForSeconds(0.01f);
        }
    }

}
