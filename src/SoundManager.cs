using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [SerializeField]
    private List<AudioClip> clips = new List<AudioClip>();    //clips, found by their names

    private AudioSource audioSource;                          //source the clips play on

    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        EventBroker.OnPlaySound += PlaySound;
    }

    //plays the clip with the name asked for
    private void PlaySound(string clipName)
    {
        AudioClip clip = clips.Find(c => c.name == clipName);
        if (clip != null)
        {
            audioSource.PlayOneShot(clip);
        }
    }

    private void OnDisable()
    {
        EventBroker.OnPlaySound -= PlaySound;
    }
}
