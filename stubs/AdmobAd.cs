// Stand-in for the ad plug-in: there is no ad network here, so a load makes one interstitial ready
// and a show prints that it was shown.
using System;

public class AdmobAd {
	static AdmobAd instance;
	bool ready;

	public static AdmobAd Instance () {
		return instance ??= new AdmobAd ();
	}

	public void LoadInterstitialAd (bool value) {
		ready = true;
	}

	public void ShowInterstitialAd () {
		if (ready)
			Console.WriteLine ("interstitial shown");
		ready = false;
	}
}
