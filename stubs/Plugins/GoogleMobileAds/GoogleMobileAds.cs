// Stand-in for the Google Mobile Ads plug-in (an ad service, not rebuilt): a loaded interstitial
// "shows" as a log line and is closed by the user at once; banners load and show nothing.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public Builder AddTestDevice(string deviceId) {
				return this;
			}

			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class BannerView {
		string adUnitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			Debug.Log("Banner ad " + adUnitId + " loaded");
		}
	}

	public class InterstitialAd {
		string adUnitId;
		bool loaded;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
		}

		public bool IsLoaded() {
			return loaded;
		}

		/// <summary>Shows the ad, which the user closes at once.</summary>
		public void Show() {
			if (!loaded) {
				return;
			}
			Debug.Log("Interstitial ad " + adUnitId + " shown");
			loaded = false;
			if (AdClosed != null) {
				AdClosed(this, EventArgs.Empty);
			}
		}
	}
}
