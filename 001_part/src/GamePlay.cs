/*
 * Runs one mission's economy, lives, pausing and win or loss, keeping it all in static state that
 * other code reads without holding a reference. Initialize must run first: it builds the
 * statistics, scores, progress, victory trigger and skill manager, loads or seeds money, tech and
 * lives, and registers the save handlers and the per-tick lose check. Start, on the scene object,
 * then uses GameStatistics and stores the instance that the coroutines run on. Update raises
 * onGameTick about once per real second, and CheckLose listens for zero lives to call Loose, while
 * the victory trigger starts a screenshot and a delayed Win. Both endings record the mission, show
 * the end menu and call Persist.Save.
 */
using System.Collections;
using System.Globalization;
using System.IO;
using UnityEngine;

public class GamePlay : MonoBehaviour
{
	/// <summary>
	/// Minimum real-time seconds between two onGameTick events raised from Update.
	/// </summary>
	private const float TickInterval = 1f;

	private static int _money;

	private static int _tech;

	private static int _lives;

	/// <summary>
	/// Real-time clock reading at the last raised tick; Initialize and each tick reset it.
	/// </summary>
	private static float _tickTimestamp;

	/// <summary>
	/// Set by PauseGame, and cleared by UnpauseGame and at the end of Initialize.
	/// </summary>
	private static bool _paused;

	private static bool _lastSelectedPlanetLoaded;

	private static int _boughtHammers;

	private static GamePlay _instance;

	private static GameState _state;

	private static SkillManager _skillManager;

	/// <summary>
	/// Scaled play time in seconds, zeroed in Start and grown by Time.deltaTime, so it stands still
	/// while timeScale is 0; the win log reports it in whole minutes.
	/// </summary>
	private static float _time;

	public static PlanetType PlanetType;

	public static bool IsGateDestroyed;

	public static GameState LastGameState;

	public static GameState MenuGameState;

	/// <summary>
	/// Time scale saved on pause so that unpausing can restore it.
	/// </summary>
	private static float _storedTimeScale = 1f;

	/// <summary>
	/// Undefined means no choice has been made yet; Initialize then loads the saved difficulty or
	/// falls back to Normal.
	/// </summary>
	private static DifficultyType _selectedDifficult = DifficultyType.Undefined;

	public GameObject TutorialPrefab;

	public static PlanetType LastVisitedPlanet;

	public static int LastPlayedMission;

	public static PlanetType LastSelectedPlanet;

	public static int GateRestorationCount;

	public static int StarsCountBeforeGame = -1;

	/// <summary>
	/// Save slot, read from PlayerPrefs in OnAfterLoad; it also forms the key of the succeeded gate
	/// restoration counter.
	/// </summary>
	public static PersistSlot Slot = PersistSlot.Slot1;

	/// <summary>
	/// One-based mission index; SetMissionIndex adds one to the menu's zero-based index.
	/// </summary>
	public static int MissionIndex = 1;

	/// <summary>
	/// When true, Initialize starts from the configured starting values; when false, it restores
	/// money, tech and lives from the save, and Gate reads its saved hp. Win and Loose both set it
	/// back to true.
	/// </summary>
	public static bool IsNewGame = true;

	public static bool IsScreenshotDelayTriggered
	{
		get;
		private set;
	}

	public static int PriceLimit
	{
		get;
		private set;
	}

	public static float PriceGrowth
	{
		get;
		private set;
	}

	public static GamePlay Instance
	{
		get
		{
			return GamePlay._instance;
		}
	}

	public static float GameTime
	{
		get
		{
			return GamePlay._time;
		}
	}

	public static int BoughtHammers
	{
		get
		{
			return GamePlay._boughtHammers;
		}
	}

	public static Statistics GameStatistics
	{
		get;
		private set;
	}

	public static Scores GameScores
	{
		get;
		private set;
	}

	public static AchievementManager GameAchievements
	{
		get;
		private set;
	}

	public static GameProgress GameProgress
	{
		get;
		private set;
	}

