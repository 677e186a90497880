/*
 * Scrolling the mouse wheel up or down changes the global time scale by 0.1 per scrolling frame
 * and shrinks the physics step to match. The value is shown, rounded, on an attached TextMeshPro
 * label if there is one, and quitting restores normal speed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UIElements;

public class AdjustTimeScale : MonoBehaviour
{
    private TextMeshProUGUI textMesh;
    // Start is called before the first frame update
    void Start()
    {
        textMesh = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetAxis ("Mouse ScrollWheel") > 0f)
        {
            if (Time.timeScale < 1) Time.timeScale += 0.1f;
            // Scales the default 0.02 s physics step with the time scale, e.g. 0.5 gives 0.01 s.
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            if(textMesh != null)
            textMesh.text = "Time Scale : "+System.Math.Round(Time.timeScale,2);
        }
        if (Input.GetAxis("Mouse ScrollWheel") < 0f)
        {
            // The 0.2 check keeps the scale from reaching zero: 0.2 − 0.1 = 0.1, then no further
            // step.
            if(Time.timeScale >= 0.2f) Time.timeScale -= 0.1f;
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            if (textMesh != null)
                textMesh.text = "Time Scale : " + System.Math.Round(Time.timeScale, 2);
        }
    }

    void OnApplicationQuit()
    {
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
    }
}
