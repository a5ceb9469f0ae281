/*
 * Holds the game's save data and tuning values as statics. The string constants are key fragments
 * that the Load methods join with indices, so SEASON + 2 + LEVEL + 3 + RANK gives the key
 * Season2Level3Rank. VerificationData runs first and may erase all PlayerPrefs. Each Load method
 * then rebuilds one static array or group of fields through CommonUtil and applies hard-coded
 * unlock rules on top. LoadMotorData and LoadMissionData consult RewardDate, so its InitDate has
 * to run before them, which is the order GameDataManager uses.
 */
using UnityEngine;

public class GameData
{
	public const string LOGIN_COUNT = "LoginCount";
	public const string LOGIN_YEAR = "LoginYear";
	public const string LOGIN_WEEK_OF_YEAR = "LoginWeekOfYear";
	public const string LOGIN_DAY_OF_WEEK = "LoginDayOfWeek";

	public const string GAME_DATA_KEY = "GameDataKey";
	
	public const string GOLD_COUNT = "GoldCount";
	public const string DIAMOND_COUNT = "DiamondCount";
	
	public const string SEASON = "Season";
	public const string LEVEL = "Level";
	public const string RANK = "Rank";
	public const string RECORD_TIME = "RecordTime";
	public const string NEW = "New";
	public const string TASK = "Task";
	public const string LOCK = "Lock";
	
	public const string MOTOR = "Motor";
	public const string HIRED = "Hired";
	public const string HIRED_TIMES = "HiredTimes";
	public const string HANDSEL = "Handsel";
	public const string UNIT = "Unit";
	
	public const string WEAPON = "Weapon";
	public const string PROP = "Prop";
	public const string COUNT = "Count";
	public const string FREE = "Free";
	public const string DAILY = "Daily";

	public const string MISSION = "Mission";
	public const string INDEX = "Index";

	public const string COIN_GET = "CoinGet";
	public const string ROLLER = "Roller";
	public const string SPIRAL = "Spiral";
	public const string KNOCKED = "Knocked";
	public const string BUY_PROP = "BuyProp";
	public const string UPDATE_MOTOR = "UpdateMotor";
	public const string PASS_LEVEL = "PassLevel";
	
	public const string STATE = "State";
	
	public const string SHOW = "Show";
	public const string FOREVER = "Forever";
	
	public const string RANDOM = "Random";
	
	public const string IS_EFFECT_PAUSED = "isEffectPaused";
	public const string IS_MUSIC_PAUSED = "isMusicPaused";
	public const string IS_SHOCK_OPENED = "isShockOpened";
	public const string IS_BUTTION_MODE = "isButtonMode";
	public const string SENSITIVITY_VALUE = "sensitivityValue";
	public const string IS_FIRST_INTO_GAME = "isFirstIntoGame";
    public const string IS_NEED_MENU_GUIDE = "isNeedMenuGuide";
	public const string IS_NEED_UPDATE_GUIDE = "isNeedUpdateGuide";
	public const string HAS_GET_GUIDE_REWARD = "hasGetGuideReward";
	public const string HAS_BUY_FIRST_SPREE = "hasBuyFirstSpree";
	public const string IS_UPDATE_TIP_SEE = "isUpdateTipSee";

	public const string IS_FIRST_TIME_START = "isFirstTimeStart";
	
	public const int seasonCount = 6;
	public const int levelCount = 6;
	/// <summary>
	/// Up to five stars per level: at most three come from the finishing rank and one from each of
	/// the levelTaskCount tasks.
	/// </summary>
	public const int levelTotalStarCount = 5;
	public const int levelTaskCount = 2;
	public const int levelDefaultCoinRankFirst = 100;
	public const int levelDefaultCoinRankSecond = 80;
	public const int levelDefaultCoinRankThird = 60;
	public const int levelDefaultCoinRecordTime = 100;
	public const int levelDefaultCoinRoller = 7;
	public const int levelDefaultCoinSpiral = 8;
	public const int levelDefaultCoinKnocked = 5;
	public const int levelDefaultCoinNoDamage = 25;
	
