using UnityEngine;

public class SoundControl : MonoBehaviour {
	 public float soundControl;
	// Use this for initialization
	
	void Awake () {
		// Defaults to 0 when never saved, so effects start muted on first run.
		soundControl = PlayerPrefs.GetFloat ("SoundCurrentVolume");
		audio.volume = soundControl;

	}
	void Update () {
		// Re-read each frame so slider changes apply at once.
		soundControl = PlayerPrefs.GetFloat ("SoundCurrentVolume");
		audio.volume = soundControl;
	}
}
