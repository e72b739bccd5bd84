// Stand-in for the Heyzap ad SDK: the ad service is not rebuilt, and no ad is fetched or shown. It
// tells each listener what the service would: HeyzapAds.Start makes interstitials available, a
// fetch makes a video available, a shown banner reports "loaded", and a fullscreen ad reports
// "show", plays for a second of unscaled time, then reports its end ("incentivized_result_complete"
// for a video) and "hide".
using System;
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		internal static bool started;
		private static bool debugLogs = true;

		public static void Start(string publisherId, int options)
		{
			started = true;
			HZBannerAd.isShowing = false;
			HZIncentivizedAd.fetched = false;
			Log("started for publisher " + publisherId);
		}

		public static void HideDebugLogs()
		{
			debugLogs = false;
		}

		// No third-party ad networks stand behind this stand-in, so they have no logs to hide.
		public static void HideThirdPartyDebugLogs()
		{
		}

		internal static void Log(string message)
		{
			if (debugLogs)
			{
				Debug.Log("Heyzap: " + message);
			}
		}
	}

	public class HZBannerShowOptions
	{
		public string Position;
	}

	public static class HZBannerAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		private static AdDisplayListener listener;

		public static bool isShowing { get; internal set; }
		public static int timesShown { get; private set; }

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		public static void ShowWithOptions(HZBannerShowOptions options)
		{
			isShowing = true;
			timesShown++;
			HeyzapAds.Log("banner shown at the " + options.Position);
			listener?.Invoke("loaded", "default");
		}

		public static void Hide()
		{
			isShowing = false;
			HeyzapAds.Log("banner hidden");
		}
	}

	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		private static AdDisplayListener listener;

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		public static bool IsAvailable()
		{
			return HeyzapAds.started;
		}

		public static void Show()
		{
			HZAdPlayer.Play("interstitial", IsAvailable(), state => listener?.Invoke(state, "default"));
		}
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		private static AdDisplayListener listener;
		internal static bool fetched;

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		public static void Fetch()
		{
			fetched = HeyzapAds.started;
			listener?.Invoke(fetched ? "available" : "fetch_failed", "default");
		}

		public static bool IsAvailable()
		{
			return fetched;
		}

		public static void Show()
		{
			bool available = fetched;
			fetched = false;
			HZAdPlayer.Play("video", available, state => listener?.Invoke(state, "default"));
		}
	}

	/// <summary>
	/// The fullscreen ad on screen: it reports its start at once and its end after it has played.
	/// </summary>
	internal class HZAdPlayer : MonoBehaviour
	{
		private const float playTime = 1f;

		private string kind;
		private Action<string> report;
		private float played;

		internal static void Play(string kind, bool available, Action<string> report)
		{
			if (!available)
			{
				HeyzapAds.Log("no " + kind + " ad to show");
				report("failed");
				return;
			}
			HeyzapAds.Log(kind + " ad shown");
			report("show");
			report("audio_starting");
			HZAdPlayer player = new GameObject("Heyzap " + kind + " ad").AddComponent<HZAdPlayer>();
			player.kind = kind;
			player.report = report;
		}

		private void Update()
		{
			played += Time.unscaledDeltaTime;
			if (played < playTime)
			{
				return;
			}
			HeyzapAds.Log(kind + " ad finished");
			report("audio_finished");
			if (kind == "video")
			{
				report("incentivized_result_complete");
			}
			report("hide");
			Destroy(gameObject);
		}
	}
}
