// The host's part of the game: builds in code what the game's scenes would hold, fills the
// serialized fields, then activates the roots, as loading the scenes would, and runs frames of
// 1/60 s on a user's input. Art and sounds are blank placeholders.
using UnityEngine;

/// <summary>
/// Holds the built scene's components in public fields, so that the input methods and Status can
/// reach them after construction.
/// </summary>
public class GameScene
{
	/// <summary>
	/// One frame's step, about 0.0167 s. Run turns a duration into a whole count of these frames.
	/// </summary>
	public const float FrameTime = 1f / 60f;

	public ConfigCommonScript config;
	public SFXControllerScript sfx;
	public GameControllerScript controller;
	public ContinuePanelScript continuePanel;
	public ValueAndChangeDisplayScript tokenDisplay;
	public UIWidget screen;
	public GameSceneScript game;
	public SurferScript surfer;
	public WaveScript wave;
	public MeshFilter waveMesh;
	public TrackGeneratorScript track;
	public ObjectPoolScript birdPool;

	public GameScene()
	{
		Engine.Reset();

		GameObject configRoot = Make("Config", null);
		config = configRoot.AddComponent<ConfigCommonScript>();
		// Other scripts read these values once they wake. GameControllerScript.Start passes
		// defaultItem to ShopItemActive. DramemexConfigControllerScript.AdInterval returns
		// defaultAdInterval, so with 2 an interstitial follows every second ended run (runsEnded
		// 2, 4, 6).
		config.defaultItem = "shopitem1";
		config.defaultAdInterval = 2;
		config.rewardForVideoAd = 25;

		GameObject audioRoot = Make("Audio", null);
		// SFXControllerScript's Awake fetches the AudioSource from its own object, so both
		// components sit on the audio root.
		audioRoot.AddComponent<AudioSource>();
		sfx = audioRoot.AddComponent<SFXControllerScript>();
		// PlaySound(ESound) indexes this array by the enum's integer value, so the clips have to
		// stay in ESound's order.
		sfx.sounds = new AudioClip[] { new AudioClip { name = "click" }, new AudioClip { name = "collect token" } };

		GameObject uiRoot = BuildUI();
		GameObject world = BuildWorld();

		// The roots are activated in this array's order, after every field above has been filled.
		// The hair objects made in BuildWorld hang under no root, so this loop leaves them alone.
		foreach (GameObject root in new GameObject[] { configRoot, audioRoot, uiRoot, world })
		{
			root.SetActive(true);
		}
	}

	/// <summary>
	/// The UI root holds a screen-sized widget with the continue panel, the token display and the
	/// tutorial; the game controller sits on the root.
	/// </summary>
	GameObject BuildUI()
	{
		GameObject uiRoot = Make("UI Root", null);
		uiRoot.AddComponent<UIRoot>();
		uiRoot.AddComponent<UIRootContentScalerScript>();
		screen = Make("Screen", uiRoot).AddComponent<UIWidget>();
		screen.anchorToRoot = true;
		screen.width = 1280;
		screen.height = 720;

		GameObject panel = Make("Continue Panel", screen.gameObject);
		continuePanel = panel.AddComponent<ContinuePanelScript>();
		GameObject bar = Make("Continue Bar", panel);
		continuePanel.continueBar = bar.AddComponent<UIBarSliderScript>();
		continuePanel.continueBar.side = UIBarSliderScript.ESide.Bottom;
		// Only the video button is kept in a field, because ClickVideo checks its UIButton.
		// ClickEnd calls the panel directly and never looks at the end button.
		continuePanel.videoButton = Make("Video Button", bar);
		continuePanel.videoButton.AddComponent<UIButton>();
		Make("End Button", bar).AddComponent<UIButton>();

		GameObject tokens = Make("Tokens", screen.gameObject);
		tokens.transform.localPosition = new Vector3(500, 300, 0);
		// GameControllerScript.Start shows the starting count through SetValue, and AwardTokens
		// hands the new total and award text to UpdateValue. Status reads valueLabel.text back.
		tokenDisplay = tokens.AddComponent<ValueAndChangeDisplayScript>();
		tokenDisplay.valueObject = Make("Value", tokens);
		tokenDisplay.valueLabel = tokenDisplay.valueObject.AddComponent<UILabel>();
		GameObject change = Make("Change", tokens);
		change.transform.localPosition = new Vector3(0, -60, 0);
		tokenDisplay.changeObject = change.AddComponent<UIBarSliderScript>();
		tokenDisplay.changeObject.side = UIBarSliderScript.ESide.Right;
		tokenDisplay.changeLabel = Make("Change Value", change).AddComponent<UILabel>();
		tokenDisplay.changeInfoLabel = Make("Change Text", change).AddComponent<UILabel>();

		// Its Start hides the tutorial and shows the starting count of zero tokens, so the three
		// references set below must be in place before the root is activated.
		controller = uiRoot.AddComponent<GameControllerScript>();
		controller.continuePanel = continuePanel;
		controller.tokenDisplay = tokenDisplay;
		controller.tutorial = Make("Tutorial", screen.gameObject).AddComponent<UI2DSprite>();
		return uiRoot;
	}

