using UnityEngine;
using UnityEngine.UI;

public class MusicSliderControl : MonoBehaviour {

	public Slider MusicSlider;
	private bool optionsButtonClicked = false;
	private GameObject bgMusicPlayer = null;
	private AudioSource bgMusicSource = null;
	
	void Awake()
	{
		optionsButtonClicked = false;
		// The slider starts at the saved volume (full when none is saved), so Update doesn't save its
		// default over it.
		MusicSlider.value = PlayerPrefs.GetFloat ("MusicCurrentVolume", 1);
		// The music player may not exist yet when this runs; Update keeps searching for it until
		// found.
		bgMusicPlayer = GameObject.FindGameObjectWithTag ("bgMusicPlayer");
		if(bgMusicPlayer)
		{
			bgMusicSource = bgMusicPlayer.GetComponent<AudioSource> ();
		}
	}
	// Use this for initialization
	void Start () {
	
	}

	public void MusicControl(float MusicControl){
	
	}
	
	// Update is called once per frame
	void Update () {
		if(bgMusicSource)
		{
			if(this.gameObject.GetComponent<Slider>())
			{
				// The slider value is written to the source and saved every frame, so Musiccontrol
				// picks up the same volume.
				bgMusicSource.volume = this.gameObject.GetComponent<Slider>().value;
				PlayerPrefs.SetFloat("MusicCurrentVolume",this.gameObject.GetComponent<Slider>().value);
			}
		}
		else
		{
			bgMusicPlayer = GameObject.FindGameObjectWithTag ("bgMusicPlayer");
			if(bgMusicPlayer)
			{
				bgMusicSource = bgMusicPlayer.GetComponent<AudioSource> ();
			}
		}
			
	}
}
