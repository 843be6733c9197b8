using UnityEngine;
using Billing;
using Share;

/// <summary>
/// Where the game reaches outside itself: ads, purchases, sharing, rating, more games and game
/// services. The addresses and product ids are set in the scene.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour {

	public static ExternalInterfaceHandler Instance;

	public string str_StoreURL;
	public string str_MoreGamesURL;
	public string str_UnlockAllProductId;
	public string str_NoAdsProductId;

	void Awake ()
	{
		Instance = this;
	}

	/// <summary>
	/// The callback, which may be null, is called once the call has succeeded: after the video's
	/// reward, on a paid purchase, or after a share.
	/// </summary>
	public void OnExternalCallFromGame (eBUTTON_CALL_STATE mState,System.Action<eBUTTON_CALL_STATE> callback)
	{
		switch (mState)
		{
			case eBUTTON_CALL_STATE.ResumeVideoAds:
				AdsManager.Instance.ShowRewardedVideo(() => callback(mState));
				break;

			case eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades:
				Store.Purchase(str_UnlockAllProductId,paid => {
					if (paid)
						callback(mState);
				});
				break;

			case eBUTTON_CALL_STATE.NoAds:
				Store.Purchase(str_NoAdsProductId,paid => {
					if (paid)
					{
						PlayerPrefs.SetString("NoAdsRequired","success");
						AdsManager.Instance.HideBanner();
						callback(mState);
					}
				});
				break;

			case eBUTTON_CALL_STATE.FBShare:
			case eBUTTON_CALL_STATE.FB_Share_NEWSDK:
				Sharing.ShareLink(str_StoreURL,() => {
					AdsManager.Instance.IsShared = true;
					if (callback != null)
						callback(mState);
				});
				break;

			case eBUTTON_CALL_STATE.Rate:
				Application.OpenURL(str_StoreURL);
				AdsManager.Instance.IsRated = true;
				break;

			case eBUTTON_CALL_STATE.MoreGames:
				Application.OpenURL(str_MoreGamesURL);
				break;
		}
	}

	/// <summary>
	/// No ads at all once No ads is bought.
	/// </summary>
	public void OnAdsRelatedCalls (eADS_STATE mState)
	{
		if (PlayerPrefs.GetString("NoAdsRequired") == "success")
			return;

		switch (mState)
		{
			case eADS_STATE.Menu:
				AdsManager.Instance.ShowBanner();
				break;
			case eADS_STATE.GamePlay:
				AdsManager.Instance.HideBanner();
				break;
			case eADS_STATE.LevelComplete:
				AdsManager.Instance.ShowInterstitial();
				break;
		}
	}

	/// <summary>
	/// The value is the score for SubmitScore and the achievement index for SubmitAchievement.
	/// </summary>
	public void OnPGSRelatedCalls (eBUTTON_CALL_STATE mState,int val)
	{
		switch (mState)
		{
			case eBUTTON_CALL_STATE.SignIn:
				PlayGameServicesHandler.Instance.OnSignInClick();
				break;
			case eBUTTON_CALL_STATE.ShowLeaderboard:
				PlayGameServicesHandler.Instance.ShowLeaderboard();
				break;
			case eBUTTON_CALL_STATE.ShowAchievement:
				PlayGameServicesHandler.Instance.ShowAchievements();
				break;
			case eBUTTON_CALL_STATE.SubmitScore:
				PlayGameServicesHandler.Instance.SubmitScore(val);
				break;
			case eBUTTON_CALL_STATE.SubmitAchievement:
				PlayGameServicesHandler.Instance.SubmitAchievement(val);
				break;
		}
	}
}
