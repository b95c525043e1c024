/*
 * Plays one of five clips on a shared AudioSource and fades it with Increaser and Decreaser, each
 * a single frame step that must be called every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class music : MonoBehaviour
{
    public AudioClip audio1;
    public AudioClip audio2;
    public AudioClip audio3;
    public AudioClip audio4;
    public AudioClip audio5;

    public AudioSource source;

    public float volumeMusic;
    public float fadeSpeed = 5.0f;       // Speed that the AudioSource fades at.
    public float fadeSpeed2 = 1.0f;       // Speed that the AudioSource fades at.

    void Start()
    {
        source.clip = audio1;
        fadeSpeed = 0.3f;
        source.Play();
    }

    /// <summary>
    /// Ids 1 to 5 pick a clip and reset the tracked volume to 0 for a fade-in; any other id
    /// restarts the current clip. source.volume changes only on the next fade step.
    /// </summary>
    public void switchMusic(int id)
    {
        switch (id)
        {
            case 1: source.clip = audio1; fadeSpeed = 0.3f; volumeMusic = 0; break;
            case 2: source.clip = audio2; fadeSpeed = 0.5f; volumeMusic = 0; break;
            case 3: source.clip = audio3; fadeSpeed = 0.5f; volumeMusic = 0; break;
            case 4: source.clip = audio4; fadeSpeed = 0.5f; volumeMusic = 0; break;
            case 5: source.clip = audio5; fadeSpeed = 0.5f; volumeMusic = 0; break;
            default: break;
        }
        source.Play();
    }

    public void Decreaser()
    {
        // Lowering uses fadeSpeed2, but setting fadeSpeed to 1 makes a later Increaser fade from 0
        // to 1 in one second.
        fadeSpeed = 1.0f;
        if (volumeMusic >= 0)
        {
            volumeMusic -= fadeSpeed2 * Time.deltaTime;
            source.volume = volumeMusic;
        }
    }

    public void Increaser()
    {
        if (volumeMusic <= 1)
        {
            volumeMusic += fadeSpeed * Time.deltaTime;
            source.volume = volumeMusic;
        }
    }

}