	/// <summary>
	/// LoadMotorData draws handsel picks only from indices 5, 6, 7, 9 and 10 of these.
	/// </summary>
	public const int motorCount = 11;
	public const int motorUnitCount = 4;
	
	public const float motorUnitMaxValue = 1000f;
	
	public const float motorEngineBaseValue = 90f;
	public const float motorBrakeBaseValue = 500f;
	public const float motorNitrogenBaseValue = 150f;
	public const float motorTireBaseValue = 45f;
	
	public const int rebateBase = 1;
	
	public const int weaponCount = 4;
	
	public const int propCount = 7;

	public const int missionCount = 10;
	
	public const int dailyMissionCount = 3;
	/// <summary>
	/// Must be at least dailyMissionCount, or the distinct draw in LoadMissionData can never
	/// finish.
	/// </summary>
	public const int allDailyMissionCount = 6;
	
	public const int defaultGoldCount = 0;
	public const int defaultDiamondCount = 0;
	
	public const int guideGoldCount = 500;
	public const int guideDiamondCount = 50;
	
	public const int unLockLevelBase = 50;
	
	public const float missileCDTime = 2.0f;
	public const float baseNitrogenValue = 20f;
	
	public const float baseMissRate = 0.02f;
	
	public const float baseKnockoutTime = 30f;
	public const float baseKnockoutWarnTime = 10f;
	
	//GAME DATA KEY
	public static string key;
	
	//SEASON LEVEL
	public static int seasonShowIndex;
	
	/// <summary>
	/// One entry per season, each holding levelCount levels; LoadLevelData rebuilds it from
	/// scratch.
	/// </summary>
	public static SeasonSaveData[] seasonDatas;
	
	public static LevelData selectedLevel;
	
	public static int allStarCount;
	
	//MOTOR
	public static int motorShowIndex;
	public const float showMotorPromoRate = 0.4f;
	
	public static MotorSaveData[] motorDatas;
	
	public static MotorData selectedMotor;
	
	public static int motorHandselIndex;
	
	//WEAPON
	public static int weaponShowIndex;
	
	public static WeaponSaveData[] weaponDatas;
	
	public static WeaponData selectedWeapon;

	//Prop
	public static PropInfo randomProp;
	public static int randomPropIndex;
	
	public static PropSaveData[] propDatas;

	public static PropSelectedInfo selectedProp;

	//Mission
	public static MissionSaveData[] missionDatas;
	
	/// <summary>
	/// Exactly dailyMissionCount slots; when freshly drawn, each missionIndex lies in 0 to
	/// allDailyMissionCount - 1.
	/// </summary>
	public static DailyMissionSaveData[] dailyMissionDatas;

	//STORE
	//GoldCount
	public static int goldCount;
	//DiamondCount
	public static int diamondCount;
	
	//Set
	public static bool isEffectPaused;
	public static bool isMusicPaused;
	public static bool isShockOpened;
	public static bool isButtonMode;
	public static float sensitivityValue;
	/// <summary>
	/// These true initializers hold only until LoadSetData overwrites them with stored values.
	/// </summary>
	public static bool isFirstIntoGame = true;
    public static bool isNeedMenuGuide = true;
	public static bool isNeedUpdateGuide = true;
	
	//Other
	public static bool isStartToPlay;
	public static bool isShowDialog;
	public static bool isTurnRight;
	public static bool isTurnLeft;
	public static bool isPlayAnimation;
	public static bool isInGuideScene;
	
	public static bool isShowMenuGuide;
	public static bool hasGetGuideReward;
	public static bool hasBuyFirstSpree;
	public static bool useMissileEnable = true;
	public static bool isUpdateTipSee = true;

	//新手引导在game场景中是否播放
	public static bool isFirstTimeStart = true;
	
