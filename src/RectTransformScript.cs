using UnityEngine;
using TMPro;

public class RectTransformScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        this.GetComponent<RectTransform>().anchoredPosition=new Vector2(478,-174);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
