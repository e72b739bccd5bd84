/*
 * Drives one run of the game as a state machine: SetState does the entry work for a state,
 * UpdateState does its per-frame work, and ExitState undoes work when leaving it. A run goes to
 * Start, a one-second countdown held while a tutorial is shown, then Normal, where the score
 * follows the surfer's forward distance and feeds Difficulty, which widens the camera; the
 * terrain's gradient hues shift with that distance. The surfer's death leads to End. Reset returns
 * the debris pool, surfer, track generators and camera to their opening state, and one instance is
 * kept in the static instance property.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class GameSceneScript : MonoBehaviour 
{
	public enum EState
	{
		Invalid,
		Setup,
		IntroOnStart,
		Intro,
		Start,
		Normal, //InGame
		End,
	}
	
	public enum EOutfit
	{
		Item1,
		Item2,
		Item3,
		Item4,
		Item5,
		Item6,
		Item7,
		Item8,
		Item9,
	}
	
	public CameraScript gameCamera;
	public Sprite tutorialSprite;
	public int maxDifficultDist = 500;
	public SurferScript surfer;
	public TrackGeneratorScript trackGenerator;
	public TrackGeneratorScript backgroundGenerator;
	public ObjectPoolScript cubeDebrisPool;
	public Material terrainMaterialSource;
	public float colourGradFactor = 1.0f;
	
	//Intro
	public Vector3 introCameraOffset = new Vector3(13.0f, 8.0f, 1.0f);
	public float introCameraSize = 10.0f;
	
	//Camera
	[Header("Camera")]
	[Header("Audio")]
	public float cameraSizeEasy = 21.0f;
	public float cameraSizeHard = 28.0f;
	
	public Sprite[] outfitTextures;
	public GameObject[] hair;
	public Sprite[] surfboardTextures;
	
	private EState state = EState.Invalid;
	private int score;
	private float time;
	private Color topColour;
	private Color bottomColour;
	private float countdown;
	
	/// <summary>
	/// Cleared the first time Start shows the tutorial, so it appears once per lifetime of this
	/// object.
	/// </summary>
	private bool firstPlay = true;
	
	public static GameSceneScript instance
	{
		get;
		private set;
	}
	
	public Material terrainMaterial
	{
		get;
		private set;
	}
	
	private void Awake()
	{
		// A second copy destroys itself, leaving the first one registered.
		if (instance != null)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		
		// A copy of the source material, so hue changes during play leave the shared asset
		// untouched.
		terrainMaterial = new Material(terrainMaterialSource);
		
		// Base colours are read once; UpdateTerrainMaterial always derives from these, not from
		// the previous frame's colours.
		topColour = terrainMaterial.GetColor("_GradTop");
		bottomColour = terrainMaterial.GetColor("_GradBottom");
	}

	private void Start()
	{
		SetState(EState.Setup);
	}
	
	private void Update()
	{
		UpdateState();
	}
	
	public void SetState(EState newState)
	{
		// Runs while state still holds the old state, so ExitState acts on the state being left.
		ExitState(newState);
		
		switch(newState)
		{
			case(EState.Setup):
			{
				if (ConfigCommonScript.instance == null)
				{
					SceneManager.LoadSceneAsync("ConfigScene");
				}
				
				// Setup resets the scene even while the config scene is still loading in the
				// background.
				Reset();
			}
			break;
			
			case(EState.IntroOnStart):
			case(EState.Intro):
			{
				Reset();
				
				gameCamera.offsetToObject = gameCamera.desiredOffsetToObject = introCameraOffset; 
				gameCamera.size = introCameraSize;
			}
			break;
			
			case(EState.Start):
			{
				score = 0;
				countdown = 1.0f;
				gameCamera.desiredOffsetToObject = gameCamera.originalOffsetToObject;
				gameCamera.desiredSize = cameraSizeEasy;
				
				if (firstPlay && tutorialSprite != null)
				{
					firstPlay = false;
					GameControllerScript.instance.DisplayTutorial(tutorialSprite);
				}
			}
			break;
			
			case(EState.Normal):
			{
				surfer.SetState(SurferScript.EState.Surfing);
			}
			break;
			
			case(EState.End):
			{
				// Slows play to a tenth of normal speed; ExitState sets 1.0 again when End is
				// left.
				GameControllerScript.instance.SetTimeScale(0.1f);
			}
			break;
		}
		
		state = newState;
	}
	
	private void UpdateState()
	{
		switch(state)
		{
			case(EState.Setup):
			{
			}
			break;
			
			case(EState.IntroOnStart):
			case(EState.Intro):
			{
			}
			break;
			
			case(EState.Start):
			{
				// The countdown is held while the tutorial is up.
				if (!GameControllerScript.instance.IsTutorialDisplayed())
				{
					countdown-=Time.deltaTime;
					if (countdown <= 0.0f)
					{
						SetState(EState.Normal);
					}
				}
			}
			break;
			
			case(EState.Normal):
			{
				time += Time.deltaTime;
				// Score is whole units travelled along z, e.g. z 123.9 gives 123.
				score = Mathf.FloorToInt(surfer.transform.position.z);
				
				if (!GameControllerScript.instance.IsPaused())
				{
					HandleInput();
				}
				
				if (surfer.GetState() == SurferScript.EState.Dead)
				{
					SetState(EState.End);
				}
				
				// With score 250 and maxDifficultDist 500, Difficulty is 0.5 and the desired size
				// is 24.5, halfway between 21 and 28.
				gameCamera.desiredSize = Mathf.Lerp(cameraSizeEasy, cameraSizeHard, Difficulty());
				UpdateTerrainMaterial();
			}
			break;
			
			case(EState.End):
			{
			}
			break;
		}
	}
	
	private void UpdateTerrainMaterial()
	{
		HSBColor hsbTop = HSBColor.FromColor(topColour);
		HSBColor hsbBottom = HSBColor.FromColor(bottomColour);
		
		// Hue is offset by a term growing with z and wrapped into [0,1); e.g. hue 0.2, factor 1, z
		// 10.3 gives 0.2 + 10.5 = 10.7, wrapped to 0.7.
		hsbTop.h = Mathf.Repeat(hsbTop.h + colourGradFactor * (hsbTop.h + surfer.transform.position.z), 1.0f);
		hsbBottom.h = Mathf.Repeat(hsbBottom.h + colourGradFactor * (hsbBottom.h + surfer.transform.position.z), 1.0f);
		
		terrainMaterial.SetColor("_GradTop", hsbTop.ToColor());
		terrainMaterial.SetColor("_GradBottom", hsbBottom.ToColor());
	}
	
	private void ExitState(EState nextState)
	{
		switch(state)
		{
			case(EState.IntroOnStart):
			{
				
			}
			break;
			
			case(EState.Normal):
			{
				
			}
			break;
			
			case(EState.End):
			{
				GameControllerScript.instance.SetTimeScale(1.0f);
			}
			break;
		}
	}
	
	private void HandleInput()
	{
		if (Input.GetMouseButtonDown(0))
		{
		}
	}
	
	public EState GetState()
	{
		return state;
	}
	
	private void Reset()
	{
		time = 0.0f;

		// Each active debris cube is reset first so lent children go back to their parents and
		// their callbacks fire, then the pool takes all of them back.
		List<GameObject> activeCubes = cubeDebrisPool.GetAllActiveObjectsList();
		foreach (GameObject go in activeCubes)
		{
			CubeDebrisScript cds = go.GetComponent<CubeDebrisScript>();
			cds.Reset();
		}
		cubeDebrisPool.ReleaseAllObjects();
		
		surfer.Reset();
		trackGenerator.Reset();
		backgroundGenerator.Reset();
		
		gameCamera.size = cameraSizeEasy;
	}
	
	public int Score()
	{
		return score;
	}
	
	public float GetGameTime()
	{
		return time;
	}
	
	public void ShopItemActive(string itemID)
	{
		// Null, empty and unrecognised IDs all fall back to Item1.
		if (string.IsNullOrEmpty(itemID) || itemID.CompareTo("shopitem1") == 0)
		{
			SetOutfit(EOutfit.Item1);
		}
		else if (itemID.CompareTo("shopitem2") == 0)
		{
			SetOutfit(EOutfit.Item2);
		}
		else if (itemID.CompareTo("shopitem3") == 0)
		{
			SetOutfit(EOutfit.Item3);
		}
		else if (itemID.CompareTo("shopitem4") == 0)
		{
			SetOutfit(EOutfit.Item4);
		}
		else if (itemID.CompareTo("shopitem5") == 0)
		{
			SetOutfit(EOutfit.Item5);
		}
		else if (itemID.CompareTo("shopitem6") == 0)
		{
			SetOutfit(EOutfit.Item6);
		}
		else if (itemID.CompareTo("shopitem7") == 0)
		{
			SetOutfit(EOutfit.Item7);
		}
		else if (itemID.CompareTo("shopitem8") == 0)
		{
			SetOutfit(EOutfit.Item8);
		}
		else if (itemID.CompareTo("shopitem9") == 0)
		{
			SetOutfit(EOutfit.Item9);
		}
		else
		{
			SetOutfit(EOutfit.Item1);
		}
	}
	
	private void SetOutfit(EOutfit newOutfit)
	{
		// The enum's ordinal indexes each array; a short array or an empty slot passes null to the
		// surfer.
		surfer.SetOutfitTexture(outfitTextures.Length > (int)newOutfit && outfitTextures[(int)newOutfit] != null ? outfitTextures[(int)newOutfit] : null);
		surfer.SetOutfitHair(hair.Length > (int)newOutfit && hair[(int)newOutfit] != null ? hair[(int)newOutfit] : null);
		
		surfer.SetOutfitSurfboard(surfboardTextures.Length > (int)newOutfit && surfboardTextures[(int)newOutfit] != null ? surfboardTextures[(int)newOutfit] : null);
	}
	
	public bool IsGameOver()
	{
		return state == EState.End;
	}
	
	public float Difficulty()
	{
		// Score divided by maxDifficultDist, clamped to 0..1, so a negative score gives 0 and any
		// score past the distance gives 1.
		return Mathf.Clamp((float)score/maxDifficultDist, 0.0f, 1.0f);
	}
}
