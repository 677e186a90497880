/*
 * Steps a tutorial through numbered events held in IventFlag, resuming the PlayableDirector via
 * SignalScript each time the number advances. Each UI handler advances only at its own event
 * numbers: start at 0, 4 and 8; changer at 2 and 5; trans at 3; tab at 6; warp at 7; restart or
 * any left click at 1. Space advances from any event, and StopByFlag pauses only at event 1.
 */
using UnityEngine;
using TMPro;

public class TutorialManagerScript : MonoBehaviour
{
    [SerializeField] private SignalScript signalScript;

    public int IventFlag = 0;       //イベント番号

    // Start is called before the first frame update
    void Start()
    {
        signalScript = signalScript.gameObject.GetComponent<SignalScript>();
    }


    // Update is called once per frame
    void Update()
    {
        if (IventFlag == 1)
        {
            // At event 1, any left click advances, just as clickRestart does.
            click();
        }
        if (Input.GetKeyDown(KeyCode.Space)) {
            nextIvent();
        }
        
    }


    public void clickStart()
    {
        if (IventFlag == 0 || IventFlag == 4 || IventFlag == 8)
        {
            nextIvent();
        }
                
    }

    public void clickRestart()
    {
        //クリックするとRstartするので時間を進める処理
        if (IventFlag == 1)
        {
            nextIvent();
        }
        
    }

    public void clickChanger()
    {
        if(IventFlag == 2 || IventFlag == 5)
        {
            nextIvent();
        }
    }

    public void clickTrans()
    {
        if (IventFlag == 3)
        {
            nextIvent();
        }
    }
    
    public void clickTab()
    {
        if(IventFlag == 6)
        {
            nextIvent();
        }
    }

    public void clickWarp()
    {
        if(IventFlag == 7)
        {
            nextIvent();
        }
    }

    public void click()
    {
        if (Input.GetMouseButtonDown(0))
        {
            nextIvent();
        }
    }
    

    public void StopByFlag()
    {
        //チュートリアル開始直後
        if (IventFlag == 1)
        {
            signalScript.Puase();
        }
    }

    public void nextIvent()
    {
        
        // The counter increments with no upper bound.
        IventFlag++;
           
        signalScript.Restart();
              
        
    }

    
        

}
