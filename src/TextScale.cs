using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class TextScale : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DelayCoroutine());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator DelayCoroutine() 
    {
        

        RectTransform rect = GetComponent<RectTransform>();

        rect.anchoredPosition = new Vector3(0, 0,0);
        yield return new WaitForSeconds(2);
        for (float i = 0; i < 400; i+=10)
        {
            rect.anchoredPosition += new Vector2(0, i);
            yield return null;
        }
    }
}
