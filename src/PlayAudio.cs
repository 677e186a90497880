using UnityEngine;

public class PlayAudio : MonoBehaviour
{
    AudioSource audio;
    [SerializeField] private AudioClip sound;
    // Start is called before the first frame update
    void Start()
    {
        // AddComponent adds a new AudioSource next to any already on this object.
        audio = gameObject.AddComponent<AudioSource>();
    }

  
}