	public static SkillManager SkillManager
	{
		get
		{
			return GamePlay._skillManager;
		}
	}

	public static VictoryTrigger VictoryTrigger
	{
		get;
		private set;
	}

	public static TutorialController GameTutorial
	{
		get;
		private set;
	}

	public static bool GameExitFromMenu
	{
		get;
		set;
	}

	public static GameState State
	{
		get
		{
			return GamePlay._state;
		}
		set
		{
			// Only a real change raises onGameStateChanged; assigning the current state again does
			// nothing.
			if (GamePlay._state == value)
			{
				return;
			}
			GamePlay._state = value;
			if (EventManager.onGameStateChanged != null)
			{
				EventManager.onGameStateChanged();
			}
		}
	}

	public static DifficultyType SelectedDifficult
	{
		get
		{
			return GamePlay._selectedDifficult;
		}
		set
		{
			if (GamePlay._selectedDifficult == value)
			{
				return;
			}
			GamePlay._selectedDifficult = value;
			if (EventManager.onDifficultChanged != null)
			{
				EventManager.onDifficultChanged();
			}
		}
	}

	public static int Money
	{
		get
		{
			return GamePlay._money;
		}
		set
		{
			// A negative total is dropped silently and the old amount stays. Otherwise listeners
			// get the difference, so going from 150 to 120 reports -30.
			if (value < 0)
			{
				return;
			}
			int delta = value - GamePlay._money;
			GamePlay._money = value;
			if (EventManager.onMoneyChange != null)
			{
				EventManager.onMoneyChange(delta);
			}
		}
	}

	public static int Tech
	{
		get
		{
			return GamePlay._tech;
		}
		set
		{
			// Same rule as Money: a negative total is ignored and onTechChange receives the
			// difference.
			if (value < 0)
			{
				return;
			}
			int delta = value - GamePlay._tech;
			GamePlay._tech = value;
			if (EventManager.onTechChange != null)
			{
				EventManager.onTechChange(delta);
			}
		}
	}

	public static int Lives
	{
		get
		{
			return GamePlay._lives;
		}
		set
		{
			// Unlike Money and Tech there is no lower bound and no event here; DecreaseLives
			// updates the HUD itself.
			GamePlay._lives = value;
		}
	}

	private static void OnGuiInitialized()
	{
		// Removes its own subscription, so each subscription runs at most once.
		EventManager.GuiInitialized -= new VoidEventHandler(GamePlay.OnGuiInitialized);
	}

	public static void CheckSkillAchievements()
	{
		GamePlay.GameAchievements.Check(AchievementType.MaxBaseRadarSkill);
		GamePlay.GameAchievements.Check(AchievementType.MaxSkillBranch);
	}

	/// <summary>
	/// The victory moment is captured as the screenshot that the end menu shares. Reset stops the
	/// trigger from firing again while the win coroutine is still waiting.
	/// </summary>
	private static void OnVictoryTrigger(VictoryTrigger.VictoryTriggerTypes trigger)
	{
		GamePlay.IsScreenshotDelayTriggered = true;
		string screenshotPath = Application.persistentDataPath + "/" + Const.ScreenshotName;
		// An old file would end the polling loop in TakeScreenshot at once, so it is deleted
		// before the new capture.
		GamePlay.DeleteScreenshotFile(screenshotPath);
		// Both coroutines run on the scene instance stored in Start, so Start must have run before
		// any victory.
		GamePlay._instance.StartCoroutine(GamePlay._instance.TakeScreenshot(screenshotPath));
		GamePlay.VictoryTrigger.Reset();
		GamePlay._instance.StartCoroutine(GamePlay._instance.WinCorutine());
	}

	private static void DeleteScreenshotFile(string fileName)
	{
		if (!File.Exists(fileName))
		{
			return;
		}
		new FileInfo(fileName).Delete();
	}

