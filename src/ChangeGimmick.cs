/*
 * On contact with the player, reads the values chosen on the green and orange UI buttons and
 * stores them in a two-slot status array, orange in slot 0 and green in slot 1. It then pushes
 * that array to the GimmickController and plays sound effect 6. While the game is stopped, it
 * resets the controller's statuses every frame. ResetStatus clears both the array and the two
 * buttons.
 */
using UnityEngine;

public class ChangeGimmick : MonoBehaviour
{
    private GimmickController gc;

    [SerializeField]
    private GameObject greenUI;

    [SerializeField]
    private GameObject orangeUI;

    [SerializeField]
    private int[] statusList = new int[2]; 

    private int green;

    private int orange;

    private CuePlayAtomExPlayer AudioPlayer;

    // Start is called before the first frame update
    void Start()
    {
        gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GimmickController>();

        AudioPlayer = GameObject.FindGameObjectWithTag("CueSheet").GetComponent<CuePlayAtomExPlayer>();
    }

    // Update is called once per frame
    void Update()
    {
        // This runs on every frame the stop flag is set, so all blocks are set back to status 0
        // repeatedly, not just once.
        if(Stop.instance.isStop)
        {
            //ギミックを戻す
            gc.ReSetStatus();
        }
    }


    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            green = greenUI.GetComponent<GimmickButton_Green>().GetGreen();
            orange = orangeUI.GetComponent<GimmickButton_Orange>().GetOrange();

            UpdateStatus(green, orange);

            // SetStatus copies by index, so slot 0 drives the gimmick blocks with block ID 0 and
            // slot 1 drives those with block ID 1.
            gc.SetStatus(statusList);

            AudioPlayer.PlaySE(6);
        }
    }

    private void UpdateStatus(int green, int orange)
    {
        statusList[1] = green;
        statusList[0] = orange;
    }

    public void ResetStatus()
    {
        for (int i = 0; i < statusList.Length; i++)
        {
            statusList[i] = 0;
        }

        greenUI.GetComponent<GimmickButton_Green>().SetGreen(0);
        orangeUI.GetComponent<GimmickButton_Orange>().SetOrange(0);
    }


}