	#region Verification Data
	public static void VerificationData ()
	{
		// The device identifier from Unity's SystemInfo becomes the key that owns the save.
		key = SystemInfo.deviceUniqueIdentifier;
		
		string saveKey = CommonUtil.GetDataString (GAME_DATA_KEY, string.Empty);
		
		// If the stored key is empty or differs from the device identifier, PlayerPrefs.DeleteAll
		// erases every stored preference, so progress saved under another identifier starts over;
		// the current identifier is then written back.
		if (saveKey.Equals (string.Empty) || !saveKey.Equals (key)) {
			PlayerPrefs.DeleteAll ();
		}
		
		CommonUtil.SetDataString (GAME_DATA_KEY, key);
	}
	#endregion
	
	#region Load Data
	public static void LoadLevelData ()
	{
		// The arrays and allStarCount are rebuilt on every call, so repeated loads never add stars
		// twice.
		seasonDatas = new SeasonSaveData[seasonCount];

		allStarCount = 0;
		//SeasonData
		for (int seasonIndex = 0; seasonIndex < seasonCount; seasonIndex++) {
			seasonDatas [seasonIndex] = new SeasonSaveData ();
			seasonDatas [seasonIndex].levelDatas = new LevelSaveData[levelCount];
			// Season 0 is always unlocked; for the other seasons, true is passed as the default
			// lock value.
			seasonDatas [seasonIndex].isLock = seasonIndex == 0 ? false : CommonUtil.GetDataBool(SEASON + seasonIndex + LOCK, true);
			seasonDatas [seasonIndex].starCount = 0;
			
			//LevelData
			for (int levelIndex = 0; levelIndex < levelCount; levelIndex++) {
				seasonDatas [seasonIndex].levelDatas [levelIndex] = new LevelSaveData ();
				seasonDatas [seasonIndex].levelDatas[levelIndex].starCount = 0;
				
				seasonDatas [seasonIndex].levelDatas[levelIndex].playerRank = CommonUtil.GetDataInt(SEASON + seasonIndex + LEVEL + levelIndex + RANK, 0);
				seasonDatas [seasonIndex].levelDatas[levelIndex].recordTime = CommonUtil.GetDataFloat(SEASON + seasonIndex + LEVEL + levelIndex + RECORD_TIME, 0f);
				// Rank stars are 4 - rank for ranks 1 to 3 and 0 for any other value, so rank 1
				// gives 3 and rank 3 gives 1.
				seasonDatas [seasonIndex].levelDatas[levelIndex].starCount += seasonDatas [seasonIndex].levelDatas [levelIndex].playerRank <= 3 && seasonDatas [seasonIndex].levelDatas [levelIndex].playerRank >= 1 ? 4 - seasonDatas [seasonIndex].levelDatas [levelIndex].playerRank : 0;

				// A locked season locks all of its levels whatever their stored flags say; in an
				// unlocked season, level 0 is always open.
				seasonDatas [seasonIndex].levelDatas [levelIndex].isLock = seasonDatas [seasonIndex].isLock ? true : levelIndex == 0 ? false : CommonUtil.GetDataBool(SEASON + seasonIndex + LEVEL + levelIndex + LOCK, true);
				seasonDatas [seasonIndex].levelDatas [levelIndex].isNew = CommonUtil.GetDataBool(SEASON + seasonIndex + LEVEL + levelIndex + NEW, true);
				seasonDatas [seasonIndex].levelDatas [levelIndex].tasks = new LevelTask[levelTaskCount];
				
				//TaskData
				for (int taskIndex = 0; taskIndex < levelTaskCount; taskIndex++) {
					seasonDatas [seasonIndex].levelDatas [levelIndex].tasks [taskIndex] = new LevelTask ();
					seasonDatas [seasonIndex].levelDatas [levelIndex].tasks [taskIndex].isFinished = CommonUtil.GetDataBool (SEASON + seasonIndex + LEVEL + levelIndex + TASK + taskIndex, false);
					
					if (seasonDatas[seasonIndex].levelDatas[levelIndex].tasks[taskIndex].isFinished) {
						// Each finished task adds a star, so rank 2 with one of the two tasks done
						// gives 2 + 1 = 3.
						seasonDatas[seasonIndex].levelDatas[levelIndex].starCount++;
					}
				}
			
				seasonDatas [seasonIndex].starCount += seasonDatas [seasonIndex].levelDatas [levelIndex].starCount;
			}

			// allStarCount ends as the sum over every level of every season.
			allStarCount += seasonDatas[seasonIndex].starCount;
		}
		
		seasonShowIndex = CommonUtil.GetDataInt(SEASON + SHOW + INDEX, 0);
	}
	