	/// <summary>
	/// Runs on every tick. Only an exact zero triggers the loss, and the handler unsubscribes
	/// itself so Loose runs once.
	/// </summary>
	private static void CheckLose(float number)
	{
		if (GamePlay._lives != 0)
		{
			return;
		}
		GamePlay.Loose();
		EventManager.onGameTick -= new NumberEventHandler(GamePlay.CheckLose);
	}

	private static void Win()
	{
		GamePlay.State = GameState.Win;
		Hud.Instance.HideRestorationGateBox();
		Hud.Instance.HideRestorationPurchaseBox();
		GamePlay.SaveMissionResults();
		myGUI.HUD.ButtonTime.Disable();
		myGUI.ShowMenu("MenuEndMission");
		if (EventManager.onWin != null)
		{
			EventManager.onWin();
		}
		// Three, two or one stars, taken from gate state and remaining lives.
		int stars = GamePlay.CalculateStars();
		// Skill points are granted only while progress does not yet list this mission as
		// completed; this check reads progress before SetValue below writes the new result.
		if (!GamePlay.GameProgress.IsMissionCompleted(GamePlay.PlanetType, GamePlay.MissionIndex))
		{
			GamePlay.SkillManager.SkillPoints += Const.SkillpointsPerMision;
		}
		GamePlay.GameProgress.SetValue(GamePlay.PlanetType, GamePlay.MissionIndex, GamePlay.SelectedDifficult, GamePlay.GameScores.getTotalScores(), stars);
		GamePlay.CheckAchievements();
		SoundManager.instance.background.StopAll();
		SoundManager.instance.background.Play(SoundTrack.BackgroundMainMenu);
		SoundManager.instance.stackedFx.StopAll();
		SoundManager.instance.fx.StopAll();
		// The next Initialize starts fresh instead of loading mid-mission money, tech and lives.
		GamePlay.IsNewGame = true;
		GamePlay.GlobalStatsLogWin();
		Persist.Save();
	}

	private static void GlobalStatsLogWin()
	{
		// The restart count stored by Start is read, then reset to 0, so the next run of this
		// mission counts again from the beginning.
		string missionKey = GamePlay.GetMissionKey();
		int restarts = 0;
		if (PlayerPrefs.HasKey(missionKey))
		{
			restarts = PlayerPrefs.GetInt(missionKey);
		}
		PlayerPrefs.SetInt(missionKey, 0);
		GlobalStats.Log(FlurryEvents.Campaign, new string[]
		{
			"level",
			string.Format("{0}-{1}", (int)GamePlay.PlanetType, GamePlay.MissionIndex),
			"stars",
			GamePlay.CalculateStars().ToString(),
			"restarts",
			restarts.ToString(),
			"time",
			((int)(GamePlay.GameTime / 60f)).ToString(),
			"difficulty",
			GamePlay.SelectedDifficult.ToString()
		});
		// With 3 to 5 restarts the win is also logged as HardLevels, with 6 or more as
		// NightmareLevels; with 2 or fewer only the campaign event is sent. Time is in whole
		// minutes, so 150 s gives 2.
		if (restarts >= 3 && restarts < 6)
		{
			GlobalStats.Log(FlurryEvents.HardLevels, new string[]
			{
				"level",
				string.Format("{0}-{1}", (int)GamePlay.PlanetType, GamePlay.MissionIndex),
				"difficulty",
				GamePlay.SelectedDifficult.ToString()
			});
			return;
		}
		if (restarts >= 6)
		{
			GlobalStats.Log(FlurryEvents.NightmareLevels, new string[]
			{
				"level",
				string.Format("{0}-{1}", (int)GamePlay.PlanetType, GamePlay.MissionIndex),
				"difficulty",
				GamePlay.SelectedDifficult.ToString()
			});
		}
	}

	private static void SaveMissionResults()
	{
		// Copies the current mission and outcome into the Last* fields that the onBeforeSave
		// handlers persist. Call it after State is set, as Win and Loose do, so that LastGameState
		// holds Win or Loose.
		GamePlay.LastVisitedPlanet = GamePlay.PlanetType;
		GamePlay.LastPlayedMission = GamePlay.MissionIndex;
		GamePlay.LastGameState = GamePlay.State;
	}

