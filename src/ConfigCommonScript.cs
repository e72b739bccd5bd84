/*
 * Holds the inspector-set configuration for the shared game services and starts them. Awake claims
 * a persistent singleton and builds the store and social link strings from the app IDs. It then
 * adds SaveDataScript, IAPControllerScript, AdControllerScript and the other controller components
 * to this same object. Start loads CommonScene asynchronously when no GameControllerScript exists
 * yet.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ConfigCommonScript : MonoBehaviour
{
	public static ConfigCommonScript instance { get; private set; }

	[Header("General")]
    public string iosAppID = string.Empty;
    public string androidBundleID = string.Empty;
    
	[Header("Flurry")]
    public string iosApplicationKey= string.Empty;
    public string iosApplicationKeyDebug= string.Empty;
    public string androidApplicationKey= string.Empty;
    public string androidApplicationKeyDebug= string.Empty;
    
	[Header("Social")]
    public string iosLeaderboardName = string.Empty;
 	public string androidLeaderboardName = string.Empty;
 	public string[] androidAchievementIds = new string[]{"0", "0", "0", "0", "0"};
    public string preScoreShareText = string.Empty;
    public string postScoreShareText = string.Empty;
    public string iosShareTitle = string.Empty;

	[Header("Dramemex Config")]
	public string iosDramemexID = "noads"; 
	public string androidDramemexID= "noads"; 
	public string desktopDramemexID= "noads"; 
	public int defaultAdInterval= 3;
	public bool defaultBannerOnFirstPlay;

	[Header("Backgrounds")]
	public bool enableDefaultBackgrounds = true;
	public Sprite dramemexButtonOverride;
	public Sprite[] backgroundTextures;
	[Header("Lighting")]
	public bool useGameSceneAmbient = false;

	[Header("IAP")]
	[Tooltip("First product should be no ads")]	
	public Sprite iapNoAdsImage;
	public string androidIABPublicKey;
	public string[] productIDs;

	[Header("Rewards")]
	public int rewardForVideoAd = 20;

	[Header("Shop")]
	public Sprite shopButtonImage;
	public string[] names;
	public int[] prices;
	public Sprite[] images;
	public string[] ids;	
	public string defaultItem;	
	public bool tickAllUnlockedItems = false;	
	public bool unlockAllItemsWithNoAds = false;	

	[Header("Menus")]
	public Sprite gameLogo;
	public Font customFont;
	public Font ingameFont;
	public Font continueFont;	
	public Vector3 scorePositionOverride = Vector3.zero;
	public Vector3 bestPositionOverride = Vector3.zero;

	[Header("Music")]
	public AudioClip titleMusic;
	public AudioClip ingameMusic;
	public AudioClip startupMusic;
	public float musicVolume = 1f;

	[Header("Seasonal")]
	public bool supportChristmasCountdown = false;

	public string iosDramemexGamesLink { get; private set; }
	public string androidDramemexGamesLink { get; private set; }
	public string iosShareLink { get; private set; }
	public string iosRateLink { get; private set; }    
	public string androidShareLink { get; private set; }
	public string androidRateLink { get; private set; }    
	public string facebookLink { get; private set; }
	public string twitterLink { get; private set; }
	public string twitterAppLink { get; private set; }
	

	void Awake()
    {
        // A duplicate destroys its whole object, so its components are never added and the first
        // copy stays in charge.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

		instance = this; 
		DontDestroyOnLoad(gameObject);
		// Links are built before the components are added, so they are ready when those
		// components' Awake methods run.
		CustomiseStrings();
		        
        // AddComponent runs each Awake at once, in this order. Because instance is already set,
        // AdControllerScript's Awake can copy rewardForVideoAd from here, and all of these
        // singletons exist before any of their Start methods run.
        gameObject.AddComponent<SaveDataScript>();
        gameObject.AddComponent<IAPControllerScript>();
        gameObject.AddComponent<AdControllerScript>();
        gameObject.AddComponent<FlurryControllerScript>();
        gameObject.AddComponent<DramemexConfigControllerScript>();
        gameObject.AddComponent<DownloadManagerScript>();
        gameObject.AddComponent<BackgroundLoadManagerScript>();
    }

	/// <summary>
	/// Combines fixed store and social link prefixes with iosAppID and androidBundleID, so those
	/// fields must be set in the inspector; an empty ID leaves a link that is only the bare prefix.
	/// </summary>
	void CustomiseStrings()
	{
		iosShareLink = "https://itunes.apple.com/app/id" + iosAppID;
		iosRateLink = "itms-apps://itunes.apple.com/app/id" + iosAppID;
		iosDramemexGamesLink = "itms-apps://itunes.com/apps/dramemex";
		androidDramemexGamesLink = "market://search?q=pub:Dramemex Ltd";
    	androidShareLink = "https://play.google.com/store/apps/details?id=" + androidBundleID;
        androidRateLink = "market://details?id=" + androidBundleID;
        facebookLink = "https://www.facebook.com/100000000000000";
		twitterLink = "https://www.twitter.com/dramemex";
		twitterAppLink = "twitter:///user?screen_name=dramemex";
	}
	
	void Start ()
	{
		// With no GameControllerScript present, CommonScene loads in the default single mode,
		// which replaces the current scene; this object survives because of DontDestroyOnLoad.
		if (GameControllerScript.instance == null)
		{			
			SceneManager.LoadSceneAsync("CommonScene");
		}
	}
	
	void Update ()
	{
	}
}
