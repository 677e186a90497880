using UnityEngine;

public class Restart_T : MonoBehaviour
{
    [SerializeField] private Stop stop;

    // Start is called before the first frame update
    void Start()
    {
        stop = stop.gameObject.GetComponent<Stop>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Restart()
    {
        stop.isStop = true;
    }
}
