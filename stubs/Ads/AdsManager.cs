// Stand-in for the ad service: no ads are shown. Each request is written to the log, and a rewarded
// video counts as watched at once and hands on its reward.
using UnityEngine;

public class AdsManager : SingeltonBase<AdsManager>
{
	public void RequestForAd()
	{
		Debug.Log("Ads: ad requested");
	}

	public void ShowAdOnLevelEnd()
	{
		Debug.Log("Ads: level end ad asked for");
	}

	public void ShowLevelEndOrCategoryAdOnFail()
	{
		Debug.Log("Ads: level end or category ad asked for on fail");
	}

	/// <summary>
	/// Grants the reward that Variables.videoAdRewardType names.
	/// </summary>
	public void ShowRewardedVideo()
	{
		Debug.Log("Ads: rewarded video watched, reward " + Variables.videoAdRewardType);
		if (Variables.videoAdRewardType == Variables.VideoAdReward.PLAYER_UNLOCK)
		{
			SingletonForScripts<RewardManager>.Instance.PlayerUnlockAd();
		}
	}
}
