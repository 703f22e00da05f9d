/*
 * Adds one AudioSource per Sound at Awake, copying its clip, volume and pitch, then plays sounds
 * by name.
 */
using UnityEngine;
using UnityEngine.Audio;
using System;

public class AudioManager : MonoBehaviour
{

    public Sound[] sounds;

    public AudioMixer mixer;

    void Awake()
    {
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
        }
    }

    public void Play(string name)
    {
        // Array.Find gives the first match, or null for an unknown name.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        s.source.Play();
    }
}
