/*
 * Plays the click through the AudioSource on this same GameObject.
 */
using UnityEngine;

public class SoundController : Singleton<SoundController>
{
    public void PlayClickSound()
    {
        GetComponent<AudioSource>().Play();
    }
}
