/*
 * Shows a stage title image and text. After fadeStartTime seconds it fades both out together, then
 * deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageName : MonoBehaviour
{
    [SerializeField] private float fadespeed = 0.01f;
    [SerializeField] private Text stageName;
    private Image stageImage;
    [SerializeField] private float fadeStartTime = 2;


    // Start is called before the first frame update
    void Start()
    {
        stageImage = GetComponent<Image>();
        StartCoroutine(FadeCorou());
        Debug.Log("開始");
    }

    IEnumerator FadeCorou()
    {
        yield return new WaitForSeconds(fadeStartTime);
        // The loop checks only the image's alpha. Each pass lowers both alphas by fadespeed and
        // then waits fadespeed seconds, so starting from alpha 1 with 0.01 it takes about 100
        // passes.
        while (stageImage.color.a > 0)
        {
            stageImage.color = new Color(stageImage.color.r, stageImage.color.g, stageImage.color.b, stageImage.color.a - fadespeed);
            stageName.color = new Color(stageName.color.r, stageName.color.g, stageName.color.b, stageName.color.a - fadespeed);
            yield return new WaitForSeconds(fadespeed);
        }

        gameObject.SetActive(false);
    }
}
