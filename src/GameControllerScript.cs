using UnityEngine;

/// <summary>
/// Runs the game around GameSceneScript: the intro, a tap to start a run, the continue offer when
/// the run ends, the tokens, the tutorial, the time scale and the banner.
/// </summary>
public class GameControllerScript : MonoBehaviour
{
	public bool debugOutput = false;
	public ContinuePanelScript continuePanel;
	public ValueAndChangeDisplayScript tokenDisplay;
	public UI2DSprite tutorial;

	private int tokens = 0;
	private int runsEnded = 0;
	private bool continueOffered = false;
	private GameSceneScript.EState lastState = GameSceneScript.EState.Invalid;

	public static GameControllerScript instance { get; private set; }

	void Awake()
	{
		if (instance != null)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
	}

	void Start()
	{
		tutorial.gameObject.SetActive(false);
		tokenDisplay.SetValue(tokens);
		GameSceneScript.instance.ShopItemActive(ConfigCommonScript.instance.defaultItem);
	}

	void Update()
	{
		GameSceneScript.EState state = GameSceneScript.instance.GetState();
		bool justEntered = state != lastState;
		lastState = state;

		// The banner stays off while a run is played.
		AdControllerScript.instance.EnableBannerAds(state != GameSceneScript.EState.Start && state != GameSceneScript.EState.Normal);

		// A tap while the tutorial shows only hides it.
		if (IsTutorialDisplayed())
		{
			if (Input.GetMouseButtonDown(0))
			{
				tutorial.gameObject.SetActive(false);
			}
			return;
		}

		switch (state)
		{
			case GameSceneScript.EState.Setup:
			{
				GameSceneScript.instance.SetState(GameSceneScript.EState.IntroOnStart);
			}
			break;

			case GameSceneScript.EState.IntroOnStart:
			case GameSceneScript.EState.Intro:
			{
				if (Input.GetMouseButtonDown(0))
				{
					continueOffered = false;
					GameSceneScript.instance.SetState(GameSceneScript.EState.Start);
				}
			}
			break;

			case GameSceneScript.EState.End:
			{
				// A run is offered one continue, when a video is ready to pay for it or no-ads was
				// bought; otherwise it ends.
				if (justEntered)
				{
					if (!continueOffered && (SaveDataScript.instance.GetIAPPurchaseItem(EIAPProducts.NoAds) || AdControllerScript.instance.VideoAdReady()))
					{
						continueOffered = true;
						continuePanel.Open();
					}
					else
					{
						EndGame();
					}
				}
			}
			break;
		}
	}

	public void AwardTokens(int amount, string awardText)
	{
		tokens += amount;
		tokenDisplay.UpdateValue(tokens, awardText);
		if (Debug.isDebugBuild && debugOutput == true)
		{
			Debug.Log("GameControllerScript: Awarded " + amount + " tokens, " + tokens + " in all");
		}
	}

	public void DisplayTutorial(Sprite sprite)
	{
		tutorial.sprite2D = sprite;
		tutorial.gameObject.SetActive(true);
	}

	public bool IsTutorialDisplayed()
	{
		return tutorial.gameObject.activeSelf;
	}

	public void SetTimeScale(float scale)
	{
		Time.timeScale = scale;
	}

	public bool IsPaused()
	{
		return AdControllerScript.instance.IsDisplayingFullscreenAd();
	}

	/// <summary>
	/// The wave goes back to its start and the run goes on from where the surfer is.
	/// </summary>
	public void ContinueGame()
	{
		continuePanel.Close();
		GameSceneScript.instance.trackGenerator.wave.Reset();
		GameSceneScript.instance.SetState(GameSceneScript.EState.Start);
	}

	/// <summary>
	/// Counts the run and shows an interstitial every AdInterval runs, then goes back to the intro.
	/// </summary>
	public void EndGame()
	{
		continuePanel.Close();
		runsEnded++;
		int adInterval = DramemexConfigControllerScript.instance.AdInterval();
		if (adInterval > 0 && runsEnded % adInterval == 0)
		{
			AdControllerScript.instance.DisplayInterstitialAd();
		}
		GameSceneScript.instance.SetState(GameSceneScript.EState.Intro);
	}
}
