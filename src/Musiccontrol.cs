using UnityEngine;

public class Musiccontrol : MonoBehaviour {
	public float MusicControl;
	// Use this for initialization
	void Awake () {
		// A volume that was never saved counts as full, so a first run plays the music.
		MusicControl = PlayerPrefs.GetFloat("MusicCurrentVolume", 1); 
		audio.volume= MusicControl; 

	}

    void Start () {
		  
	  }
	void Update () {
		// Re-read each frame so changes made by the music slider apply at once.
		MusicControl = PlayerPrefs.GetFloat ("MusicCurrentVolume", 1);
		audio.volume = MusicControl;

			
	}
}