	private static void CheckAchievements()
	{
		GamePlay.GameAchievements.Check(AchievementType.GreenPlanetCompleted);
		GamePlay.GameAchievements.Check(AchievementType.BrownPlanetCompleted);
		GamePlay.GameAchievements.Check(AchievementType.RedPlanetCompleted);
		GamePlay.GameAchievements.Check(AchievementType.GreenPlanetCompletedGold);
		GamePlay.GameAchievements.Check(AchievementType.BrownPlanetCompletedGold);
		GamePlay.GameAchievements.Check(AchievementType.RedPlanetCompletedGold);
		GamePlay.GameAchievements.Check(AchievementType.BlackPlanetCompletedGold);
		GamePlay.GameAchievements.Check(AchievementType.MissionMoney);
		GamePlay.GameAchievements.Check(AchievementType.MissionTime);
	}

	private static void Loose()
	{
		// Unlike Win, it records no progress or skill points and leaves the background music
		// running; scores and statistics are disabled instead.
		SoundManager.instance.speech.Play(SoundTrack.GameState_Lose);
		GamePlay.State = GameState.Loose;
		Hud.Instance.HideRestorationPurchaseBox();
		Hud.Instance.HideRestorationGateBox();
		GamePlay.SaveMissionResults();
		GamePlay.GameAchievements.Check(AchievementType.BlackPlanetFailed);
		GamePlay.GameScores.disable();
		GamePlay.GameStatistics.disable();
		myGUI.ShowMenu("MenuEndMission");
		if (EventManager.onLoose != null)
		{
			EventManager.onLoose();
		}
		SoundManager.instance.stackedFx.StopAll();
		SoundManager.instance.fx.StopAll();
		GamePlay.IsNewGame = true;
		Persist.Save();
	}

	private static void SavePercentageAndMissionData()
	{
		GamePlay.GameProgress.Save();
	}

	private static void UnitKilledEventHandler(Container container)
	{
		// The kill reward is the unit cost truncated to int, deposited and shown floating at the
		// unit, so a cost of 12.8 gives $12.
		int cost = (int)container.Unit.getCost();
		GamePlay.DepositCash(cost);
		myGUI.HUD.ShowPopupStringMessage("$" + cost.ToString(CultureInfo.InvariantCulture), container.myTransform.position, Const.yellow);
	}

