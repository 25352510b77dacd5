/*
 * Holds the shared audio sources as a single instance. One source plays one-shot button and
 * purchase clips and can be muted. The other loops the menu music, stops it or fades it out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance = null;

    public AudioSource sfxSource;
    public AudioSource musicSource;

    public AudioClip soundMusic;
    public AudioClip soundButton;
    public AudioClip soundPurchase;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }

        InitializeAudio();
    }

    public void PlayButtonSound()
    {
        sfxSource.PlayOneShot(soundButton);
    }

    public void PlayPurchaseSound()
    {
        sfxSource.PlayOneShot(soundPurchase);
    }

    void InitializeAudio()
    {
        // Replaces any inspector-assigned sources with the first two AudioSources found on this
        // object and its children, in hierarchy order. Having fewer than two throws.
        sfxSource = GetComponentsInChildren<AudioSource>()[0];
        musicSource = GetComponentsInChildren<AudioSource>()[1];
    }

    public void MuteSfx()
    {
        sfxSource.mute = true;
    }

    public void UnmuteSfx()
    {
        if (sfxSource != null)
            sfxSource.mute = false;
    }

    public void MenuMusic()
    {
        // Looping is turned on, so the clip repeats until StopMusic.
        musicSource.loop = true;
        musicSource.clip = soundMusic;
        musicSource.Play();
    }

    public void StopMusic()
    {
        musicSource.loop = false;
        musicSource.Stop();
    }

    public void FadeMusic()
    {
        if (musicSource.isPlaying)
        {
            StartCoroutine(Fade());
        }
    }

    IEnumerator Fade()
    {
        // Lowers the volume by 0.1 every 0.2 seconds, so from full volume the music reaches
        // silence after 10 steps, about 2 seconds.
        while (musicSource.volume > 0)
        {
            yield return new WaitForSeconds(.2f);
            musicSource.volume -= .1f;
        }
    }
 }
