using UnityEngine;

/// <summary>
/// The ad settings: the interval from ConfigCommonScript, where 0 switches ads off, and a switch for
/// each kind of ad.
/// </summary>
public class DramemexConfigControllerScript : MonoBehaviour
{
	public bool bannerAdsEnabled = true;
	public bool interstitialAdsEnabled = true;
	public bool videoAdsEnabled = true;

	public static DramemexConfigControllerScript instance { get; private set; }

	void Awake()
	{
		if (instance != null)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
	}

	public int AdInterval()
	{
		return ConfigCommonScript.instance.defaultAdInterval;
	}

	public bool BannerAdsEnabled()
	{
		return bannerAdsEnabled;
	}

	public bool InterstitialAdsEnabled()
	{
		return interstitialAdsEnabled;
	}

	public bool VideoAdsEnabled()
	{
		return videoAdsEnabled;
	}

	/// <summary>
	/// The tokens for a watched video, which AdControllerScript took from ConfigCommonScript.
	/// </summary>
	public int VideoReward()
	{
		return AdControllerScript.instance.rewardForVideoAd;
	}
}