	public static void Initialize()
	{
		// Prepares the static state for a scene and must run before this object's Start, which
		// reads GameStatistics.
		UnitController.UnitCount = 0;
		BuildPlace.Reset();
		GamePlay.PlanetType = Main.GetCurrentPlanet();
		GamePlay.IsScreenshotDelayTriggered = false;
		GamePlay.PriceLimit = (int)GameSettings.settings.system.price_limit;
		GamePlay.PriceGrowth = GameSettings.settings.system.price_growth;
		// Each handler copies one current value into Persist just before a save.
		EventManager.onBeforeSave += delegate
		{
			Persist.SetValue<int>(SavedParam.LastVisitedPlanet, (int)GamePlay.LastVisitedPlanet);
		};
		EventManager.onBeforeSave += delegate
		{
			Persist.SetValue<int>(SavedParam.LastPlayedMission, GamePlay.LastPlayedMission);
		};
		EventManager.onBeforeSave += delegate
		{
			Persist.SetValue<int>(SavedParam.LastGameState, (int)GamePlay.LastGameState);
		};
		EventManager.onBeforeSave += delegate
		{
			Persist.SetValue<int>(SavedParam.RestoreGateCounter, GamePlay.GateRestorationCount);
		};
		EventManager.onBeforeSave += delegate
		{
			Persist.SetValue<int>(SavedParam.Difficult, (int)GamePlay.SelectedDifficult);
		};
		EventManager.onBeforeSave += delegate
		{
			Persist.SetValue<int>(SavedParam.BoughtHammers, GamePlay._boughtHammers);
		};
		EventManager.onBeforeSave += delegate
		{
			Persist.SetValue<int>(SavedParam.SkillPoints, GamePlay.SkillManager.SkillPoints);
		};
		EventManager.onBeforeSave += delegate
		{
			Persist.SetValue<int>("RestoreGate_" + GamePlay.Slot, ButtonRestoreGate.SucceededGateRestorationCounter);
		};
		EventManager.onBeforeSave += new VoidEventHandler(GamePlay.SavePercentageAndMissionData);
		// Money, lives and tech are saved only from scenes other than scene 0, which gets the main
		// menu music below.
		if (Application.loadedLevel != 0)
		{
			EventManager.onBeforeSave += delegate
			{
				Persist.SetValue<int>(SavedParam.Money.ToString(), GamePlay.Money);
			};
			EventManager.onBeforeSave += delegate
			{
				Persist.SetValue<int>(SavedParam.Lives.ToString(), GamePlay.Lives);
			};
			EventManager.onBeforeSave += delegate
			{
				Persist.SetValue<int>(SavedParam.Tech.ToString(), GamePlay.Tech);
			};
		}
		EventManager.onUnitKill += new ContainerEventHandler(GamePlay.UnitKilledEventHandler);
		// Keeps the state from before this call, then resets to Idle; the saved value loaded
		// further down may overwrite LastGameState.
		GamePlay.LastGameState = GamePlay.State;
		GamePlay.State = GameState.Idle;
		GamePlay.GameStatistics = new Statistics();
		GamePlay.GameStatistics.enable();
		GamePlay.GameScores = new Scores();
		GamePlay.GameScores.enable();
		// Achievements and the skill manager are kept between calls, while statistics, scores,
		// progress and the victory trigger are rebuilt each time.
		if (GamePlay.GameAchievements == null)
		{
			GamePlay.GameAchievements = new AchievementManager();
		}
		GamePlay.GameAchievements.Enable();
		GamePlay.GameProgress = new GameProgress();
		GamePlay.GameProgress.Enable();
		GamePlay.VictoryTrigger = new VictoryTrigger();
		GamePlay.VictoryTrigger.OnTrigger += new VictoryTrigger.TriggerEventHandler(GamePlay.OnVictoryTrigger);
		// The AllUnitsKilled condition wins the mission through OnVictoryTrigger.
		GamePlay.VictoryTrigger.Add(global::VictoryTrigger.VictoryTriggerTypes.AllUnitsKilled);
		GamePlay._tickTimestamp = Time.realtimeSinceStartup;
		if (GamePlay._skillManager == null)
		{
			GamePlay._skillManager = new SkillManager();
		}
		GamePlay._skillManager.Enable();
		GamePlay.IsGateDestroyed = false;
		GamePlay.GameProgress.GetTotalStars();
		if (GamePlay.IsNewGame)
		{
			// Money goes through its setter and raises onMoneyChange, while lives and tech are
			// written to the fields without events. For example, a BonusMoneyRadar level of 2 adds
			// 200 to the starting money.
			GamePlay.Money = (int)GameSettings.settings.system.starting_money;
			GamePlay._lives = GameSettings.settings.system.starting_lives;
			GamePlay._tech = 0;
			GamePlay.Money += 100 * (int)GamePlay._skillManager.GetSkillLevel(SkillTitle.BonusMoneyRadar);
			GamePlay._tech += 100 * (int)GamePlay._skillManager.GetSkillLevel(SkillTitle.BonusTechRadar);
		}
		else
		{
			GamePlay.Money = Persist.GetValue<int>(SavedParam.Money.ToString());
			GamePlay.Tech = Persist.GetValue<int>(SavedParam.Tech.ToString());
			GamePlay.Lives = Persist.GetValue<int>(SavedParam.Lives.ToString());
		}
		GamePlay.PriceLimit = (int)GameSettings.settings.system.price_limit;
		GamePlay.PriceGrowth = GameSettings.settings.system.price_growth;
		if (Application.loadedLevel != 0)
		{
			SoundManager.instance.background.StopAll();
			SoundManager.instance.background.Play(SoundTrack.BackgroundMission);
			GlobalStats.Log(FlurryEvents.Game_Start, new string[]
			{
				"Planet",
				Main.GetCurrentPlanet().ToString(),
				"Level",
				Main.GetCurrentLevel(),
				"Difficulty",
				GamePlay.SelectedDifficult.ToString()
			});
		}
		else
		{
			SoundManager.instance.background.StopAll();
			SoundManager.instance.background.Play(SoundTrack.BackgroundMainMenu);
		}
		if (Persist.HasKey(SavedParam.BoughtHammers))
		{
			GamePlay._boughtHammers = Persist.GetValue<int>(SavedParam.BoughtHammers);
		}
		// The difficulty is filled in only once; a value already chosen in this session is kept.
		if (GamePlay.SelectedDifficult == DifficultyType.Undefined)
		{
			if (Persist.HasKey(SavedParam.Difficult))
			{
				GamePlay.SelectedDifficult = (DifficultyType)Persist.GetValue<int>(SavedParam.Difficult);
			}
			else
			{
				GamePlay.SelectedDifficult = DifficultyType.Normal;
			}
		}
		if (Persist.HasKey(SavedParam.LastVisitedPlanet))
		{
			GamePlay.LastVisitedPlanet = (PlanetType)Persist.GetValue<int>(SavedParam.LastVisitedPlanet);
		}
		else
		{
			GamePlay.LastVisitedPlanet = global::PlanetType.Planet1Green;
		}
		if (Persist.HasKey(SavedParam.LastPlayedMission))
		{
			GamePlay.LastPlayedMission = Persist.GetValue<int>(SavedParam.LastPlayedMission);
		}
		else
		{
			GamePlay.LastPlayedMission = 0;
		}
		if (Persist.HasKey(SavedParam.LastGameState))
		{
			GamePlay.LastGameState = (GameState)Persist.GetValue<int>(SavedParam.LastGameState);
		}
		else
		{
			GamePlay.LastGameState = GameState.Idle;
		}
		if (Persist.HasKey(SavedParam.SkillPoints))
		{
			// Const.DebugUnlimitedStars replaces the saved points with 100.
			GamePlay.SkillManager.SkillPoints = ((!Const.DebugUnlimitedStars) ? Persist.GetValue<int>(SavedParam.SkillPoints) : 100);
		}
		else
		{
			GamePlay.SkillManager.SkillPoints = ((!Const.DebugUnlimitedStars) ? 0 : 100);
		}
		string key = "RestoreGate_" + GamePlay.Slot;
		if (Persist.HasKey(key))
		{
			ButtonRestoreGate.SucceededGateRestorationCounter = Persist.GetValue<int>(key);
		}
		// Seeds the counter with Const.InitialRestoreGateCounter on first use, so the read below
		// always finds a key.
		if (!Persist.HasKey(SavedParam.RestoreGateCounter))
		{
			Persist.SetValue<int>(SavedParam.RestoreGateCounter, Const.InitialRestoreGateCounter);
		}
		GamePlay.GateRestorationCount = Persist.GetValue<int>(SavedParam.RestoreGateCounter);
		// From here on, every tick checks for zero lives.
		EventManager.onGameTick += new NumberEventHandler(GamePlay.CheckLose);
		EventManager.GuiInitialized += new VoidEventHandler(GamePlay.OnGuiInitialized);
		EventManager.CurrentMissionIndexChanged += new VoidEventHandler(GamePlay.SetMissionIndex);
		if (EventManager.GamePlayInitialized != null)
		{
			EventManager.GamePlayInitialized();
		}
		GamePlay._paused = false;
	}

