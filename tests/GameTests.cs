/*
 * Plays the game's scene through taps, holds and elapsed time, then checks game, surfer, track,
 * bird, ad and panel states. Surfing and Ended build on each other to reach a run in progress or a
 * run just lost. TakeBird places a pooled bird by hand so collisions and clean-up can be tested
 * without waiting for the spawner. PlayerPrefs, singleton instances, Time.timeScale and Screen are
 * shared static state, so tests run one at a time and each constructor clears the saved data.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game, played in the example's scene. Each test starts with nothing bought.
/// </summary>
public class GameTests
{
	public GameTests()
	{
		// xUnit makes a new instance per test, so every test starts with empty saved data,
		// including no no-ads purchase.
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Leaves the intro with one tap, dismisses the first-run tutorial with a second, then waits
	/// out the 1.1 s countdown so the game is in its Normal state.
	/// </summary>
	public static GameScene Surfing()
	{
		GameScene scene = new GameScene();
		GameScene.Run(GameScene.FrameTime);
		scene.Tap();
		scene.Tap();
		GameScene.Run(1.1f);
		return scene;
	}

	/// <summary>
	/// Three seconds without holding lets the wave pass the surfer, ending the run with the
	/// continue panel open.
	/// </summary>
	static GameScene Ended()
	{
		GameScene scene = Surfing();
		GameScene.Run(3);
		return scene;
	}

	/// <summary>
	/// Resets the bird and sets its pool so it can return itself to the pool as a spawned bird
	/// would.
	/// </summary>
	static BirdScript TakeBird(GameScene scene, Vector3 position)
	{
		BirdScript bird = scene.birdPool.GetFreeObject(false).GetComponent<BirdScript>();
		bird.Reset();
		bird.pool = scene.birdPool;
		bird.transform.position = position;
		return bird;
	}

	[Fact]
	public void GameStartsInTheIntroWithItsServices()
	{
		GameScene scene = new GameScene();
		GameObject config = scene.config.gameObject;
		// These singletons and components are already in place before any frame has run.
		Assert.Same(AdControllerScript.instance, config.GetComponent<AdControllerScript>());
		Assert.Same(SaveDataScript.instance, config.GetComponent<SaveDataScript>());
		Assert.Same(BackgroundLoadManagerScript.instance, config.GetComponent<BackgroundLoadManagerScript>());
		Assert.NotNull(config.GetComponent<IAPControllerScript>());
		Assert.NotNull(config.GetComponent<DownloadManagerScript>());
		Assert.Equal(scene.config.rewardForVideoAd, DramemexConfigControllerScript.instance.VideoReward());
		// The rate link is built from the bundle ID on the same config object.
		Assert.Equal("market://details?id=" + scene.config.androidBundleID, scene.config.androidRateLink);

		GameScene.Run(GameScene.FrameTime);
		Assert.Equal(GameSceneScript.EState.IntroOnStart, scene.game.GetState());
		Assert.True(Heyzap.HZBannerAd.isShowing);
		Assert.True(AdControllerScript.instance.VideoAdReady());
		Assert.Equal("0", scene.tokenDisplay.valueLabel.text);
	}

	[Fact]
	public void RunShowsTheTutorialOnceThenCountsDownAndSurfsWhileHeld()
	{
		GameScene scene = new GameScene();
		GameScene.Run(GameScene.FrameTime);
		scene.Tap();
		// The first tap shows the tutorial and hides the banner; the game waits in Start until a
		// second tap, however long that takes.
		Assert.Equal(GameSceneScript.EState.Start, scene.game.GetState());
		Assert.True(scene.controller.IsTutorialDisplayed());
		Assert.False(Heyzap.HZBannerAd.isShowing);
		GameScene.Run(2);
		Assert.Equal(GameSceneScript.EState.Start, scene.game.GetState());
		scene.Tap();
		Assert.False(scene.controller.IsTutorialDisplayed());
		GameScene.Run(1.1f);
		Assert.Equal(GameSceneScript.EState.Normal, scene.game.GetState());

		// After ten seconds of holding, the surfer is more than one unit ahead of the wave, the
		// score is the surfer's whole z distance and the camera has widened past its easy size.
		scene.Hold(10);
		Assert.Equal(SurferScript.EState.Surfing, scene.surfer.GetState());
		Assert.True(scene.surfer.transform.position.z > scene.wave.transform.position.z + 1);
		Assert.Equal(Mathf.FloorToInt(scene.surfer.transform.position.z), scene.game.Score());
		Assert.True(scene.game.Difficulty() > 0.2f);
		Assert.True(scene.game.gameCamera.size > scene.game.cameraSizeEasy);
	}

	[Fact]
	public void HoldingSpeedsUpOnlyInsideTheWave()
	{
		// Index 0 lets one second pass untouched; index 1 holds for that second.
		float[] advance = new float[2];
		for (int held = 0; held < 2; ++held)
		{
			// After a continue the wave is far behind, so the surfer is on flat water.
			GameScene scene = Ended();
			scene.ClickVideo();
			// 2.2 s covers the 1.1 s video ad and the 1.1 s countdown before surfing resumes.
			GameScene.Run(2.2f);
			float z = scene.surfer.transform.position.z;
			if (held == 1)
			{
				scene.Hold(1);
			}
			else
			{
				GameScene.Run(1);
			}
			advance[held] = scene.surfer.transform.position.z - z;
		}
		// Equal to three decimals: holding on flat water gives no extra distance.
		Assert.Equal(advance[0], advance[1], 3);
	}

	[Fact]
	public void TrackIsMadeAheadRecycledBehindAndFollowsTheWater()
	{
		GameScene scene = Surfing();
		// Kept to check that the terrain's top gradient hue shifts as the run goes on.
		Color topBefore = scene.game.terrainMaterial.GetColor("_GradTop");
		scene.Hold(5);
		TrackGeneratorScript track = scene.track;
		// Section indices come from z divided by spacing, rounded, so they compare with the
		// surfer's own section.
		int surferSection = Mathf.RoundToInt(scene.surfer.transform.position.z / track.spacing);
		List<int> indices = new List<int>();
		foreach (GameObject section in track.objectPool.GetAllActiveObjectsList())
		{
			indices.Add(Mathf.RoundToInt(section.transform.position.z / track.spacing));
			GameObject bottom = section.GetComponent<TrackSectionScript>().bottomSections[0];
			// Each section's bottom column hangs columnHeight below the track height at that
			// section and shares the terrain material.
			Assert.Equal(track.GetHeightAtPosition(section.transform.position) - track.columnHeight, bottom.transform.position.y, 4);
			Assert.Same(scene.game.terrainMaterial, bottom.GetComponent<MeshRenderer>().sharedMaterial);
		}
		// Active sections must lie from sectionsBehind behind the surfer to one past sectionsAhead
		// in front, and the section sectionsAhead ahead must exist.
		Assert.All(indices, index => Assert.InRange(index, surferSection - track.sectionsBehind, surferSection + track.sectionsAhead + 1));
		Assert.Contains(surferSection + track.sectionsAhead, indices);

		Vector3[] vertices = scene.waveMesh.mesh.vertices;
		Vector3 row = vertices[150] + scene.waveMesh.transform.position;
		// The wave mesh's vertex heights are expected to follow the track's height function.
		Assert.Equal(track.GetHeightAtPosition(row), vertices[151].y, 4);
		Assert.NotEqual(HSBColor.FromColor(topBefore).h, HSBColor.FromColor(scene.game.terrainMaterial.GetColor("_GradTop")).h, 3);

		// A pool that runs dry partway: the sections it could not give are made once it has them.
		track.Reset();
		List<GameObject> taken = new List<GameObject>();
		for (int i = 0; i < 6; ++i)
		{
			taken.Add(track.objectPool.GetFreeObject(false));
		}
		// Six sections are held out, so this frame cannot fill the whole window; they go back
		// before the next frame.
		GameScene.Run(GameScene.FrameTime);
		taken.ForEach(track.objectPool.ReleaseObject);
		GameScene.Run(GameScene.FrameTime);
		// Once the pool has objects again, the full window of behind, ahead and the surfer's own
		// section is active.
		Assert.Equal(track.sectionsBehind + track.sectionsAhead + 1, track.objectPool.GetAllActiveObjectsList().Count);
	}

	[Fact]
	public void BirdsComePastTheFirstSectionsAndEveryThirdGivesABonusToken()
	{
		GameScene scene = Surfing();
		List<BirdScript> spawned = new List<BirdScript>();
		List<bool> withToken = new List<bool>();
		Input.SetMouseButton(true);
		// Holds the whole time and stops at the first collected token, with 1800 frames as a cap
		// so a failure cannot loop forever.
		for (int frame = 0; frame < 1800 && scene.tokenDisplay.valueLabel.text == "0"; ++frame)
		{
			GameScene.Run(GameScene.FrameTime);
			foreach (GameObject go in scene.birdPool.GetAllActiveObjectsList())
			{
				BirdScript bird = go.GetComponent<BirdScript>();
				if (!spawned.Contains(bird))
				{
					spawned.Add(bird);
					// Each bird's token flag is recorded when the bird is first seen, before any
					// pickup can clear it.
					withToken.Add(bird.token.activeSelf);
					Assert.True(bird.transform.position.z > scene.track.noBirdsForFirstX * scene.track.spacing);
				}
			}
		}
		// The first three birds carry no token, no token, then a token; collecting it hides it and
		// shows a +1 BONUS change.
		Assert.Equal(new[] { false, false, true }, withToken.GetRange(0, 3));
		Assert.False(spawned[2].token.activeSelf);
		Assert.Equal("1", scene.tokenDisplay.valueLabel.text);
		Assert.Equal("+1", scene.tokenDisplay.changeLabel.text);
		Assert.Equal("BONUS", scene.tokenDisplay.changeInfoLabel.text);
		Assert.Equal(scene.sfx.sounds[(int)ESound.CollectToken], scene.sfx.GetComponent<AudioSource>().playedOneShots[0]);
	}

	[Fact]
	public void BirdEndsTheRunAndBreaksIntoDebrisThatShrinksAndGoesBack()
	{
		GameScene scene = Surfing();
		// A bird placed on the surfer kills him within one frame.
		BirdScript bird = TakeBird(scene, scene.surfer.transform.position);
		GameScene.Run(GameScene.FrameTime);
		Assert.Equal(SurferScript.EState.Dead, scene.surfer.GetState());
		Assert.True(bird.dying);
		// A dying bird's model is reparented under a debris piece.
		GameObject piece = bird.model.transform.parent.gameObject;
		Assert.NotNull(piece.GetComponent<CubeDebrisScript>());

		// 1.2 s of game time at the end's slow motion: past the half of the piece's life.
		GameScene.Run(12);
		Assert.InRange(bird.model.transform.localScale.x, 0.0f, 0.99f);
		GameScene.Run(6);
		// When the piece's life ends, the model is back under the bird at full scale and both
		// objects are inactive again.
		Assert.Same(bird.transform, bird.model.transform.parent);
		Assert.Equal(1.0f, bird.model.transform.localScale.x);
		Assert.False(bird.gameObject.activeSelf);
		Assert.False(piece.activeSelf);
	}

	[Fact]
	public void BirdThatTheWavePassedGoesBackToItsPool()
	{
		GameScene scene = Surfing();
		// One unit behind the wave counts as passed, so the bird goes back to the pool without
		// touching the surfer.
		BirdScript bird = TakeBird(scene, scene.wave.transform.position - new Vector3(0, 0, 1));
		GameScene.Run(GameScene.FrameTime);
		Assert.False(bird.gameObject.activeSelf);
		Assert.Same(bird.transform, bird.model.transform.parent);
		Assert.Equal(SurferScript.EState.Surfing, scene.surfer.GetState());
	}

	[Fact]
	public void PoolRunsDryWhenEveryObjectIsTaken()
	{
		GameScene scene = new GameScene();
		// No frame has run, so nothing has been spawned; the pool holds four birds and a fifth
		// request returns null.
		for (int i = 0; i < 4; ++i)
		{
			Assert.NotNull(scene.birdPool.GetFreeObject(false));
		}
		Assert.Null(scene.birdPool.GetFreeObject(false));
		scene.birdPool.ReleaseAllObjects();
		Assert.Empty(scene.birdPool.GetAllActiveObjectsList());
	}

	[Fact]
	public void RunEndsInSlowMotionWhenTheWavePassesAndTheContinuePanelSlidesOn()
	{
		GameScene scene = Ended();
		Assert.Equal(SurferScript.EState.Dead, scene.surfer.GetState());
		Assert.True(scene.wave.transform.position.z > scene.surfer.transform.position.z);
		Assert.Equal(GameSceneScript.EState.End, scene.game.GetState());
		// The lost run plays at a tenth of normal speed while the continue panel and its bar are
		// fully on.
		Assert.Equal(0.1f, Time.timeScale);
		Assert.Equal(PanelScript.EState.Open, scene.continuePanel.GetPanelState());
		Assert.Equal(UIBarSliderScript.EState.Onscreen, scene.continuePanel.continueBar.GetState());
	}

	[Fact]
	public void VideoContinueGoesOnFromWhereTheSurferIs()
	{
		GameScene scene = Ended();
		float z = scene.surfer.transform.position.z;
		scene.ClickVideo();
		// The video button is disabled at once, and the game stays paused for the 1.1 s the video
		// ad lasts.
		Assert.False(scene.continuePanel.videoButton.GetComponent<UIButton>().isEnabled);
		Assert.True(scene.controller.IsPaused());
		GameScene.Run(1.1f);
		Assert.False(scene.controller.IsPaused());
		Assert.Equal(GameSceneScript.EState.Start, scene.game.GetState());
		// The wave is put back to a fixed z while the surfer keeps the z where the run ended.
		Assert.Equal(-8.0f, scene.wave.transform.position.z);
		Assert.Equal(z, scene.surfer.transform.position.z);
		Assert.Equal(1.0f, Time.timeScale);
		GameScene.Run(1.1f);
		// Another 1.1 s of countdown puts the surfer back to surfing and closes the panel.
		Assert.Equal(SurferScript.EState.Surfing, scene.surfer.GetState());
		Assert.Equal(PanelScript.EState.Closed, scene.continuePanel.GetPanelState());

		// One continue a run: the run's second end goes back to the intro.
		GameScene.Run(6);
		Assert.Equal(GameSceneScript.EState.Intro, scene.game.GetState());
	}

	[Fact]
	public void NoAdsBuyerContinuesAtOnceWithoutAVideo()
	{
		PlayerPrefs.SetInt("IAPPurchaseNoAds", 1);
		GameScene scene = Ended();
		// A no-ads buyer skips the video and its pause, going straight to the countdown.
		scene.ClickVideo();
		Assert.False(scene.controller.IsPaused());
		Assert.Equal(GameSceneScript.EState.Start, scene.game.GetState());
	}

	[Fact]
	public void RunWithNoVideoToPayForAContinueEndsAtOnce()
	{
		GameScene scene = Surfing();
		// Without a video to pay for a continue, the end skips the panel and goes straight back to
		// the intro.
		DramemexConfigControllerScript.instance.videoAdsEnabled = false;
		GameScene.Run(3);
		Assert.Equal(GameSceneScript.EState.Intro, scene.game.GetState());
		Assert.Equal(PanelScript.EState.Closed, scene.continuePanel.GetPanelState());
	}

	[Fact]
	public void EndButtonGoesBackToTheIntroWithAnInterstitialEveryAdIntervalRuns()
	{
		GameScene scene = Ended();
		scene.ClickEnd();
		Assert.Equal(GameSceneScript.EState.Intro, scene.game.GetState());
		// The first end shows no interstitial, so the game is not paused, and half a second closes
		// the panel.
		Assert.False(scene.controller.IsPaused());
		GameScene.Run(0.5f);
		Assert.Equal(PanelScript.EState.Closed, scene.continuePanel.GetPanelState());

		scene.Tap();
		// The tutorial has already been seen, so one tap starts the run, and 4.1 s covers the 1.1
		// s countdown plus the 3 s it takes to lose.
		GameScene.Run(4.1f);
		Assert.Equal(PanelScript.EState.Open, scene.continuePanel.GetPanelState());
		scene.ClickEnd();
		Assert.Equal(GameSceneScript.EState.Intro, scene.game.GetState());
		// The second end pauses the game for an interstitial, which the first did not.
		Assert.True(scene.controller.IsPaused());
	}

	[Fact]
	public void OutfitFollowsTheShopItemAndUnknownIdsGiveTheFirst()
	{
		GameScene scene = new GameScene();
		SurferScript surfer = scene.surfer;
		scene.game.ShopItemActive("shopitem3");
		// shopitem3 picks index 2 of each texture list and leaves Hair 3 as the hair node's only
		// child.
		Assert.Same(scene.game.outfitTextures[2].texture, surfer.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture);
		Assert.Same(scene.game.surfboardTextures[2].texture, surfer.surfboard.GetComponent<MeshRenderer>().material.mainTexture);
		Assert.Equal("Hair 3", ((Transform)Assert.Single(surfer.hairNode.transform)).gameObject.name);

		// An unknown ID falls back to index 0 and replaces the previous hair rather than adding to
		// it.
		scene.game.ShopItemActive("no such item");
		Assert.Same(scene.game.outfitTextures[0].texture, surfer.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture);
		Assert.Equal("Hair 1", ((Transform)Assert.Single(surfer.hairNode.transform)).gameObject.name);
	}
}
