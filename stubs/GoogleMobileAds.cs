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

	/// <summary>What both kinds of ad share: loaded by LoadAd, shown once by Show.</summary>
	public abstract class Ad {
		readonly string kind;
		internal string adUnitId;
		internal bool loaded;

		internal Ad(string kind) {
			this.kind = kind;
		}
		public bool IsLoaded() {
			return loaded;
		}
		public void Show() {
			if (loaded) {
				loaded = false;
				UnityEngine.Engine.Say("ad shown: " + kind + " " + adUnitId);
			}
		}
	}

	public class InterstitialAd : Ad {
		public InterstitialAd(string adUnitId) : base("interstitial") {
			this.adUnitId = adUnitId;
		}
		public void LoadAd(AdRequest request) {
			loaded = true;
		}
		/// <summary>Releases the ad; it can no longer be shown.</summary>
		public void Destroy() {
			loaded = false;
		}
	}

	public class RewardBasedVideoAd : Ad {
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

		RewardBasedVideoAd() : base("rewarded video") {
		}
		public void LoadAd(AdRequest request, string adUnitId) {
			this.adUnitId = adUnitId;
			loaded = true;
		}
	}
}