	/// <summary>
	/// The track generators come before the game scene, so that their Start has run when the game
	/// scene's Start resets them.
	/// </summary>
	GameObject BuildWorld()
	{
		GameObject world = Make("Game", null);

		GameObject waveObject = Make("Wave", world);
		// The wave starts 8 units behind z 0. BirdScript reads this wave through the track
		// generator and sends a bird back to its pool once the wave's z passes the bird's.
		waveObject.transform.position = new Vector3(0, 0, -8);
		wave = waveObject.AddComponent<WaveScript>();
		wave.speed = 8;
		wave.speedIncrease = 0.2f;
		wave.heightSpeed = 0.1f;
		wave.maxHeight = 6;
		wave.waveWidth = 6;
		waveMesh = Make("Wave Mesh", world).AddComponent<MeshFilter>();
		waveMesh.gameObject.AddComponent<MeshRenderer>();
		waveMesh.gameObject.AddComponent<WaveMeshScript>().trackObject = waveObject;

		GameObject surferObject = Make("Surfer", world);
		surfer = surferObject.AddComponent<SurferScript>();
		surfer.collision = surferObject.AddComponent<SphereCollider>();
		surfer.collision.radius = 0.5f;
		surfer.boardYOffset = 0.5f;
		surfer.acceleration = 20;
		GameObject model = Make("Model", surferObject);
		model.AddComponent<SkinnedMeshRenderer>();
		model.AddComponent<Animator>();
		surfer.surfboard = Make("Board", surferObject);
		surfer.surfboard.AddComponent<MeshRenderer>();
		surfer.hairNode = Make("Hair", surferObject);
		surfer.foam = Make("Foam", surferObject);
		Make("Spray", surfer.foam).AddComponent<ParticleSystem>();
		GameObject surfSound = Make("Surf Sound", surferObject);
		surfer.surfSound = surfSound.AddComponent<AudioSource>();
		surfSound.AddComponent<AudioSourceController>();
		surfer.surferFailSound = new AudioClip { name = "surfer fail" };

		birdPool = Make("Birds", world).AddComponent<ObjectPoolScript>();
		// Four birds at most can be out at once. They start inactive because ObjectPoolScript
		// treats an inactive child as free.
		for (int i = 0; i < 4; ++i)
		{
			GameObject birdObject = Make("Bird", birdPool.gameObject);
			birdObject.SetActive(false);
			birdObject.AddComponent<SphereCollider>().radius = 0.5f;
			BirdScript bird = birdObject.AddComponent<BirdScript>();
			bird.model = Make("Model", birdObject);
			bird.model.AddComponent<MeshRenderer>();
			// The token hangs below its bird, so that a surfer can take it and pass under the bird.
			bird.token = Make("Token", birdObject);
			// In numbers, the token's sphere spans 2 to 5 units below the bird's centre, while the
			// bird's own sphere reaches only 0.5 from it, leaving a 1.5-unit gap between them.
			bird.token.transform.localPosition = new Vector3(0, -3.5f, 0);
			bird.token.AddComponent<SphereCollider>().radius = 1.5f;
			bird.token.AddComponent<CollectibleTokenScript>();
		}

		ObjectPoolScript debrisPool = Make("Debris", world).AddComponent<ObjectPoolScript>();
		// With four pieces, a bird killed while all four are in use gets no debris. Kill calls
		// GetFreeObject without growing, gets null and releases the bird at once.
		for (int i = 0; i < 4; ++i)
		{
			GameObject piece = Make("Piece", debrisPool.gameObject);
			piece.SetActive(false);
			piece.AddComponent<Rigidbody>();
			piece.AddComponent<CubeDebrisScript>();
		}

		// This call must follow the setting of the surfer and wave fields above, because
		// BuildTrack copies both into each generator.
		track = BuildTrack("Track", world, 4, 10);
		track.noBirdsForFirstX = 5;
		track.birdEveryXEasy = 12;
		track.birdEveryXHard = 6;
		track.birdPool = birdPool;
		TrackGeneratorScript background = BuildTrack("Background", world, 16, 6);
		background.noBirdsForFirstX = int.MaxValue;

		GameObject cameraObject = Make("Camera", world);
		cameraObject.AddComponent<Camera>();
		CameraScript gameCamera = cameraObject.AddComponent<CameraScript>();
		gameCamera.target = surferObject;
		// This is set before activation because CameraScript's Awake copies offsetToObject into
		// both its original and desired offsets.
		gameCamera.offsetToObject = new Vector3(30, 4, 6);

		// BirdScript reaches cubeDebrisPool and trackGenerator through GameSceneScript.instance,
		// so these fields are what link the birds to the debris pool and the wave.
		game = Make("Game Scene", world).AddComponent<GameSceneScript>();
		game.gameCamera = gameCamera;
		game.tutorialSprite = Blank();
		game.maxDifficultDist = 300;
		game.surfer = surfer;
		game.trackGenerator = track;
		game.backgroundGenerator = background;
		game.cubeDebrisPool = debrisPool;
		game.colourGradFactor = 0.002f;
		game.terrainMaterialSource = new Material();
		game.terrainMaterialSource.SetColor("_GradTop", new Color(0.2f, 0.6f, 0.9f));
		game.terrainMaterialSource.SetColor("_GradBottom", new Color(0.1f, 0.2f, 0.5f));
		// All three arrays hold nine entries and are filled in the same loop, so they share
		// indices 0 to 8.
		game.outfitTextures = new Sprite[9];
		game.hair = new GameObject[9];
		game.surfboardTextures = new Sprite[9];
		for (int i = 0; i < 9; ++i)
		{
			game.outfitTextures[i] = Blank();
			game.surfboardTextures[i] = Blank();
			// Hair prefabs, as assets outside the scene.
			game.hair[i] = new GameObject("Hair " + (i + 1));
		}
		return world;
	}

