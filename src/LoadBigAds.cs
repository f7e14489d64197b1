/*
 * Requests an interstitial and a rewarded video from Google Mobile Ads when the object starts. It
 * offers two public calls that show whichever ad is ready, or request new ones when none is.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;


public class LoadBigAds : MonoBehaviour {
	private InterstitialAd interstitial;
	private RewardBasedVideoAd rewardBasedVideo;

	string idBigads = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	string idVideoAds = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";

	void Start(){
		RequestInterstitial();
		RequestRewardBasedVideo();
	}
	private void RequestInterstitial() {
		// Any earlier interstitial is destroyed before it is replaced, so only one is held at a
		// time.
		if (this.interstitial != null) {
			this.interstitial.Destroy();
		}
		this.interstitial = new InterstitialAd(idBigads);
		AdRequest request = new AdRequest.Builder().Build();
		this.interstitial.LoadAd(request);
	}
	private void RequestRewardBasedVideo()
	{
		// The rewarded video is the plugin's shared Instance, which Player also uses.
		this.rewardBasedVideo = RewardBasedVideoAd.Instance;
		
		AdRequest request = new AdRequest.Builder ().Build ();
		this.rewardBasedVideo.LoadAd (request, idVideoAds);
	}
	public void ShowAdsBigFull(){
		if(interstitial.IsLoaded()){
			interstitial.Show();
		}else{
			RequestInterstitial();
		}
	}
	public void Showvideoads(){
		if (rewardBasedVideo.IsLoaded ()) {
			rewardBasedVideo.Show ();
			// Restores normal game time after the rewarded video is shown.
			Time.timeScale=1f;
		} else if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			// The rewarded video isn't loaded, so it is requested again for the next press.
			RequestRewardBasedVideo();
			Time.timeScale=1f;
		} else {
			// If nothing is loaded, both ads are requested again.
			RequestInterstitial();
			RequestRewardBasedVideo();
		}
	}
}
