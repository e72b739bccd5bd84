/*
 * Drives the ad controller's public calls in a started scene and checks the banner, video and
 * interstitial state they leave. The constructor clears PlayerPrefs so a stored no-ads purchase
 * cannot carry from one test into the next. Each test starts through Started, which runs one frame
 * so start-up has already shown the banner and readied the video before any call.
 */
using Heyzap;
using UnityEngine;
using Xunit;

/// <summary>
/// AdControllerScript's calls, in the example's scene after its first frame.
/// </summary>
public class AdTests
{
	public AdTests()
	{
		PlayerPrefs.DeleteAll();
	}

	static GameScene Started()
	{
		GameScene scene = new GameScene();
		GameScene.Run(GameScene.FrameTime);
		return scene;
	}

	[Fact]
	public void BannerShowsOnceAndNotWhileSuspendedOrSwitchedOff()
	{
		Started();
		AdControllerScript ads = AdControllerScript.instance;
		int shown = HZBannerAd.timesShown;
		// The banner is already up after the first frame, so enabling it again must not count a
		// second showing.
		ads.EnableBannerAds(true);
		Assert.Equal(shown, HZBannerAd.timesShown);
		ads.EnableBannerAds(false);
		Assert.False(HZBannerAd.isShowing);

		ads.SuspendAllAdvertising(true);
		ads.EnableBannerAds(true);
		Assert.False(HZBannerAd.isShowing);
		ads.SuspendAllAdvertising(false);
		Assert.True(HZBannerAd.isShowing);

		// With banners switched off in the config, an enable after a disable leaves the banner
		// hidden.
		DramemexConfigControllerScript.instance.bannerAdsEnabled = false;
		ads.EnableBannerAds(false);
		ads.EnableBannerAds(true);
		Assert.False(HZBannerAd.isShowing);
	}

	[Fact]
	public void VideoAdRewardsTokensWhilePausingTheGamesAudio()
	{
		GameScene scene = Started();
		AdControllerScript.instance.DisplayVideoAd(AdControllerScript.ERewardType.Tokens);
		Assert.True(AudioListener.pause);
		Assert.True(AdControllerScript.instance.IsDisplayingFullscreenAd());
		Assert.False(AdControllerScript.instance.VideoAdReady());
		// 1.1 s lets the video ad finish: audio resumes, the config's reward reaches the token
		// display and the next video is ready.
		GameScene.Run(1.1f);
		Assert.False(AudioListener.pause);
		Assert.Equal(scene.config.rewardForVideoAd.ToString(), scene.tokenDisplay.valueLabel.text);
		Assert.True(AdControllerScript.instance.VideoAdReady());
	}

	[Fact]
	public void NoAdsSuspendsAdvertisingForGood()
	{
		PlayerPrefs.SetInt("IAPPurchaseNoAds", 1);
		Started();
		AdControllerScript ads = AdControllerScript.instance;
		Assert.False(HZBannerAd.isShowing);
		ads.SuspendAllAdvertising(false);
		ads.EnableBannerAds(false);
		ads.EnableBannerAds(true);
		Assert.False(HZBannerAd.isShowing);
		// With no-ads bought, the call still returns true, but no fullscreen ad is displayed.
		Assert.True(ads.DisplayInterstitialAd());
		Assert.False(ads.IsDisplayingFullscreenAd());
	}

	[Fact]
	public void AdIntervalOfZeroSwitchesFullscreenAdsOff()
	{
		GameScene scene = Started();
		// A zero interval switches fullscreen ads off, so the video is not ready and neither call
		// below puts one up.
		scene.config.defaultAdInterval = 0;
		AdControllerScript ads = AdControllerScript.instance;
		Assert.False(ads.VideoAdReady());
		ads.DisplayVideoAd(AdControllerScript.ERewardType.Tokens);
		Assert.True(ads.DisplayInterstitialAd());
		Assert.False(ads.IsDisplayingFullscreenAd());
	}
}