	/// <summary>
	/// A generator with a pool of inactive sections, each with one bottom piece.
	/// </summary>
	TrackGeneratorScript BuildTrack(string name, GameObject world, float spacing, int sections)
	{
		GameObject trackObject = Make(name, world);
		ObjectPoolScript pool = Make(name + " Sections", trackObject).AddComponent<ObjectPoolScript>();
		// Each section starts inactive so that the generator's pool can hand it out. Its single
		// Bottom child carries the TrackScript.
		for (int i = 0; i < sections; ++i)
		{
			GameObject section = Make("Section", pool.gameObject);
			section.SetActive(false);
			GameObject bottom = Make("Bottom", section);
			bottom.AddComponent<MeshRenderer>();
			bottom.AddComponent<TrackScript>();
			section.AddComponent<TrackSectionScript>().bottomSections = new GameObject[] { bottom };
		}
		TrackGeneratorScript generator = trackObject.AddComponent<TrackGeneratorScript>();
		generator.objectPool = pool;
		generator.surfers = new SurferScript[] { surfer };
		generator.spacing = spacing;
		generator.sectionsAhead = 6;
		generator.defaultBottomPos = 0;
		generator.waveHeight = 1;
		generator.waveFrequency = 0.1f;
		generator.wave = wave;
		return generator;
	}

	/// <summary>
	/// A root starts inactive, so that nothing wakes before the scene is filled in.
	/// </summary>
	static GameObject Make(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent == null)
		{
			go.SetActive(false);
		}
		else
		{
			// With worldPositionStays false, the new child keeps its local transform rather than
			// being shifted to hold its world position. A child is not deactivated itself; it
			// wakes along with its root.
			go.transform.SetParent(parent.transform, false);
		}
		return go;
	}

	static Sprite Blank()
	{
		return new Sprite { texture = new Texture() };
	}

	public static void Run(float seconds)
	{
		// The count rounds to the nearest whole frame. For example, 0.5 s gives 30 frames, and
		// 0.005 s gives RoundToInt(0.3) = 0, so nothing runs. A negative time also runs nothing.
		for (int frames = Mathf.RoundToInt(seconds / FrameTime); frames > 0; --frames)
		{
			Engine.RunFrame(FrameTime);
		}
	}

	public void Tap()
	{
		// One frame runs with the button down, then one with it up, so the press both starts and
		// ends within the tap.
		Hold(FrameTime);
		Run(FrameTime);
	}

	public void Hold(float seconds)
	{
		// If seconds rounds to zero frames, the button goes down and up again with no frame run in
		// between.
		Input.SetMouseButton(true);
		Run(seconds);
		Input.SetMouseButton(false);
	}

	/// <summary>
	/// A click reaches the handler only while its button is enabled, as an NGUI button's would.
	/// </summary>
	public void ClickVideo()
	{
		if (continuePanel.videoButton.GetComponent<UIButton>().isEnabled)
		{
			continuePanel.OnVideoPress();
		}
	}

	public void ClickEnd()
	{
		// There is no enabled check here, unlike ClickVideo.
		continuePanel.OnEndGame();
	}

	public string Status()
	{
		// The tutorial is tested first, so if it shows during a fullscreen ad, only the tutorial
		// note appears.
		string shown = controller.IsTutorialDisplayed() ? " (tutorial shown)" : controller.IsPaused() ? " (paused for an ad)" : string.Empty;
		// Positions print with one decimal, so a surfer at z 12.345 shows as 12.3. The token count
		// is whatever text the label last received.
		return "game " + game.GetState() + shown + ", score " + game.Score() + ", tokens " + tokenDisplay.valueLabel.text
			+ ", surfer " + surfer.GetState() + " at z " + surfer.transform.position.z.ToString("0.0")
			+ ", wave at z " + wave.transform.position.z.ToString("0.0") + ", time scale " + Time.timeScale
			+ ", continue panel " + continuePanel.GetPanelState();
	}
}
