using UnityEngine;

public class SoundControl : MonoBehaviour {
	 public float soundControl;
	// Use this for initialization
	
	void Awake () {
		// Full when never saved, so effects play on first run.
		soundControl = PlayerPrefs.GetFloat ("SoundCurrentVolume", 1);
		audio.volume = soundControl;

	}
	void Update () {
		// Re-read each frame so slider changes apply at once.
		soundControl = PlayerPrefs.GetFloat ("SoundCurrentVolume", 1);
		audio.volume = soundControl;
	}
}
