using UnityEngine;

public class telsario_DebugLogScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        DebugLog();
    }

    //スペースくリック押すとHelloWorld
    private void DebugLog()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Debug.Log("HelloWorld");
        }
    }

}
