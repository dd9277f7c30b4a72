/*
 * Draws a full-screen options menu with immediate-mode GUI, with on/off toggles for the Audio and
 * Sound settings, and returns to MainMenu on Escape. Start reads both from PlayerPrefs, where 1
 * means on, 2 means off and an unset value counts as on. A click writes the new value at once and
 * flips the matching flag.
 */
using UnityEngine;

public class Options : MonoBehaviour {
	public Texture2D background;
	public Texture2D optionBox;
	public Texture2D on;
	public Texture2D off;
	private bool audioCheck = true;
	private bool soundCheck = true;
	
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("Audio") == 1) {
			audioCheck = true;
		} else if(PlayerPrefs.GetInt ("Audio") == 2){
			audioCheck = false;
		}
		else
		{
			audioCheck = true;
		}
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			soundCheck = true;
		}  else if(PlayerPrefs.GetInt ("Sound") == 2) {
			soundCheck = false;
		}
		else
		{
			soundCheck = true;
		}
		
	}
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("MainMenu");
		}
	}
	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),background);
		GUI.DrawTexture(new Rect(Screen.width*0.1f,Screen.height*0.25f,Screen.width*0.8f,Screen.height*0.4f),optionBox);

		// Each setting's two branches test the flag separately, so a click that flips it also lets
		// the opposite branch run in the same OnGUI call.
		if (audioCheck) 
		{
			// Rect values are fractions of the screen size, so the layout scales with resolution;
			// the audio row sits at 41% of the height and the sound row at 51%.
			if(GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.41f,Screen.width*0.15f,Screen.height*0.09f),on,"label"))
			{
				GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.41f,Screen.width*0.15f,Screen.height*0.09f),off,"label");
				 PlayerPrefs.SetInt("Audio" ,2);
				audioCheck = false;
			}
		}
		if (soundCheck) 
		{
			if(GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.51f,Screen.width*0.15f,Screen.height*0.09f),on,"label"))
			{
				GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.41f,Screen.width*0.15f,Screen.height*0.09f),off,"label");
				 PlayerPrefs.SetInt("Sound" ,2);
				soundCheck = false;
			}
		}
		if (!audioCheck) 
		{
			
			if(GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.41f,Screen.width*0.15f,Screen.height*0.09f),off,"label"))
			{

				GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.41f,Screen.width*0.15f,Screen.height*0.09f),on,"label");	
				 PlayerPrefs.SetInt("Audio" ,1);
				audioCheck = true;
			}
		}
		if (!soundCheck) 
		{
		
			if(GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.51f,Screen.width*0.15f,Screen.height*0.09f),off,"label"))
			{
				GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.41f,Screen.width*0.15f,Screen.height*0.09f),on,"label");
				 PlayerPrefs.SetInt("Sound" ,1);
				soundCheck = true;
			}
			
			
		}

	}
}
