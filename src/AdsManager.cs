using UnityEngine;
using System.Collections.Generic;
using GoogleMobileAds.Api;

/// <summary>
/// The ads configuration, set in the scene, and the ads themselves: banner, interstitial and
/// rewarded video. Rated and shared are kept in PlayerPrefs.
/// </summary>
public class AdsManager : MonoBehaviour {

	public static AdsManager Instance;

	public string str_BannerId;
	public string str_InterstitialId;
	public string str_RewardedVideoId;

	[Header ("RATE AND SHARE:")]
	// Games-played counts on which the game-over page asks to rate or share.
	public List<int> rateLevels;
	public List<int> shareLevels;
	public string rateMessage;
	public string shareMessage;

	MobileAd _banner;
	MobileAd _interstitial;
	MobileAd _rewardedVideo;
	System.Action _onReward;

	public bool IsRated
	{
		get { return PlayerPrefs.GetInt("FRF_Rated",0) == 1; }
		set { PlayerPrefs.SetInt("FRF_Rated",value ? 1 : 0); }
	}

	public bool IsShared
	{
		get { return PlayerPrefs.GetInt("FRF_Shared",0) == 1; }
		set { PlayerPrefs.SetInt("FRF_Shared",value ? 1 : 0); }
	}

	void Awake ()
	{
		Instance = this;

		_banner = LoadAd("banner",str_BannerId);
		_interstitial = LoadAd("interstitial",str_InterstitialId);
		_rewardedVideo = LoadAd("rewarded video",str_RewardedVideoId);
		_rewardedVideo.OnUserEarnedReward += (sender,args) => _onReward();
	}

	MobileAd LoadAd (string kind,string adUnitId)
	{
		MobileAd ad = new MobileAd(kind,adUnitId);
		ad.OnAdFailedToLoad += OnAdFailedToLoad;
		ad.LoadAd();
		return ad;
	}

	void OnAdFailedToLoad (object sender,AdFailedToLoadEventArgs args)
	{
		print("Ads: failed to load: " + args.Message);
	}

	public void ShowBanner ()
	{
		_banner.Show();
	}

	public void HideBanner ()
	{
		_banner.Hide();
	}

	public void ShowInterstitial ()
	{
		_interstitial.Show();
	}

	/// <summary>
	/// The reward, paid when the video has been watched, calls onReward.
	/// </summary>
	public void ShowRewardedVideo (System.Action onReward)
	{
		_onReward = onReward;
		_rewardedVideo.Show();
	}
}
