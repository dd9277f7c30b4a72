using UnityEngine;

public class Musiccontrol : MonoBehaviour {
	public float MusicControl;
	// Use this for initialization
	void Awake () {
		// GetFloat returns 0 when the key was never saved, so a first run starts with music muted.
		MusicControl = PlayerPrefs.GetFloat("MusicCurrentVolume"); 
		audio.volume= MusicControl; 

	}

    void Start () {
		  
	  }
	void Update () {
		// Re-read each frame so changes made by the music slider apply at once.
		MusicControl = PlayerPrefs.GetFloat ("MusicCurrentVolume");
		audio.volume = MusicControl;

			
	}
}
