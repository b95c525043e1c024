/*
 * Plays the clip assigned in aud on this object's AudioSource, replacing its current clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class audioClips : MonoBehaviour
{
    public AudioClip aud;
    public void PlayS()
    {
        GetComponent<AudioSource>().clip = aud;
        GetComponent<AudioSource>().Play();
    }
}
