/*
 * Tracks a stopped state and switches background music between two SetBGMAISAC settings. SetStop,
 * called from Start, marks the state stopped and sends (0, 1). OnClick, only while stopped, clears
 * the state and sends (1, 0). The class also resets a Background-tagged image to white and hides a
 * registered effect object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stop : MonoBehaviour
{
    [SerializeField]
    private Text buttonTex;

    public bool isStop;

    private CuePlayAtomExPlayer AudioPlayer;

    private Image background;

    private GameObject gimmickChangeSelectEffect;

    public static Stop instance;


    public void Awake(){
        // Only the first Stop to wake becomes the static instance; later ones leave it unchanged.
        if (instance == null)
        {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        AudioPlayer = GameObject.FindGameObjectWithTag("CueSheet").GetComponent<CuePlayAtomExPlayer>();
        
        background = GameObject.FindGameObjectWithTag("Background").GetComponent<Image>();

        SetStop();
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClick()
    {
        if(isStop == true)
        {
            isStop = false;
            AudioPlayer.SetBGMAISAC(1f, 0f);
        }
    }

    public void SetStop()
    {
        isStop = true;

        // SetStop can be called before Start has run, so the player is looked up here when it is
        // still missing.
        if(AudioPlayer == null)
        {
            AudioPlayer = GameObject.FindGameObjectWithTag("CueSheet").GetComponent<CuePlayAtomExPlayer>();
        }

        AudioPlayer.SetBGMAISAC(0f, 1f);

    }

    public void ResetBackColor()
    {
        background.color = new Color(1f, 1f, 1f);
        // The effect is only set through SetGimmickEffect, so it may still be null.
        if(gimmickChangeSelectEffect != null)
        {
            gimmickChangeSelectEffect.SetActive(false);
        }
    }

    public void SetGimmickEffect(GameObject gimmickChangeEffect)
    {
        gimmickChangeSelectEffect = gimmickChangeEffect;
    }

   
}
