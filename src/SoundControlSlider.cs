/*
 * Keeps this object's AudioSource volume and the saved SoundCurrentVolume in step with the
 * slider's callback, and starts the slider at the saved value, or full when none is saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundControlSlider : MonoBehaviour {
    public Slider SoundSlider;

    // Use this for initialization
    void Awake()
    {
        audio.volume = PlayerPrefs.GetFloat("SoundCurrentVolume", 1);
        SoundSlider.value = audio.volume;
    }

	public void SoundControl(float soundcontrol)
    {
        audio.volume = soundcontrol;
        PlayerPrefs.SetFloat("SoundCurrentVolume", audio.volume);
    }

}