	public static void SetMissionIndex()
	{
		GamePlay.MissionIndex = MenuMissionSelection.CurrentPlanetMissionIndex + 1;
	}

	public static int CalculateStars()
	{
		// An intact gate gives three stars. A destroyed gate gives two if at least half the
		// starting lives remain, and otherwise one. With 20 starting lives, 10 left is 0.5 and
		// gives two stars, while 9 is 0.45 and gives one.
		int stars = 1;
		if (!GamePlay.IsGateDestroyed)
		{
			stars = 3;
		}
		else if ((float)GamePlay._lives / (float)GameSettings.settings.system.starting_lives >= 0.5f)
		{
			stars = 2;
		}
		return stars;
	}

	public static bool WithdrawCash(int amount)
	{
		// Fails without change when the amount exceeds the balance; an exact match succeeds and
		// leaves 0.
		if (amount > GamePlay._money)
		{
			return false;
		}
		GamePlay.Money -= amount;
		return true;
	}

	public static bool DepositCash(int amount)
	{
		// Always reports success; the Money setter still ignores a result below zero.
		GamePlay.Money += amount;
		return true;
	}

	public static bool WithdrawTech(int withdrawAmount)
	{
		// Same rule as WithdrawCash, applied to tech; gate healing pays through this.
		if (withdrawAmount > GamePlay._tech)
		{
			return false;
		}
		GamePlay.Tech -= withdrawAmount;
		return true;
	}