	public static void LoadMotorData ()
	{
		motorDatas = new MotorSaveData[motorCount];
		
		for (int motorIndex = 0; motorIndex < motorCount; motorIndex++) {
			motorDatas [motorIndex] = new MotorSaveData ();
			// Motor 0 is always unlocked.
			motorDatas [motorIndex].isLock = motorIndex == 0 ? false : CommonUtil.GetDataBool(MOTOR + motorIndex + LOCK, true);
			motorDatas [motorIndex].isHired = CommonUtil.GetDataBool(MOTOR + motorIndex + HIRED, false);
			motorDatas [motorIndex].hiredTimes = CommonUtil.GetDataInt(MOTOR + motorIndex + HIRED_TIMES, 0);
			// This replaces the isHired value read just above, so a motor counts as hired exactly
			// when hiredTimes is positive.
			motorDatas [motorIndex].isHired = motorDatas [motorIndex].hiredTimes > 0;
			motorDatas [motorIndex].isHandsel = CommonUtil.GetDataBool(MOTOR + motorIndex + HANDSEL, false);
			
			motorDatas [motorIndex].motorUnits = new MotorUnit[motorUnitCount];
			
			for (int motorUnitIndex = 0; motorUnitIndex < motorUnitCount; motorUnitIndex++) {
				motorDatas [motorIndex].motorUnits [motorUnitIndex] = new MotorUnit ();
				// Each of the four units stores only its grade, with 0 passed as the default.
				motorDatas [motorIndex].motorUnits [motorUnitIndex].unitGrade = CommonUtil.GetDataInt(MOTOR + motorIndex + UNIT + motorUnitIndex, 0);
			}
		}
		
		motorShowIndex = CommonUtil.GetDataInt(MOTOR + SHOW + INDEX, 0);
		
		// When RewardDate reports isTodayReward, the handsel choice is re-rolled and saved;
		// otherwise the saved index is reused.
		if (RewardDate.sharedInstance ().isTodayReward ()) {
			// Every motor's handsel flag is cleared, both in memory and in storage, before the new
			// pick.
			for (int motorIndex = 0; motorIndex < motorCount; motorIndex++) {
				motorDatas[motorIndex].isHandsel = false;
				CommonUtil.SetDataBool (MOTOR + motorIndex + HANDSEL, false);
			}
			
			BetterList<int> motorIndexList = new BetterList<int> ();
			for (int motorIndex = 0; motorIndex < motorCount; motorIndex++) {
				if (motorDatas [motorIndex].isLock) {
					// Candidates are still-locked motors above index 4 except 8; if all of them
					// are locked, that gives 5, 6, 7, 9 and 10.
					if (motorIndex > 4 && motorIndex != 8) {
						motorIndexList.Add (motorIndex);
					}
				}
			}
			if (motorIndexList.size > 0) {
				// Random.Range with int bounds excludes the upper bound, so any of the size
				// collected entries can be picked.
				motorHandselIndex = motorIndexList.buffer [UnityEngine.Random.Range (0, motorIndexList.size)];
				CommonUtil.SetDataInt (MOTOR + HANDSEL + INDEX, motorHandselIndex);
				motorDatas[motorHandselIndex].isHandsel = true;
				CommonUtil.SetDataBool(MOTOR+ motorHandselIndex + HANDSEL, true);
			} else {
				// -1 marks that no motor is on offer, matching the -1 passed as the read default
				// below.
				motorHandselIndex = -1;
				CommonUtil.SetDataInt(MOTOR + HANDSEL + INDEX, motorHandselIndex);
			}
			
		} else {
			motorHandselIndex = CommonUtil.GetDataInt(MOTOR + HANDSEL + INDEX, -1);
		}
	}
	
