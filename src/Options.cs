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
        // With no saved value the music starts at full volume.
        startVolume = PlayerPrefs.GetFloat("Music", 1f);
        audioMixer.SetFloat("volume", Mathf.Log10(Mathf.Max(startVolume, 0.0001f)) * 20);
        slider.value = startVolume;
    }

    public void SetVolume(float volume)
    {
        PlayerPrefs.SetFloat("Music", volume);
        // Converts a linear slider value to decibels, e.g. 0.1 gives -20 dB and 1 gives 0 dB; zero
        // gives the mixer's floor of -80 dB, as Log10(0) would be negative infinity.
        audioMixer.SetFloat("volume", Mathf.Log10(Mathf.Max(volume, 0.0001f)) * 20);
    }
}
