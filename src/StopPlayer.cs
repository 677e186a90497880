using UnityEngine;

public class StopPlayer: MonoBehaviour
{
    [SerializeField]
    private SignalScript signalScript;

    [SerializeField]
    private PlayerController playerController;


    // Start is called before the first frame update
    void Start()
    {
        signalScript = signalScript.gameObject.GetComponent<SignalScript>();
        playerController = playerController.gameObject.GetComponent<PlayerController>();
    
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            signalScript.Puase();
            Debug.Log("Stop!!");
        }
    }


}
