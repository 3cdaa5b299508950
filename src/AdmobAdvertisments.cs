/*
 * Loads an AdMob interstitial once on start, on an object kept across scene loads, reloads it
 * after each close and shows it on request. When isEnabled is false every call acts as if an ad
 * had just closed. Closing an ad hands control to the GameController's MenuButton unless startGame
 * is set.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using System.Collections;

public class AdmobAdvertisments : MonoBehaviour {

	// Use this for initialization
	public string bannerId;
	public string interId;
	InterstitialAd interstitial;
	AdRequest requestInterstitial;
	public bool startGame = false;

	public bool isEnabled = true;

	void Start () {
		DontDestroyOnLoad(gameObject);
		RequestInterstitial();
	}

	// Update is called once per frame
	void Update () {
	
	}





	private void RequestBanner()
	{
		if (isEnabled) {
			BannerView bannerView = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Bottom);

			AdRequest request = new AdRequest.Builder().AddTestDevice("SIMULATOR").AddTestDevice("TEST_DEVICE_ID_1").AddTestDevice("TEST_DEVICE_ID_2").Build();
			// Load the banner with the request.
			bannerView.LoadAd(request);
		}
	}

	private void RequestInterstitial()
	{
		if (isEnabled) {
			interstitial = new InterstitialAd (interId);


			requestInterstitial = new AdRequest.Builder ().AddTestDevice ("SIMULATOR").AddTestDevice ("TEST_DEVICE_ID_1").AddTestDevice ("TEST_DEVICE_ID_2").Build ();
			// Load the interstitial with the request.
			interstitial.LoadAd (requestInterstitial);

		
			// The handler is attached only here, and RequestInterstitial runs only from Start, so
			// later reloads reuse the same interstitial and subscription.
			interstitial.AdClosed += HandleAdClosed;
		}
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		if (isEnabled) {
			interstitial.LoadAd (requestInterstitial);
		}

		if (startGame) {
		
		} else {
			GetComponent<GameController> ().MenuButton ();
		}
	}

	public void Show(float time)
	{
		if (!isEnabled) {
			// With ads off the close path runs directly, so the caller gets the same follow-up as
			// after a real ad.
			HandleAdClosed (null, null);
			return;
		}
		if (time > 0) {
			StartCoroutine (WaitAndShowAd (0.5f));
		} else {
			if (interstitial != null && interstitial.IsLoaded ()) {
				interstitial.Show ();
			}
		}
	}


	IEnumerator WaitAndShowAd(float waitTime) 
	{
		yield return new WaitForSeconds(waitTime);
		if (interstitial != null && interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
	}

	public bool IsLoaded()
	{
		// A disabled instance always counts as ready.
		return !isEnabled ||interstitial != null && interstitial.IsLoaded ();
	}
}