	public static void DecreaseLives()
	{
		// Stops at zero, the value CheckLose waits for, and mirrors the result to the HUD when one
		// exists.
		if (GamePlay.Lives > 0)
		{
			GamePlay.Lives--;
		}
		if (myGUI.HUD != null)
		{
			myGUI.HUD.Lives = GamePlay.Lives;
		}
	}

	public static void OnAfterLoad()
	{
		// Falls back to Slot1 when no slot is stored; the debug flag then overrides the loaded
		// points with 111.
		GamePlay.Slot = (PersistSlot)PlayerPrefs.GetInt(SavedParam.Slot.ToString(), (int)PersistSlot.Slot1);
		if (GamePlay.SkillManager != null)
		{
			GamePlay.SkillManager.SkillPoints = Persist.GetValue<int>(SavedParam.SkillPoints.ToString());
		}
		if (Const.DebugUnlimitedStars && GamePlay.SkillManager != null)
		{
			GamePlay.SkillManager.SkillPoints = 111;
		}
	}

	public static bool IsPaused()
	{
		return GamePlay._paused;
	}

	public static void SwitchPause()
	{
		if (GamePlay._paused)
		{
			GamePlay.UnpauseGame();
			return;
		}
		GamePlay.PauseGame();
	}

	public static void PauseGame()
	{
		// The guard keeps a second pause from overwriting the stored scale with 0.
		if (GamePlay._paused)
		{
			return;
		}
		GamePlay._storedTimeScale = Time.timeScale;
		Time.timeScale = 0f;
		GamePlay._paused = true;
		GlobalStats.Log(FlurryEvents.Game_Pause, new string[0]);
		if (EventManager.GamePause != null)
		{
			EventManager.GamePause();
		}
	}

	public static void UnpauseGame()
	{
		if (!GamePlay._paused)
		{
			return;
		}
		Time.timeScale = GamePlay._storedTimeScale;
		// A stored 0 would leave the game frozen after unpausing, so normal speed is used instead.
		if (Time.timeScale == 0f)
		{
			Time.timeScale = 1f;
		}
		GamePlay._paused = false;
		GlobalStats.Log(FlurryEvents.Game_Unpause, new string[0]);
		if (EventManager.GameUnpause != null)
		{
			EventManager.GameUnpause();
		}
	}

	public static void OnDonatePassed(StoreProducts product)
	{
		GamePlay.SkillManager.SkillPoints += Const.HammersPurchaseCount;
		GamePlay._boughtHammers += Const.SkillpointsPurchaseCount;
		// Saves the grant, then counts successful purchases per product in PlayerPrefs under
		// DonateKey plus the product, so a second purchase stores 2.
		Persist.Save(false);
		string key = Const.DonateKey + product;
		int num = 0;
		if (PlayerPrefs.HasKey(key))
		{
			num += PlayerPrefs.GetInt(key);
		}
		num++;
		PlayerPrefs.SetInt(key, num);
		if (EventManager.DonationSucceed != null)
		{
			EventManager.DonationSucceed();
		}
	}

