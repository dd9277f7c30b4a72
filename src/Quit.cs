/*
 * Handles the quit panel's buttons: Yes closes the application, No hides the panel, shows an
 * interstitial ad and loads another, and the rate button opens a store page. Start preloads the
 * first ad.
 */
using UnityEngine;

public class Quit : MonoBehaviour {
	public GameObject QuitPannel;


	// Use this for initialization
	void Start () {

		AdmobAd.Instance ().LoadInterstitialAd (true);

	}
	// Update is called once per frame
	void Update () {
	}

	public void Yesfunction(){
		Application.Quit ();
	}

	public void N0function(){
		QuitPannel.SetActive (false);

		AdmobAd.Instance ().ShowInterstitialAd ();
		AdmobAd.Instance ().LoadInterstitialAd (true);
	}

	public void Ratefuction()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.zaldenex.death.race.kill.strike.rivals&hl=en");
	}
}
