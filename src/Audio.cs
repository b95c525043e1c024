/*
 * Plays the clip passed in through this object's AudioSource, replacing whatever clip it held.
 */
using UnityEngine;

public class Audio : MonoBehaviour
{
    public void PlayClick1(AudioClip s)
    {
        this.gameObject.GetComponent<AudioSource>().clip = s;
        this.gameObject.GetComponent<AudioSource>().Play();
    }
}