	public static void GateRestorationBought()
	{
		// Adds the bought restorations, announces the restore, then spends one of them on it; with
		// 0 left and a pack of 3, 2 remain.
		GamePlay.GateRestorationCount += Const.PurchaseRestoreGateCount;
		if (EventManager.OnRestoreGate != null)
		{
			EventManager.OnRestoreGate();
		}
		GamePlay.GateRestorationCount--;
		if (EventManager.GateRestoreCountUpdated != null)
		{
			EventManager.GateRestoreCountUpdated();
		}
	}

	private void Start()
	{
		GamePlay._instance = this;
		// Relies on Initialize having created GameStatistics already.
		GamePlay.GameStatistics.overallStatistics.moneyDeposit = 0f;
		GamePlay.GameStatistics.overallStatistics.techDeposit = 0f;
		// The tutorial comes from the object pool; without one, GameTutorial keeps its previous
		// value.
		Container container = ObjectPool.Get(GamePlay._instance.TutorialPrefab);
		if (container != null)
		{
			container.WakeUp();
			GamePlay.GameTutorial = container.myGameObject.GetComponent<TutorialController>();
		}
		GamePlay._time = 0f;
		string missionKey = GamePlay.GetMissionKey();
		// Counts starts per planet and mission: a start with no key stores 0, and each later start
		// stores one more; GlobalStatsLogWin reads this value and clears it.
		int restarts = 0;
		if (PlayerPrefs.HasKey(missionKey))
		{
			restarts = PlayerPrefs.GetInt(missionKey) + 1;
		}
		PlayerPrefs.SetInt(missionKey, restarts);
		// The planet event is logged only on entering a planet's first mission.
		if (GamePlay.MissionIndex == 1)
		{
			GlobalStats.Log(FlurryEvents.Planet, new string[]
			{
				"planet",
				GamePlay.PlanetType.ToString()
			});
		}
	}

	private static string GetMissionKey()
	{
		// Uses the enum name, for example "Planet1Green-2", unlike the numeric planet in the
		// analytics labels.
		return string.Format("{0}-{1}", GamePlay.PlanetType, GamePlay.MissionIndex);
	}

	private IEnumerator WinCorutine()
	{
		// These are scaled seconds: 0.7 s to the speech and 1 s more to Win, so Win runs about 1.7
		// s after the trigger, or later if the game is paused meanwhile.
		yield return new WaitForSeconds(0.7f);
		SoundManager.instance.speech.Play(SoundTrack.GameState_Win);
		yield return new WaitForSeconds(1f);
		GamePlay.Win();
	}

	private IEnumerator TakeScreenshot(string screenShotPath)
	{
		// Waiting for the end of the frame lets the capture include the finished frame. The loop
		// then polls once per frame for the file and gives up after 300 frames.
		yield return new WaitForEndOfFrame();
		Application.CaptureScreenshot(Const.ScreenshotName);
		int frame = 0;
		while (!File.Exists(screenShotPath) && frame < 300)
		{
			yield return null;
			frame++;
		}
	}

	private void Update()
	{
		// Game time uses scaled deltaTime, but ticks use real time, so onGameTick keeps firing
		// while paused. Handlers receive the real gap, such as 1.02 s when a frame lands late.
		GamePlay._time += Time.deltaTime;
		float elapsed = Time.realtimeSinceStartup - GamePlay._tickTimestamp;
		if (elapsed < TickInterval)
		{
			return;
		}
		GamePlay._tickTimestamp = Time.realtimeSinceStartup;
		if (EventManager.onGameTick != null)
		{
			EventManager.onGameTick(elapsed);
		}
	}
}
