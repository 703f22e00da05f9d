/*
 * Entry set in the Inspector that AudioManager uses to build an AudioSource: a name, a clip, a
 * volume and a pitch.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    [Range(0f, 1f)]
    public float volume;
    [Range(0.1f, 1f)]
    public float pitch;
    [HideInInspector]
    public AudioSource source;
}
