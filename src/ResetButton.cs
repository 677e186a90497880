/*
 * At start, collects the player and every ChangeGimmick found on objects tagged Ground. Restart
 * calls Stop and sends the player back to its start. ResetChangeGimmickStatus clears the status
 * array and colour buttons of each ChangeGimmick collected.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResetButton : MonoBehaviour
{
    private PlayerController player;

    private List<ChangeGimmick> changeGimmickList = new List<ChangeGimmick>();

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Ground");

        foreach(GameObject go in gameObjects)
        {
            ChangeGimmick changegimmick = go.GetComponent<ChangeGimmick>();

            if(changegimmick != null)
            {
                changeGimmickList.Add(changegimmick);
            }

        }
    }

    public void Restart()
    {
        Stop.instance.SetStop();
        // ResetPosition sets rbInitialized, so CheckPlayerStop does not reset the player a second
        // time.
        player.ResetPosition();

    }

    //ギミックの状態を戻す
    public void ResetChangeGimmickStatus()
    {
        foreach(ChangeGimmick changeGimmick in changeGimmickList)
        {
            changeGimmick.ResetStatus();
        }
    }

}
