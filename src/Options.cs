using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

/// <summary>
/// Applies and saves the music volume; the slider passes values into SetVolume.
/// </summary>
public class Options : MonoBehaviour
{
    public float startVolume;
    public AudioMixer audioMixer;
    public Slider slider;

    private void Awake()
    {
        // With no saved value this returns 0, and Log10(0) is negative infinity, which the mixer
        // receives as-is.
        startVolume = PlayerPrefs.GetFloat("Music");
        audioMixer.SetFloat("volume", Mathf.Log10(startVolume) * 20);
        slider.value = startVolume;
    }

    public void SetVolume(float volume)
    {
        PlayerPrefs.SetFloat("Music", volume);
        // Converts a linear slider value to decibels, e.g. 0.1 gives -20 dB and 1 gives 0 dB.
        audioMixer.SetFloat("volume", Mathf.Log10(volume) * 20);
    }
}
