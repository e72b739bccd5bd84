/*
 * Wraps the Heyzap SDK in a persistent singleton that other scripts call to show banner,
 * interstitial and rewarded video ads. Awake claims the singleton. Start initialises the SDK,
 * registers one display listener per ad kind and starts the first video fetch, so callers should
 * wait until Start has run. The listeners turn SDK events into shared flags:
 * fullscreenAdDisplaying and incentivisedAdDisplaying track what is on screen, and
 * fetchingIncentivisedAd stops fetches from overlapping. A completed video grants the reward
 * chosen by the last DisplayVideoAd call, and owning the NoAds item keeps banners and
 * interstitials suspended.
 */
using UnityEngine;

public class AdControllerScript : MonoBehaviour
{
	/// <summary>
	/// Banner show and hide messages are logged only when this is set and the build is a debug
	/// build.
	/// </summary>
	public bool debugOutput = false;
	/// <summary>
	/// Awake overwrites this from ConfigCommonScript when that singleton exists, so the inspector
	/// value only stands otherwise.
	/// </summary>
	public int rewardForVideoAd = 20;

	/// <summary>
	/// Records whether the caller wants a banner. It is set by EnableBannerAds and cleared by a
	/// banner error. The banner is actually shown only when this is true, advertising is not
	/// suspended and the remote config allows banners.
	/// </summary>
	private bool bannerAdsEnabled = false;
	/// <summary>
	/// When true, banners and interstitials are blocked; once NoAds is owned, SuspendAllAdvertising
	/// refuses to clear it.
	/// </summary>
	private bool suspendAllAdvertising = false;

	private bool fullscreenAdDisplaying = false;
	/// <summary>
	/// Set and cleared only by the video listener's show and hide events; VideoAdReady reports
	/// false while it is set.
	/// </summary>
	private bool incentivisedAdDisplaying = false;
	/// <summary>
	/// Set by FetchIncentivisedAd and cleared only by the available or fetch_failed events, so at
	/// most one video fetch is outstanding.
	/// </summary>
	private bool fetchingIncentivisedAd = false;

	public enum ERewardType
	{
		Tokens,
		Continue,
	}
	/// <summary>
	/// Stored by DisplayVideoAd so that the later, asynchronous completion event grants the right
	/// reward.
	/// </summary>
	private ERewardType rewardType;

	private Heyzap.HZBannerShowOptions bannerShowOptions = new Heyzap.HZBannerShowOptions();

	public static AdControllerScript instance { get; private set; }	
	public string advertisingId { get; private set; }	
	public bool trackingEnabled { get; private set; }

	/// <summary>
	/// A second instance destroys its whole GameObject, so the first singleton is the one that
	/// survives scene loads.
	/// </summary>
	void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        
        instance = this;
        advertisingId = string.Empty;
        trackingEnabled = false;

        if (ConfigCommonScript.instance != null)
        {
        	rewardForVideoAd = ConfigCommonScript.instance.rewardForVideoAd;
        }

