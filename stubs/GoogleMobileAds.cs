// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api). No ad network here: LoadAd makes the
// ad loaded; Show shows a loaded ad once, printing it, and does nothing for one that isn't loaded.
namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}
		public void LoadAd(AdRequest request) {
			loaded = true;
		}
		public bool IsLoaded() {
			return loaded;
		}
		public void Show() {
			if (loaded) {
				loaded = false;
				UnityEngine.Engine.Say("ad shown: interstitial " + adUnitId);
			}
		}
	}

	public class RewardBasedVideoAd {
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
		string adUnitId;
		bool loaded;

		public void LoadAd(AdRequest request, string adUnitId) {
			this.adUnitId = adUnitId;
			loaded = true;
		}
		public bool IsLoaded() {
			return loaded;
		}
		public void Show() {
			if (loaded) {
				loaded = false;
				UnityEngine.Engine.Say("ad shown: rewarded video " + adUnitId);
			}
		}
	}
}