	public static void LoadMissionData ()
	{
		missionDatas = new MissionSaveData[missionCount];
		
		for (int missionIndex = 0; missionIndex < missionCount; missionIndex++) {
			missionDatas [missionIndex] = new MissionSaveData ();
			// Each long-term mission keeps its level, count and state under keys like
			// Mission3Level, with 0 passed as every default.
			missionDatas [missionIndex].missionLevel = CommonUtil.GetDataInt(MISSION + missionIndex + LEVEL, 0);
			missionDatas [missionIndex].exeCount = CommonUtil.GetDataInt(MISSION + missionIndex + COUNT, 0);
			missionDatas [missionIndex].state = (MissionState)CommonUtil.GetDataInt (MISSION + missionIndex + STATE, 0);
		}
		
		dailyMissionDatas = new DailyMissionSaveData[dailyMissionCount];
		
		for (int dailyIndex = 0; dailyIndex < dailyMissionCount; dailyIndex++) {
			dailyMissionDatas [dailyIndex] = new DailyMissionSaveData ();
		}
		
		// The collector is loaded here, before the daily branch; DailyMissions.UpdateExeCount
		// later copies its daily counters into these slots.
		MissionDataCollector.LoadCollectorData ();
		
		if (RewardDate.sharedInstance ().isTodayReward ()) {
			for (int dailyIndex = 0; dailyIndex < dailyMissionCount; dailyIndex++) {
				// Draws three distinct definitions from the six. On a repeat, dailyIndex is
				// decremented and the break sends the outer loop back to the same slot, so with
				// slot 0 = 4, slot 1 keeps drawing until it gets something other than 4.
				dailyMissionDatas [dailyIndex].missionIndex = UnityEngine.Random.Range (0, allDailyMissionCount);
				for (int preDailyIndex = 0; preDailyIndex < dailyIndex; preDailyIndex++) {
					if (dailyMissionDatas [dailyIndex].missionIndex == dailyMissionDatas [preDailyIndex].missionIndex) {
						dailyIndex--;
						break;
					}
				}
			}
			
			for (int dailyIndex = 0; dailyIndex < dailyMissionCount; dailyIndex++) {
				// Fresh picks restart at level 0, count 0 and Undone, and all four values are
				// saved here, so later loads that take the else branch read them back.
				dailyMissionDatas[dailyIndex].missionData = new MissionSaveData();
				dailyMissionDatas[dailyIndex].missionData.missionLevel = 0;
				dailyMissionDatas[dailyIndex].missionData.exeCount = 0;
				dailyMissionDatas[dailyIndex].missionData.state = MissionState.Undone;
				CommonUtil.SetDataInt(DAILY + MISSION + dailyIndex + INDEX, dailyMissionDatas[dailyIndex].missionIndex);
				CommonUtil.SetDataInt(DAILY + MISSION + dailyIndex + LEVEL, dailyMissionDatas[dailyIndex].missionData.missionLevel);
				CommonUtil.SetDataInt(DAILY + MISSION + dailyIndex + COUNT, dailyMissionDatas[dailyIndex].missionData.exeCount);
				CommonUtil.SetDataInt(DAILY + MISSION + dailyIndex + STATE, (int)dailyMissionDatas[dailyIndex].missionData.state);
			}
		} else {
			for (int dailyIndex = 0; dailyIndex < dailyMissionCount; dailyIndex++) {
				dailyMissionDatas[dailyIndex].missionData = new MissionSaveData();
				// The slot number itself is passed as the default index, so the three defaults 0,
				// 1 and 2 are distinct.
				dailyMissionDatas[dailyIndex].missionIndex = CommonUtil.GetDataInt(DAILY + MISSION + dailyIndex + INDEX, dailyIndex);
				dailyMissionDatas[dailyIndex].missionData.missionLevel = CommonUtil.GetDataInt(DAILY + MISSION + dailyIndex + LEVEL, 0);
				dailyMissionDatas[dailyIndex].missionData.exeCount = CommonUtil.GetDataInt(DAILY + MISSION + dailyIndex + COUNT, 0);
				dailyMissionDatas[dailyIndex].missionData.state = (MissionState)CommonUtil.GetDataInt(DAILY + MISSION + dailyIndex + STATE, 0);
			}
		}
	}
	