        DontDestroyOnLoad(gameObject);		
    }
	
	void Start()
    {
        if (Application.isEditor)
        {
            advertisingId = "UnityEditor";
            trackingEnabled = true;
        }
        else
        {
	        // The callback fires later; until then advertisingId stays empty and trackingEnabled
	        // stays false, and the error string is ignored.
	        Application.RequestAdvertisingIdentifierAsync(
			    (string advertisingIdIn, bool trackingEnabledIn, string error) =>
			    {
			        advertisingId = advertisingIdIn;
			        trackingEnabled = trackingEnabledIn;
			    }
			);	
		}	

        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);        
        
        bannerShowOptions.Position = "bottom";
        // Applies the saved NoAds purchase. If it is owned, advertising is suspended; if not, the
        // call passes false and banners stay hidden because bannerAdsEnabled is still false.
        SuspendAllAdvertising(SaveDataScript.instance.GetIAPPurchaseItem(EIAPProducts.NoAds));

		// Events arrive as strings. Show and hide bracket the flag that IsDisplayingFullscreenAd
		// reports, and the audio events pause and resume all game audio through
		// AudioListener.pause while the ad plays sound.
		Heyzap.HZInterstitialAd.AdDisplayListener interstitialListener = delegate(string adState, string adTag)
		{   
			if (adState.Equals("show"))
			{
				fullscreenAdDisplaying = true;
			}
           	if (adState.Equals("hide"))
           	{
           		fullscreenAdDisplaying = false;
           	}
           	if (adState.Equals("click"))
           	{
           		FlurryControllerScript.instance.LogEvent("ClickedInterstitialAd");
           	}
           	if (adState.Equals("failed"))
           	{           		
           	}
       		if (adState.Equals("available"))
           	{           		
           	}
           	if (adState.Equals("fetch_failed"))
           	{           		
           	}
           	if (adState.Equals("audio_starting"))
           	{
           		AudioListener.pause = true;
           	}
           	if (adState.Equals("audio_finished"))
           	{
           		AudioListener.pause = false;
           	}
       	};
        Heyzap.HZInterstitialAd.SetDisplayListener(interstitialListener);
        
		Heyzap.HZIncentivizedAd.AdDisplayListener videoListener = delegate(string adState, string adTag)
		{   
			if (adState.Equals("show"))
			{
				fullscreenAdDisplaying = true;
				incentivisedAdDisplaying = true;
			}
           	if (adState.Equals("hide"))
           	{
           		fullscreenAdDisplaying = false;
           		incentivisedAdDisplaying = false;
           	}
           	// A finished video grants the stored reward and then prefetches the next one; an
           	// unfinished video prefetches without rewarding.
           	if (adState.Equals("incentivized_result_complete"))
           	{           		
           		RewardVideoAd();
           		FetchIncentivisedAd();
           	}
           	if (adState.Equals("incentivized_result_incomplete"))
           	{         
           		FetchIncentivisedAd();
           	}  
           	if (adState.Equals("click"))
           	{
           		FlurryControllerScript.instance.LogEvent("ClickedVideoAd");
           	}
           	if (adState.Equals("failed"))
           	{           		
           	}
       		// Both outcomes end the fetch, which lets FetchIncentivisedAd issue another.
       		if (adState.Equals("available"))
           	{
           		fetchingIncentivisedAd = false;
           	}
           	if (adState.Equals("fetch_failed"))
           	{
           		fetchingIncentivisedAd = false;
           	}
           	if (adState.Equals("audio_starting"))
           	{
           		AudioListener.pause = true;
           	}
           	if (adState.Equals("audio_finished"))
           	{
           		AudioListener.pause = false;
           	}
       	};
        Heyzap.HZIncentivizedAd.SetDisplayListener(videoListener);

		Heyzap.HZBannerAd.AdDisplayListener bannerListener = delegate(string adState, string adTag)
		{     
			// A banner can finish loading after advertising was suspended or disabled remotely, so
			// it is hidden again here.
			if (adState == "loaded")
			{				
				if (suspendAllAdvertising || !DramemexConfigControllerScript.instance.BannerAdsEnabled())
				{
					Heyzap.HZBannerAd.Hide();
				}
			}
			if (adState == "error")
			{
				// Clearing the wish lets a later EnableBannerAds(true) pass its unchanged-value
				// check and try to show again.
				bannerAdsEnabled = false;
			}
			if (adState == "click")
			{
           		FlurryControllerScript.instance.LogEvent("ClickedBannerAd");
           	}
        };
        Heyzap.HZBannerAd.SetDisplayListener(bannerListener);

        if (!Debug.isDebugBuild)
        {
        	Heyzap.HeyzapAds.HideDebugLogs();
        	Heyzap.HeyzapAds.HideThirdPartyDebugLogs();
        }
		// An ad interval of 0 switches off interstitials and videos in the methods below; a first
		// video is prefetched only when the interval is non-zero and video is enabled.
		if (DramemexConfigControllerScript.instance.AdInterval() != 0 && DramemexConfigControllerScript.instance.VideoAdsEnabled())
		{
			FetchIncentivisedAd();
		}
	}
	
	void Update ()
	{			
			
	}

	/// <summary>
	/// Tokens grants the amount from DramemexConfigControllerScript.VideoReward(); Continue resumes
	/// the current game.
	/// </summary>
	void RewardVideoAd()
	{
		FlurryControllerScript.instance.LogEventWithParameters("RewardVideoAd", "Type", rewardType.ToString());
		switch(rewardType)
		{
			case ERewardType.Tokens:
			GameControllerScript.instance.AwardTokens(DramemexConfigControllerScript.instance.VideoReward(), string.Empty);
			break;

			case ERewardType.Continue:
			GameControllerScript.instance.ContinueGame();
			break;
		}
	}

	public void EnableBannerAds(bool enable)
	{
		// Repeated calls with the same value return early, so the SDK is not asked to show or hide
		// again.
		if (enable == bannerAdsEnabled)
		{
			return;
		}

		bannerAdsEnabled = enable;

		// The wish is recorded even when it is blocked, so a later SuspendAllAdvertising(false)
		// can still show the banner.
		if (enable && !suspendAllAdvertising && DramemexConfigControllerScript.instance.BannerAdsEnabled())
		{
			Heyzap.HZBannerAd.ShowWithOptions(bannerShowOptions);			
			if (Debug.isDebugBuild && debugOutput == true)
			{
				Debug.Log("HZBannerAd show");
			}
		}
		else
		{
			Heyzap.HZBannerAd.Hide();			
			if (Debug.isDebugBuild && debugOutput == true)
			{
				Debug.Log("HZBannerAd hide");
			}
		}
	}

	/// <summary>
	/// Returns false only when interstitials are allowed but none is loaded. True means the request
	/// was handled: either ads are off or an ad was shown.
	/// </summary>
	public bool DisplayInterstitialAd()
	{			
		if (suspendAllAdvertising ||
			DramemexConfigControllerScript.instance.AdInterval() == 0 || 
			!DramemexConfigControllerScript.instance.InterstitialAdsEnabled())
		{
			return true;
		}

		if (Heyzap.HZInterstitialAd.IsAvailable())
		{
			FlurryControllerScript.instance.LogEvent("DisplayInterstitialAd");
			Heyzap.HZInterstitialAd.Show();
			return true;
		}

		return false;
	}

	/// <summary>
	/// Only the remote config gates apply here, not the suspend flag. In the editor the reward is
	/// granted at once and no ad is shown.
	/// </summary>
	public void DisplayVideoAd(ERewardType reward)
	{	
		if (DramemexConfigControllerScript.instance.AdInterval() == 0 || 
			!DramemexConfigControllerScript.instance.VideoAdsEnabled())
		{
			return;
		}

		rewardType = reward;

		if (Application.isEditor)
		{
		   	RewardVideoAd();
		   	return;
		}

		FlurryControllerScript.instance.LogEventWithParameters("DisplayVideoAd", "Type", rewardType.ToString());
		Heyzap.HZIncentivizedAd.Show();
	}

	/// <summary>
	/// Always true in the editor. On a device it is false while a video is on screen, and an
	/// unavailable ad starts a fetch (unless one is running) before false is returned.
	/// </summary>
	public bool VideoAdReady()
	{
		if (Application.isEditor)
		{
			return true;	
		}

		if (DramemexConfigControllerScript.instance.AdInterval() == 0 || 
			!DramemexConfigControllerScript.instance.VideoAdsEnabled())
		{
			return false;
		}

		if (incentivisedAdDisplaying)
		{
			return false;
		}


		bool available = Heyzap.HZIncentivizedAd.IsAvailable();
		if (!available)
		{
			FetchIncentivisedAd();
		}

		return available;
	}

	void FetchIncentivisedAd()
	{
		if (fetchingIncentivisedAd)
		{
			return;
		}
			
		fetchingIncentivisedAd = true;
		Heyzap.HZIncentivizedAd.Fetch();	
	}

	public void SuspendAllAdvertising(bool suspend)
	{
		// Lifting the suspension is refused once NoAds is owned, so purchasers keep banners and
		// interstitials off.
		if (!suspend && SaveDataScript.instance.GetIAPPurchaseItem(EIAPProducts.NoAds))
		{
			return;
		}

		suspendAllAdvertising = suspend;

		if (suspendAllAdvertising)
		{
			// Hide is sent only when a banner was wanted.
			if (bannerAdsEnabled)
			{
				Heyzap.HZBannerAd.Hide();
				if (Debug.isDebugBuild && debugOutput == true)
				{
					Debug.Log("HZBannerAd hide");
				}
			}
		}
		else if (bannerAdsEnabled && DramemexConfigControllerScript.instance.BannerAdsEnabled())
		{
			Heyzap.HZBannerAd.ShowWithOptions(bannerShowOptions);
			if (Debug.isDebugBuild && debugOutput == true)
			{
				Debug.Log("HZBannerAd show");
			}
		}
	}
	
	public bool IsDisplayingFullscreenAd()
	{
		return fullscreenAdDisplaying;
	}	
}
