using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public class SignalScript : MonoBehaviour
{
    public PlayableDirector playableDirector;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Puase()
    {
        playableDirector.Pause();
    }
    public void Restart()
    {
        playableDirector.Resume();
    }
}