	public static void LoadPropData ()
	{
		// -1 is passed as the default random prop index, and each prop's free flag defaults to
		// true.
		randomPropIndex = CommonUtil.GetDataInt(RANDOM + PROP + INDEX, -1);
		
		propDatas = new PropSaveData[propCount];
		
		for (int index = 0; index < propCount; index++) {
			propDatas [index] = new PropSaveData ();
			propDatas [index].propCount = CommonUtil.GetDataInt(PROP + index + COUNT, 0);
			propDatas [index].isFree = CommonUtil.GetDataBool(PROP + index + FREE, true);
		}
	}
	
	public static void LoadWeaponData ()
	{
		weaponDatas = new WeaponSaveData[weaponCount];
		
		for (int weaponIndex = 0; weaponIndex < weaponCount; weaponIndex++) {
			weaponDatas [weaponIndex] = new WeaponSaveData ();
			weaponDatas [weaponIndex].weaponCount = CommonUtil.GetDataInt(WEAPON + weaponIndex + COUNT, 0);
			// Weapon 0 is always permanent, so the check below holds for it and weaponShowIndex is
			// always assigned.
			weaponDatas [weaponIndex].isForever = weaponIndex == 0 ? true : CommonUtil.GetDataBool(WEAPON + weaponIndex + FOREVER, false);
			
			// Later indices overwrite earlier ones, leaving the highest owned weapon: counts 0, 0,
			// 3, 0 with only weapon 0 permanent give 2.
			if (weaponDatas [weaponIndex].weaponCount > 0 || weaponDatas [weaponIndex].isForever) {
				weaponShowIndex = weaponIndex;
			}
		}
	}
	
	public static void LoadStoreData ()
	{
		goldCount = CommonUtil.GetDataInt(GOLD_COUNT, 0);
		diamondCount = CommonUtil.GetDataInt(DIAMOND_COUNT, 0);
	}
	
	public static void LoadSetData ()
	{
		isEffectPaused = CommonUtil.GetDataBool(IS_EFFECT_PAUSED, false);
		isMusicPaused = CommonUtil.GetDataBool(IS_MUSIC_PAUSED, false);
		// The defaults passed here leave sounds unpaused, isShockOpened true, sensitivity at 0.5
		// and the guide flags pending.
		isShockOpened = CommonUtil.GetDataBool(IS_SHOCK_OPENED, true);
		isButtonMode = CommonUtil.GetDataBool(IS_BUTTION_MODE, false);
		sensitivityValue = CommonUtil.GetDataFloat(SENSITIVITY_VALUE, 0.5f);
		isFirstIntoGame = CommonUtil.GetDataBool(IS_FIRST_INTO_GAME, true);
        isNeedMenuGuide = CommonUtil.GetDataBool(IS_NEED_MENU_GUIDE, true);
		isNeedUpdateGuide = CommonUtil.GetDataBool(IS_NEED_UPDATE_GUIDE, true);
		
		hasGetGuideReward = CommonUtil.GetDataBool(HAS_GET_GUIDE_REWARD, false);
		hasBuyFirstSpree = CommonUtil.GetDataBool(HAS_BUY_FIRST_SPREE, false);
		isUpdateTipSee = CommonUtil.GetDataBool(IS_UPDATE_TIP_SEE, true);
		isFirstTimeStart = CommonUtil.GetDataBool(IS_FIRST_TIME_START, true);
	}
	#endregion
}
