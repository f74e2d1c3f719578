/*
 * Routes level changes through a purchase check and an intermediate "Loader" scene, passing the
 * target through the static LevelToLoad that LoadingScreen reads. Awake picks device flags, the
 * save slot and slot data from player prefs. Update then builds the scene in stages over its first
 * ten counted frames, one stage per frame. Stage 5 repeats until the map reports it is loaded, and
 * the last stage raises the load-finished event. Alongside this it polls connectivity in a
 * coroutine and turns app pause and focus changes into volume and game-pause changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class Main : MonoBehaviour
{
	#region Static Methods
	/// <summary>
	/// The flags start from Const debug values and are replaced by saved prefs when those keys
	/// exist.
	/// </summary>
	static Main()
	{
		LevelToLoad = string.Empty;

		_kontagentSessionStarted = false;
		_flurrySessionStarted = false;
		
		_initialized = false;
		
		IsLightweightVersion = Const.DebugLiteVersion;
		IsIphoneVersion = Const.DebugIPhoneVersion;
		IsPaidVersion = Const.DebugPaidVersion;

		if (PlayerPrefs.HasKey(SavedParam.IsLightVersion.ToString()))
		{
			// A stored 0 makes the flag true, and any other value makes it false. The same rule
			// applies to the layout flag.
			IsLightweightVersion = PlayerPrefs.GetInt(SavedParam.IsLightVersion.ToString(), 0) == 0;
		}
		
		if (PlayerPrefs.HasKey(SavedParam.IsIPadLayout.ToString()))
		{
			IsIphoneVersion = PlayerPrefs.GetInt(SavedParam.IsIPadLayout.ToString(), 0) == 0;
		}
	}
	
	public static string LevelToLoad;
	
	public static bool IsLightweightVersion { get; private set; }
	
	public static bool IsIphoneVersion { get; private set; }
	
	public static bool IsPaidVersion { get; private set; }
	
	public static GameObject MapFrame { get; private set; }
	
	/// <summary>
	/// Non-menu scenes whose planet is not purchased open the purchase menu and return without
	/// loading. Otherwise it shows the loading menu, raises onBeforeLevelLoading, stops tweens,
	/// resets EventManager, stores the target and switches to "Loader".
	/// </summary>
	public static void LoadLevel(string level)
	{
		Persist.LoadedAtLeastOneTime = false;
		
		var planetType = PlanetType.Planet1Green;
		
		try
		{
			// When no mission has this scene name, FirstOrDefault yields a default pair whose key
			// is the enum's default value. An exception during the lookup falls back to
			// Planet1Green.
			planetType = Const.PlanetMissionDict.FirstOrDefault(x =>
				x.Value.Any(y => y.SceneName == level)).Key;
		} catch
		{
			Debug.Log("Oh shi... exception!");
			planetType = PlanetType.Planet1Green;
		}
		
		// This is a case-insensitive match: any scene name containing "menu" skips the purchase
		// check.
		if (!level.ToLower().Contains("menu") &&
		    !PurchaseManager.IsPlanetPurchased(planetType))
		{
			myGUI.HideAllMenus();
			MenuPurchase.CurrentPreceeder = MenuPurchase.Preceeder.MenuMissionSelectionOnTryPlay;
			
			myGUI.ShowMenu("MenuPurchase");
			return;
		}
        
		myGUI.ShowMenu("LoadingMenu");
		
		if(EventManager.onBeforeLevelLoading != null)
		{
			EventManager.onBeforeLevelLoading();
		}
		
		iTween.Stop();
		EventManager.reset();
		
		// The name survives the scene switch in this static field, and LoadingScreen.Start reads
		// it.
		LevelToLoad = level;
		Application.LoadLevel("Loader");
	}
	
	public static void LoadMenuLevel()
	{
		LoadLevel(Const.menuSceneName);
	}
	
	public static void ReloadCurrentLevel()
	{
		Persist.LoadedAtLeastOneTime = false;
		GamePlay.IsNewGame = true;

		LoadLevel(Application.loadedLevelName);
	}
	
	/// <summary>
	/// Missions of all planets are flattened in the order Enum.GetValues returns the planets. The
	/// scene after the current one is loaded, and the last scene leads to the menu. If the current
	/// scene is not in the list, nothing loads.
	/// </summary>
	public static void LoadNextLevel()
	{
		GamePlay.IsNewGame = true;
		
		var levelList = new List<PlanetMissionParam>();
		var planetTypes = (PlanetType[])Enum.GetValues(typeof(PlanetType));
		var currentLevel = Application.loadedLevelName;
		
		foreach (var planetType in planetTypes)
		{
			levelList.AddRange(Const.PlanetMissionDict[planetType]);
		}
		
		for (int i = 0; i < levelList.Count; i++)
		{
			if (levelList[i].SceneName != currentLevel)
			{
				continue;
			}
			
			if (i + 1 < levelList.Count)
			{
				LoadLevel(levelList[i + 1].SceneName);
			}
			else
			{
				LoadMenuLevel();
			}
			
			break;
		}
	}
	
	public static string GetCurrentLevel()
	{
		return Application.loadedLevelName;
	}
	
	public static PlanetType GetCurrentPlanet()
	{
		var level = GetCurrentLevel();
		
		foreach (var kvp in Const.PlanetMissionDict)
		{
			foreach (var planetMissionParam in kvp.Value)
			{
				if (planetMissionParam.SceneName == level)
				{
					return kvp.Key;
				}
			}
		}
		
		// This is reached for scenes that are not in the mission table, such as the menu.
		return PlanetType.Planet1Green;
	}

	#endregion Static Methods

	public GameObject MapPrefab;
	public GameObject MainMenuScenePrefab;
	public GameObject ViewPortPrefab;
	public GameObject GuiPrefab;
	public GameObject GuiIphonePrefab;
	public GameObject SpritesPrefab;
	public GameObject LoadingScreenPrefab;
	public GameObject SoundManagerPrefab;
    public GameObject SoundManagerLitePrefab;
    public GameObject SkyBoxPrefab;
	public GameObject MapFramePrefab;
	public GameObject PluginPrefabs;
	public GameObject UtilityContainerPrefab;
	public GameObject PurchaseManagerPrefab;

	/// <summary>
	/// Counts Update calls made after GameSettings is initialized. It keeps growing past the ten
	/// setup stages.
	/// </summary>
	public int CurrentUpdate
	{
		get
		{
			return _updateCounter;
		}
	}

	/// <summary>
	/// Keeps a second connection test from starting while one is still running.
	/// </summary>
	private bool CoroutineWorking { get; set; }

	/// <summary>
	/// The realtime at which the next connection test may start. It starts at 0, so the first test
	/// runs on the first eligible Update.
	/// </summary>
	private float ConnectionCheckerTimer { get; set; }

	public static bool ThereIsConnection { get; private set; }

	private int _updateCounter;
	private GameObject _viewPort;
	private GameObject _map;

	private float _timeBeforePause;

	private static bool _kontagentSessionStarted;
	private static bool _flurrySessionStarted;
	/// <summary>
	/// Static, so Initialize does its work only once per run even when Main is created again in
	/// later scenes.
	/// </summary>
	private static bool _initialized;
	
	/// <summary>
	/// Detects device traits only for prefs keys not yet saved, and stores them so later runs reuse
	/// them.
	/// </summary>
	private void Initialize()
	{
		if (_initialized)
		{
			return;
		}
		
		_initialized = true;
		var isFirstTime = false;
		
		if (!PlayerPrefs.HasKey(SavedParam.IsIPadLayout.ToString()))
		{
			// Reads the Android DisplayMetrics of the current activity through JNI to get pixel
			// size and dpi.
			var actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			var dispClass = new AndroidJavaClass("android.util.DisplayMetrics");
			var displayMetrics = new AndroidJavaObject("android.util.DisplayMetrics");

			var curActivity = actClass.GetStatic<AndroidJavaObject>("currentActivity");
			var windMan = curActivity.Call<AndroidJavaObject>("getWindowManager");
			var display = windMan.Call<AndroidJavaObject>("getDefaultDisplay");
			display.Call("getMetrics", displayMetrics);

			var xdpi = displayMetrics.Get<float>("xdpi");
			var ydpi = displayMetrics.Get<float>("ydpi");

			var height = displayMetrics.Get<int>("heightPixels");
			var width = displayMetrics.Get<int>("widthPixels");

			// This gives the physical size in inches. For example, 1280x800 at 160 dpi is 8 x 5
			// inches, a diagonal of about 9.43, so 1 is stored and IsIphoneVersion becomes false.
			var xwidth = width / xdpi;
			var xheight = height / ydpi;
			var diag = Mathf.Sqrt(xwidth * xwidth + xheight * xheight);
			
			PlayerPrefs.SetInt(SavedParam.IsIPadLayout.ToString(), diag >= 7.9f ? 1 : 0);
			
			// isFirstTime is set when the detected value differs from the flag derived earlier
			// from Const defaults.
			isFirstTime = isFirstTime || 
				IsIphoneVersion != (PlayerPrefs.GetInt(SavedParam.IsIPadLayout.ToString(), 0) == 0);
			IsIphoneVersion = PlayerPrefs.GetInt(SavedParam.IsIPadLayout.ToString(), 0) == 0;
		}
		
		if (!PlayerPrefs.HasKey(SavedParam.IsLightVersion.ToString()))
		{
			// More than one core and over 500 MB of memory store 1, which makes
			// IsLightweightVersion false.
			var isLight = SystemInfo.processorCount > 1 && 
					SystemInfo.systemMemorySize > 500;
			
			PlayerPrefs.SetInt(SavedParam.IsLightVersion.ToString(), isLight ? 1 : 0);
			
			isFirstTime = isFirstTime || 
				IsLightweightVersion != (PlayerPrefs.GetInt(SavedParam.IsLightVersion.ToString(), 0) == 0);
			IsLightweightVersion = PlayerPrefs.GetInt(SavedParam.IsLightVersion.ToString(), 0) == 0;
		}
		
		if (isFirstTime)
		{
			// This reloads scene 0 so it is built with the new flags. Unity performs the load
			// after the current frame, so the rest of Awake still runs.
			Application.LoadLevel(0);
		}
		
		GoogleAnalyticsHelper.Instance.Settings(Const.GoogleAnalyticsId, "com.that.fuckung.domain");
	}

	void Awake()
	{
		Initialize();
		
		// Initialize writes both keys when they are missing, so these reads always see stored
		// values.
		IsLightweightVersion = PlayerPrefs.GetInt(SavedParam.IsLightVersion.ToString(), 0) == 0;
		IsIphoneVersion = PlayerPrefs.GetInt(SavedParam.IsIPadLayout.ToString(), 0) == 0;
		
		if (PlayerPrefs.HasKey(SavedParam.Slot.ToString()))
		{
			// A saved slot is cast back to PersistSlot. Without one, Slot1 is used.
			GamePlay.Slot = (PersistSlot)PlayerPrefs.GetInt(SavedParam.Slot.ToString(), (int)PersistSlot.Slot1);
		}
		else
		{
			GamePlay.Slot = PersistSlot.Slot1;
		}
		
		Persist.LoadActualPersistSlot(GamePlay.Slot);
	}

    void Start()
    {
		// Cleared here, so pause handling ignores focus changes until the level marks itself
		// loaded.
		LevelInfoMenu.IsLevelLoaded = false;
		
		if (Application.loadedLevel == 0)
		{
			Time.timeScale = 1;
		}
		
		if (UtilityContainer.Instance == null)
		{
			Instantiate(UtilityContainerPrefab);
		}
		
		if (PurchaseManager.Instance == null)
		{
			Instantiate(PurchaseManagerPrefab);
		}
		
        _updateCounter = 0;
        TowerCost.ClearTowerCounter();

		EventManager.onAfterLoad += GamePlay.OnAfterLoad;

		// Instantiate names the copy with a "(Clone)" suffix, so this lookup finds an earlier copy
		// kept across scenes.
		if (GameObject.Find("PluginPrefabs(Clone)") == null)
		{
			Instantiate(PluginPrefabs);
		}

		GameSettings.initialize(this);
	}

	/// <summary>
	/// Fetches a fixed URL and gives up after 2 seconds of real time. Only a finished request with
	/// no error sets ThereIsConnection. For example, a reply after 2.5 seconds leaves it false.
	/// </summary>
	private System.Collections.IEnumerator TestConnection()
	{
		CoroutineWorking = true;
		
		var startTime = Time.realtimeSinceStartup;
		var maxTime = 2f;
		
		var www = new WWW("http://google.com");
		// Readers see false while a test is in progress.
		ThereIsConnection = false;
		
		while (!www.isDone)
		{
			if (Time.realtimeSinceStartup - startTime > maxTime)
			{
				ThereIsConnection = false;
				break;
			}
			
			yield return null;
		}

		if (www.isDone && string.IsNullOrEmpty(www.error))
		{
			ThereIsConnection = true;
		}
		
		www.Dispose();
		CoroutineWorking = false;
	}
	
    void Update()
    {
		// The stage counter does not advance until GameSettings is ready, so stage 0 waits for it.
		if (!GameSettings.Initialized)
		{
			return;
		}
		
		if (!CoroutineWorking && Time.realtimeSinceStartup > ConnectionCheckerTimer)
		{
			// A new test starts at most every 7 seconds, counted from the start of the previous
			// one.
			ConnectionCheckerTimer = Time.realtimeSinceStartup + 7f;
			StartCoroutine(TestConnection());
		}
		
		// Later stages rely on earlier ones. Stage 7 uses the viewport from stage 1, and stages 5
		// and 6 use the map from stage 4. Stage 9 raises onSceneLoadFinished, which hides the
		// LoadingScreen made in stage 0.
		if (_updateCounter < 10)
		{
			switch (_updateCounter)
			{
				case 0:
					EventManager.reset();
					Instantiate(LoadingScreenPrefab, Vector3.zero, Quaternion.identity);
					
					if (!IsLightweightVersion)
					{
						if (SoundManagerPrefab != null)
						{
							Instantiate(SoundManagerPrefab, Vector3.zero, Quaternion.identity);
						}
					}
					else if (SoundManagerLitePrefab != null)
					{
						Instantiate(SoundManagerLitePrefab);
					}
					
					GamePlay.Initialize();
					GamePlay.GameProgress.LoadDataForSlots();
					break;
				
				case 1:
					
					// Scene 0 gets no skybox or map frame.
					if (Application.loadedLevel != 0)
					{
						Instantiate(SkyBoxPrefab);
						
						MapFrame = Instantiate(MapFramePrefab, new Vector3(0.0f, 0.03f, 0.0f), Quaternion.identity) as GameObject;
					}
					
	               	_viewPort = Instantiate(ViewPortPrefab, Vector3.zero, Quaternion.identity) as GameObject;
					UtilityContainer.Instance.SocialManager.Initialize(Const.FacebookAppId, Const.TwitterConsumerKey, Const.TwitterConsumerSecret);
					break;
					
				case 2:
	               	Instantiate(IsIphoneVersion? GuiIphonePrefab : GuiPrefab, Vector3.zero, Quaternion.identity);
					break;
					
				case 3:
	                Instantiate(SpritesPrefab, Vector3.zero, Quaternion.identity);
					break;
					
				case 4:
					// Scene 0 gets the main-menu prefab and leaves _map null, so stages 5 and 6 do
					// nothing there.
					if (Application.loadedLevel == 0)
					{
						Instantiate(MainMenuScenePrefab, Vector3.zero, Quaternion.identity);
					}
					else
					{
						_map = Instantiate(MapPrefab, Vector3.zero, Quaternion.identity) as GameObject;
					}
					break;

				case 5:
					if (_map != null)
					{
						_map.GetComponentInChildren<Map>().LoadMap();
						
						if (!_map.GetComponentInChildren<Map>().Loaded)
						{
							// The decrement cancels the increment at the end of Update, so the
							// counter stays at 5 and LoadMap runs again next frame until Loaded is
							// true.
							_updateCounter--;
						}
					}
					break;
					
				case 6:
					if (_map != null)
					{
	                	_map.GetComponentInChildren<Map>().PreloadObjects();
					}
					break;
					
				case 7:
					_viewPort.GetComponentInChildren<CameraGame>().Init();
					myGUI.Init();
					break;
				
				case 8:
					SomeShittyAdditionalInitializationThatNeedToBeAfterMainInitialization();
					break;
	                                      
				case 9:
					if (EventManager.onSceneLoadFinished != null)
					{
						EventManager.onSceneLoadFinished();
					}
					
					
					if(EventManager.GateRestoreCountUpdated != null)
					{
						EventManager.GateRestoreCountUpdated();
					}
	                break;
			}
			
			if (IsLightweightVersion)
			{
				// In lightweight mode, Time.time is added to the sound delay on each of the ten
				// stage frames.
				SoundManager.LightVersionCurrentSoundDelay+=Time.time;
			}
		}
		
		// This runs every frame once GameSettings is ready, so CurrentUpdate keeps counting after
		// setup.
		_updateCounter++;
    }
	
	/// <summary>
	/// Runs once per scene at stage 8. It authenticates the local player when possible. The static
	/// flags make the first call start the sessions, while later calls send device information or
	/// end and restart the session.
	/// </summary>
	private void SomeShittyAdditionalInitializationThatNeedToBeAfterMainInitialization()
	{
		
		if (GameCenterBinding.isGameCenterAvailable() && !GameCenterBinding.isPlayerAuthenticated())
		{
			GameCenterBinding.authenticateLocalPlayer();
		}
		
		// Start a new session with Kontagent
		if (_kontagentSessionStarted)
		{
			KontagentBinding.sendDeviceInformation(null);
		}
		else
		{
			KontagentBinding.startSession("YOUR_KONTAGENT_API_KEY", false);
			_kontagentSessionStarted = true;
		}
		
		if (PurchaseManager.IsAnyProductPurchased())
		{
		}
		
		if (_flurrySessionStarted)
		{
			FlurryBinding.endSession();
		}
		else
		{
			FlurryBinding.enableAppCircle("com.lansarix.totaldefense3diphoneappcircle");
		}
		
		FlurryBinding.startSession(Const.FlurryId);
		_flurrySessionStarted = true;
		
	}

	void OnApplicationPause(bool pause)
	{
		// A pause means the app is inactive, so the flag is inverted.
		ApplicationStateChanged(!pause);
	}
	
	void OnApplicationFocus(bool focus)
	{
		// A Const switch can turn off the reaction to focus changes.
		if (Const.DebugDisableSaveOnApplicationFocusLost)
		{
			return;
		}
		
		ApplicationStateChanged(focus);
	}
	
	/// <summary>
	/// Applies saved volumes (0.5 when unset) to all three channels, with speech using the FX
	/// value, unless the media player is playing, in which case all are muted. Debug builds, scene
	/// 0 and levels not yet loaded stop before the game is paused or unpaused.
	/// </summary>
	private static void ApplicationStateChanged(bool isActive)
	{
		if (SoundManager.instance != null)
		{
			if(!MediaPlayerBinding.isPlaying())
			{
				SoundManager.instance.background.SetVolume(Persist.GetValue(
					SavedParam.MusicVolume.ToString(), 0.5f));
				SoundManager.instance.fx.SetVolume(Persist.GetValue(
					SavedParam.FxVolume.ToString(), 0.5f));
				SoundManager.instance.speech.SetVolume(Persist.GetValue(
					SavedParam.FxVolume.ToString(), 0.5f));
			}
			else {
				SoundManager.instance.background.SetVolume(0.0f);
				SoundManager.instance.fx.SetVolume(0.0f);
				SoundManager.instance.speech.SetVolume(0.0f);
			}
		}
		
		if (Debug.isDebugBuild)
        {
			return;
		}
		
		if (Application.loadedLevel == 0 || !LevelInfoMenu.IsLevelLoaded)
		{
			return;
		}
		
		if (isActive) 
		{
			GamePlay.UnpauseGame();
		}
		else
		{
			GamePlay.PauseGame();
		}
	}
}
