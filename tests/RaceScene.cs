using System.Collections.Generic;
using RacingGameKit;
using UnityEngine;

/// <summary>
/// The race's scene parts for tests: the menu-side race objects (load screen, countdown, HUD,
/// result) added to the menu scene, a race scene registered under the level's scene name, and
/// helpers that launch a race from the prop menu and ride bikes along the track as physics would.
/// Use: StartGame(() => RaceScene.Menu(...)); RaceScene.Register(...); RaceScene.Launch();
/// </summary>
public static class RaceScene
{
	/// <summary>Distance between two track points.</summary>
	public const float PointStep = 50f;
	/// <summary>The track: a closed rectangle, 800 long straights and 200 short sides; one lap is 2000.</summary>
	public const float LapLength = 2000f;

	// Menu side (kept through the race load: under the UI root or DontDestroyOnLoad).
	public static LevelData Level;
	public static PropSelectedInfo Props;
	public static WeaponSelectController Weapons;
	public static StartButton StartButton;
	public static LevelLoad Load;
	public static CountDownBoard CountDown;
	public static RaceInfoShow Info;
	public static RaceInfoShow ButtonInfo;
	public static OverResultInfo Over;
	public static GameObject MenuMotorCamera;

	// Race side.
	public static Race_Manager Kit;
	public static MyRaceManager Manager;
	public static RaceObjects Objects;
	public static LapDisplay Lap;
	public static MinimapCamera Minimap;
	public static List<Vector3> Track;

	static T Child<T>(GameObject parent, string name) where T : Component { return Scenes.Child<T>(parent, name); }
	static GameObject Child(GameObject parent, string name) { return Scenes.Child(parent, name); }
	static GameObject Off(GameObject go) { go.SetActive(false); return go; }

	/// <summary>
	/// Adds the race's menu-side objects to the menu scene (run it inside StartGame's extra): the
	/// level (season 0, level 0) with its scene name, type, riders, laps and AI bikes, the props,
	/// the weapons, and the PROP, START_LOAD, COUNT_DOWN, PLAY, BUTTON_PLAY and OVER menus.
	/// </summary>
	public static void Menu(string levelScene, LevelType type, int players, int laps)
	{
		GameObject ui = GameObject.Find("UI Root");
		MenuRootController menuRoot = GameObject.Find("MenuRoot").GetComponent<MenuRootController>();
		GameObject managers = GameObject.Find("Managers");
		SoundManager sound = managers.GetComponent<SoundManager>();
		// The race calls back into the sound manager and the garage, which live on through the race.
		Object.DontDestroyOnLoad(managers);
		Object.DontDestroyOnLoad(GameObject.Find("Garage"));
		sound.StartRace = new AudioClip { length = 2f };
		sound.GameMusics = new[] { new AudioClip { length = 100f } };
		sound.GameBackGroundMusic = managers.AddComponent<AudioSource>();
		sound.audioListner = managers.AddComponent<AudioListener>();
		sound.GameWinVoices = sound.GameFailVoices = sound.KnockedVoices = sound.DamageVoices = sound.StuntVoices = sound.StartSprintVoices = sound.UseMissileVoices = new[] { new AudioClip() };
		MenuMotorCamera = Child(ui, "MenuMotorCamera");
		MenuMotorCamera.tag = "MainCamera";
		MenuMotorCamera.AddComponent<Camera>();

		// Data the menus hold: the level, the props and the weapons (panels under the menu root,
		// which MenuUIManager shows once while the menu loads, so they read the saved data).
		GameObject data = Off(Child(menuRoot.gameObject, "RaceData"));
		Level = Child<LevelData>(data, "Level0");
		Level.seasonIndex = 0;
		Level.levelIndex = 0;
		Level.levelScene = levelScene;
		Level.levelType = type;
		Level.lapCount = laps;
		Level.playerCount = new[] { players, players, players };
		Level.positionTimes = new[] { 60f, 75f, 90f };
		Level.startValue = 10;
		Level.tasks = new[] { new LevelTask { type = TaskType.GetCoin, exeCount = 10 }, new LevelTask { type = TaskType.Knocked, exeCount = 5 } };
		Level.aiInfos = new LevelAIInfo[players - 1];
		for (int i = 0; i < players - 1; i++) Level.aiInfos[i] = new LevelAIInfo { motorType = (MotorType)(i + 1), aiLevel = AILevel.Easy, weaponType = WeaponType.Bat };
		SeasonShowController seasons = Child<SeasonShowController>(Off(Child(ui, "Seasons")), "SeasonShow");
		SeasonData season = Child<SeasonData>(seasons.gameObject, "Season0");
		season.levelDatas = new[] { Level };
		seasons.seasonDatas = new[] { season };

		Weapons = Child<WeaponSelectController>(data, "Weapons");
		Weapons.weapons = new WeaponData[GameData.weaponCount];
		for (int i = 0; i < GameData.weaponCount; i++)
		{
			Weapons.weapons[i] = Child<WeaponData>(Weapons.gameObject, "Weapon" + i);
			Weapons.weapons[i].weaponIndex = i;
			Weapons.weapons[i].type = (WeaponType)i;
			Weapons.weapons[i].weaponName = "Weapon" + i;
			Weapons.weapons[i].buyCost = new CostInfo { type = CostType.Gold, value = 100 };
		}
		Props = Child<PropSelectedInfo>(data, "Props");
		Props.weaponController = Weapons;
		PropType[] propTypes = { PropType.StartSprint, PropType.Reserve, PropType.Shield, PropType.RevivalSprint, PropType.Performance };
		float[] propValues = { 3f, 0f, 0f, 2f, 10f };
		Props.propDatas = new PropData[propTypes.Length];
		GameObject propHolder = Child(data, "PropDatas");
		for (int i = 0; i < propTypes.Length; i++)
		{
			Props.propDatas[i] = Child<PropData>(propHolder, "Prop" + i);
			Props.propDatas[i].propIndex = i;
			Props.propDatas[i].propInfo = new PropInfo { type = propTypes[i], value = propValues[i] };
			Props.propDatas[i].buyCost = new CostInfo { type = CostType.Gold, value = 100 };
		}
		AllMissionsController missions = Child<AllMissionsController>(Off(Child(ui, "Missions")), "AllMissions");
		missions.addUpMissions = new MissionData[0];
		missions.dailyMissions = Child<DailyMissions>(missions.gameObject, "Daily");
		missions.dailyMissions.dailyMissionDatas = new MissionData[GameData.allDailyMissionCount];
		for (int i = 0; i < GameData.allDailyMissionCount; i++)
		{
			MissionData mission = missions.dailyMissions.dailyMissionDatas[i] = Child<MissionData>(missions.gameObject, "Daily" + i);
			mission.missionIndex = i;
			mission.type = MissionType.Daily;
			mission.missinInfo = new MissionInfo[5];
			for (int l = 0; l < 5; l++) mission.missinInfo[l] = new MissionInfo { type = MissionInfoType.GetCoin, totalCount = 1000 };
		}

		List<MenuContainer> menus = new List<MenuContainer>(menuRoot.Menus);

		// PROP: the start button.
		GameObject prop = Child(menuRoot.gameObject, "PropMenu");
		StartButton = Child<StartButton>(prop, "StartButton");
		StartButton.rootController = menuRoot;
		StartButton.motorController = GameObject.Find("Garage").GetComponent<GarageManager>().showController;
		StartButton.seasonController = seasons;
		StartButton.weaponController = Weapons;
		StartButton.uiButton = StartButton.gameObject.AddComponent<UIButton>();
		StartButton.sideLight = Child(StartButton.gameObject, "SideLight");
		menus.Add(new MenuContainer { type = MenuType.PROP, menuItems = new[] { prop } });

		// START_LOAD: the load screen.
		Load = Child<LevelLoad>(ui, "LoadMenu");
		Load.menuController = menuRoot;
		Load.selectedProp = Props;
		Load.motorCamera = MenuMotorCamera;
		Load.guideBoard = Off(Child(ui, "GuideBoard"));
		Load.icon = Child(Load.gameObject, "Icon");
		Load.label = Child(Load.gameObject, "Label");
		Load.taskInfo = Child(Load.gameObject, "TaskInfo");
		Load.tipInfo = Child(Load.gameObject, "TipInfo");
		Load.recordInfo = Child(Load.gameObject, "RecordInfo");
		Load.guideInfo = Child(Load.gameObject, "GuideInfo");
		Load.levelInfo = Child(Load.gameObject, "LevelInfo");
		// Off in the scene outside the menu root, so it is first enabled at START_LOAD.
		menus.Add(new MenuContainer { type = MenuType.START_LOAD, menuItems = new[] { Off(Load.gameObject) } });

		// COUNT_DOWN: the 3, 2, 1, GO board.
		CountDown = Child<CountDownBoard>(menuRoot.gameObject, "CountDownMenu");
		CountDown.menuController = menuRoot;
		CountDown.countDownOne = Child<UISprite>(CountDown.gameObject, "One").gameObject;
		CountDown.countDownTwo = Child<UISprite>(CountDown.gameObject, "Two").gameObject;
		CountDown.countDownThree = Child<UISprite>(CountDown.gameObject, "Three").gameObject;
		CountDown.countDownGO = Child<UISprite>(CountDown.gameObject, "GO").gameObject;
		menus.Add(new MenuContainer { type = MenuType.COUNT_DOWN, menuItems = new[] { CountDown.gameObject } });

		// PLAY and BUTTON_PLAY: the HUD of each control mode.
		Info = Hud(menuRoot.gameObject, "PlayMenu");
		ButtonInfo = Hud(menuRoot.gameObject, "ButtonPlayMenu");
		menus.Add(new MenuContainer { type = MenuType.PLAY, menuItems = new[] { Info.gameObject } });
		menus.Add(new MenuContainer { type = MenuType.BUTTON_PLAY, menuItems = new[] { ButtonInfo.gameObject } });

		// OVER: the result.
		Over = Child<OverResultInfo>(menuRoot.gameObject, "OverMenu");
		Over.weaponController = Weapons;
		Over.motorController = StartButton.motorController;
		Over.missionController = missions;
		Over.seasonController = seasons;
		Over.successGO = Child(Over.gameObject, "SuccessGO");
		Over.successLabel = Child(Over.gameObject, "SuccessLabel");
		Over.successBG = Child(Over.gameObject, "SuccessBG");
		Over.successLight = Child(Over.gameObject, "SuccessLight");
		Over.successStars = Child(Over.gameObject, "SuccessStars");
		Over.failGO = Child(Over.gameObject, "FailGO");
		Over.failLabel = Child(Over.gameObject, "FailLabel");
		Over.rankLabel = Child<UILabel>(Over.gameObject, "Rank");
		Over.rankStars = new[] { Child(Over.gameObject, "RankStar0"), Child(Over.gameObject, "RankStar1"), Child(Over.gameObject, "RankStar2") };
		Over.taskLabels = new[] { Child<UILabel>(Over.gameObject, "Task0"), Child<UILabel>(Over.gameObject, "Task1") };
		Over.taskStars = new[] { Child(Over.gameObject, "TaskStar0"), Child(Over.gameObject, "TaskStar1") };
		Over.timeLabel = Child<UILabel>(Over.gameObject, "Time");
		Over.coinCountLabel = Child<UILabel>(Over.gameObject, "Coins");
		Over.backButton = Child(Over.gameObject, "Back");
		Over.restartButton = Child(Over.gameObject, "Restart");
		Over.nextButton = Child(Over.gameObject, "Next");
		Over.lights = new[] { Child(Over.gameObject, "Light0"), Child(Over.gameObject, "Light1") };
		Over.bestRecord = Child(Over.gameObject, "BestRecord");
		menus.Add(new MenuContainer { type = MenuType.OVER, menuItems = new[] { Over.gameObject } });
		menuRoot.Menus = menus.ToArray();

		PlayExeMessage play = Child<PlayExeMessage>(ui, "PlayExeMessage");
		play.garageManager = GameObject.Find("Garage").GetComponent<GarageManager>();
		play.motorCamera = MenuMotorCamera;
		play.raceInfoShow = Info;
		play.buttonRaceInfoShow = ButtonInfo;
		play.missionController = missions;
		play.seasonController = seasons;
		play.knockedLabel = Child<UILabel>(ui, "KnockedLabel");
	}

	static RaceInfoShow Hud(GameObject menuRoot, string name)
	{
		RaceInfoShow hud = Child<RaceInfoShow>(menuRoot, name);
		GameObject go = hud.gameObject;
		hud.lapAndTime = Child(go, "LapAndTime");
		hud.lapLabel = Child<UILabel>(hud.lapAndTime, "Lap");
		hud.lapInfoLabel = Child<UILabel>(hud.lapAndTime, "LapInfo");
		hud.timeWithLapLabel = Child<UILabel>(hud.lapAndTime, "Time");
		hud.onlyTime = Child(go, "OnlyTime");
		hud.onlyTimeLabel = Child<UILabel>(hud.onlyTime, "Time");
		hud.speedLabel = Child<UILabel>(go, "Speed");
		hud.rankLabel = Child<UILabel>(go, "Rank");
		hud.rankInfoLabel = Child<UILabel>(go, "RankInfo");
		hud.collectInfoLabel = Child<UILabel>(go, "CollectInfo");
		hud.collectInfoLabel.gameObject.AddComponent<TweenPosition>();
		hud.resetButton = Child(go, "ResetButton");
		hud.nitrogenSingleSlider = Child<UISlider>(go, "NitroSingle");
		hud.nitrogenDoubleSlider = Child<UISlider>(go, "NitroDouble");
		hud.wrongWayTag = Child(go, "WrongWay");
		hud.countDownLabel = Child<UILabel>(go, "CountDown");
		hud.errorWayLabel = Child<UILabel>(go, "ErrorWay");
		hud.lapTipLabel = Child<UILabel>(go, "LapTip");
		hud.eliminateTip = Child(go, "EliminateTip");
		hud.eliminateTipCountLabel = Child<UILabel>(hud.eliminateTip, "Count");
		hud.eliminateTipLabel = Child<UILabel>(hud.eliminateTip, "Label");
		return hud;
	}

	/// <summary>Registers the race scene under the level's scene name.</summary>
	public static void Register(string levelScene)
	{
		EngineHost.RegisterScene(levelScene, Build);
	}

	/// <summary>
	/// The race scene: LoadingManager activates the plugins (race managers, cameras, minimap) one
	/// per frame, then RacePrepare; the track's RaceObjects (with the kit's Race_Manager) waits
	/// inactive. Bike prefabs stand on the grid behind the start line, one track point apart:
	/// AI i at -50 (i + 1) on the start straight, the player behind them all.
	/// </summary>
	public static void Build()
	{
		GameObject loading = new GameObject("LoadingManager");
		LoadingManager loader = loading.AddComponent<LoadingManager>();
		// Created first so that its Start runs before the track's in the frame it activates them.
		RacePrepare prepare = Off(new GameObject("RacePrepare")).AddComponent<RacePrepare>();
		GameObject managers = Off(new GameObject("RaceManagers"));
		Manager = managers.AddComponent<MyRaceManager>();
		Manager.startAudio = new AudioClip();
		managers.AddComponent<PauseControllerInstance>().pauseController = managers.AddComponent<EleckTek.PauseController>();
		managers.AddComponent<GameDestoryInstance>().gameDestoryController = Child<EleckTek.PauseController>(managers, "DestroyPause");
		managers.AddComponent<LMenuCallback>();
		MotorInfoContainner motorInfo = managers.AddComponent<MotorInfoContainner>();

		GameObject cameras = Off(new GameObject("MotorCamera"));
		cameras.tag = "MainCamera";
		cameras.AddComponent<Camera>();
		MotorCamera motorCamera = cameras.AddComponent<MotorCamera>();
		motorCamera.cameraPos = new[] { new CameraPos { height = 2f, distance = 5f, angle = 10f }, new CameraPos { height = 4f, distance = 8f, angle = 20f } };
		motorCamera.windEffect = Child(cameras, "Wind");
		motorCamera.luminance = Child<SimpleLuminance>(cameras, "Luminance");
		motorCamera.glassBrokenEffect = Child<GlassBroken>(cameras, "GlassBroken");
		CameraStartPos startPos = cameras.AddComponent<CameraStartPos>();
		startPos.countDownPos = new StartPos[3];
		for (int i = 0; i < 3; i++) startPos.countDownPos[i] = new StartPos { posFrom = Child(cameras, "From" + i).transform, posTo = Child(cameras, "To" + i).transform };

		GameObject minimap = Off(new GameObject("MinimapCamera"));
		minimap.AddComponent<Camera>();
		Minimap = minimap.AddComponent<MinimapCamera>();
		loader.plugins = new[] { managers, cameras, minimap };
		loader.racePrepare = prepare.gameObject;

		// The track, its object sets and the kit.
		GameObject track = Off(new GameObject("Track"));
		Objects = track.AddComponent<RaceObjects>();
		Kit = track.AddComponent<Race_Manager>();
		Objects.raceManager = Kit;
		Objects.classic = Off(Child(track, "Classic"));
		Objects.eliminate = Off(Child(track, "Eliminate"));
		Objects.obstacle = Off(Child(track, "Obstacle"));
		Kit.DistanceTransformContainer = Child(track, "DistancePoints");
		Kit.AIRacerPrefab = new GameObject[10];
		Track = TrackPoints();
		for (int i = 0; i < Track.Count; i++) Child(Kit.DistanceTransformContainer, "DP" + i).transform.position = Track[i];
		prepare.raceObjs = new[] { Objects };

		GameObject lap = Off(new GameObject("LapDisplay"));
		Lap = lap.AddComponent<LapDisplay>();
		Lap.lap = Child(lap, "Lap");
		Lap.num2 = Child(lap, "2");
		Lap.num3 = Child(lap, "3");
		Lap.end = Child(lap, "End");
		new GameObject("ActivePerFrame").AddComponent<ActivePerFrame>().objs = new[] { lap };

		// Prefabs: active objects under an inactive holder, so copies come out active.
		GameObject prefabs = Off(new GameObject("Prefabs"));
		GameObject rider = Rider(prefabs);
		GameObject tag = Child(prefabs, "MinimapTagTexture");
		LevelData level = GameData.selectedLevel;
		int players = level.GetPlayerCount();
		motorInfo.playerMotors = new GameObject[GameData.motorCount];
		motorInfo.playerMotors[ChooseMotorFromType.Choose(GameData.selectedMotor.motorType)] = Bike(prefabs, "PlayerMotor", true, -PointStep * players, rider, tag);
		motorInfo.AiMotors = new GameObject[GameData.motorCount];
		for (int i = 0; i < players - 1; i++)
		{
			MotorType type = level.aiInfos != null && level.aiInfos.Length > 0 ? level.aiInfos[i].motorType : MotorType.ChuanQi;
			motorInfo.AiMotors[ChooseMotorFromType.Choose(type)] = Bike(prefabs, "AiMotor" + i, false, -PointStep * (i + 1), rider, tag);
		}
		motorInfo.aiLevelPrefab = new AIMotorAttributeAll[7];
		for (int i = 0; i < 7; i++)
			motorInfo.aiLevelPrefab[i] = new AIMotorAttributeAll { name = "AI" + i, beforePlayerAttribute = new AIMotorAttribute(), afterPlayerAttribute = new AIMotorAttribute(), nearPlayerAttribute = new AIMotorAttribute() };
	}

	/// <summary>The loop from the start line (0,0,0) up the left straight (+z), across, down and back.</summary>
	static List<Vector3> TrackPoints()
	{
		Vector3[] corners = { new Vector3(0, 0, 400), new Vector3(200, 0, 400), new Vector3(200, 0, -400), new Vector3(0, 0, -400), Vector3.zero };
		List<Vector3> points = new List<Vector3>();
		Vector3 at = Vector3.zero;
		foreach (Vector3 corner in corners)
		{
			Vector3 step = (corner - at).normalized * PointStep;
			for (; (corner - at).magnitude > 0.01f; at += step) points.Add(at);
			at = corner;
		}
		return points;
	}

	static GameObject Rider(GameObject prefabs)
	{
		GameObject rider = Child(prefabs, "Rider");
		rider.AddComponent<Rigidbody>();
		Animation animation = rider.AddComponent<Animation>();
		MotorPlayerSkin skin = rider.AddComponent<MotorPlayerSkin>();
		skin.root = rider.transform;
		skin.ragdollRigdbodys = new Rigidbody[0];
		skin.ragdollColliders = new List<Collider>();
		MotorAnimations clips = skin.motorAnimations = new MotorAnimations();
		foreach (System.Reflection.FieldInfo field in typeof(MotorAnimations).GetFields())
		{
			AnimationClip clip = new AnimationClip { name = field.Name, length = 0.5f };
			field.SetValue(clips, clip);
			animation.AddClip(clip, clip.name);
		}
		WeaponObjects weapons = skin.weaponObjects = new WeaponObjects();
		foreach (System.Reflection.FieldInfo field in typeof(WeaponObjects).GetFields())
			field.SetValue(weapons, Off(Child(rider, field.Name)));
		return rider;
	}

	static GameObject Bike(GameObject prefabs, string name, bool player, float z, GameObject rider, GameObject tag)
	{
		GameObject bike = Child(prefabs, name);
		bike.transform.position = new Vector3(0, 0, z);
		bike.AddComponent<Rigidbody>();
		bike.AddComponent<AudioSource>();
		bike.AddComponent<MeshRenderer>();
		BoxCollider body = bike.AddComponent<BoxCollider>();
		Racer_Register rr = bike.AddComponent<Racer_Register>();
		MotorControl control = bike.AddComponent<MotorControl>();
		MotorInput input;
		if (player)
		{
			MotorInputPlayer human = bike.AddComponent<MotorInputPlayer>();
			human.steerCurve = new AnimationCurve(new Keyframe(-1f, -1f), new Keyframe(1f, 1f));
			input = human;
		}
		else input = bike.AddComponent<MotorInputAi>();
		bike.AddComponent<MinimapTag>().tagTexture = tag;
		input.rr = rr;
		input.control = control;
		input.attackSetting = new MotorInput.AttackSetting();
		input.resetSprintEffect = Off(Child(bike, "ResetSprint"));
		input.startSprintEffect = Off(Child(bike, "StartSprint"));
		input.shieldEffect = Off(Child(bike, "Shield"));
		input.playerSkin = Child<MotorPlayerSkinController>(bike, "Skin");
		input.playerSkin.playerPrefab = rider;
		input.playerSkin.driverScale = Vector3.one;
		input.playerSkin.driverRotation = Quaternion.identity;
		control.input = input;
		control.bodyCollider = body;
		control.wheelFront = Child(bike, "WheelFront").transform;
		control.wheelFront.localPosition = new Vector3(0, 0.3f, 1f);
		control.wheelBack = Child(bike, "WheelBack").transform;
		control.wheelBack.localPosition = new Vector3(0, 0.3f, -1f);
		control.nitroParticle = Child(bike, "Nitro");
		return bike;
	}

	// ---- running a race ----

	/// <summary>From the menu: shows PROP, taps the start button (START_LOAD) and runs until the race is in PLAY.</summary>
	public static void Launch()
	{
		MenuRootController.instance.ShowMenu(MenuType.PROP);
		EngineHost.Frame();
		StartButton.SendMessage("OnClick");
		Assert(EngineHost.RunUntil(() => Playing, 2000), "the race did not reach PLAY");
	}

	public static bool Playing
	{
		get { MenuType t = MenuRootController.instance.currentType(); return t == MenuType.PLAY || t == MenuType.BUTTON_PLAY; }
	}

	/// <summary>The player's bike in the race.</summary>
	public static GameObject Player { get { return GameStaticData.player; } }

	/// <summary>The spawned AI bikes, in aiInfos order.</summary>
	public static List<MotorInputAi> Ais()
	{
		List<MotorInputAi> ais = new List<MotorInputAi>();
		foreach (GameObject go in GameStaticData.ais) ais.Add(go.GetComponent<MotorInputAi>());
		ais.Sort((a, b) => b.transform.position.z.CompareTo(a.transform.position.z));
		return ais;
	}

	/// <summary>Moves the bike forward along the track by units, facing the way, with the matching velocity, as physics would over one frame; then runs the frame.</summary>
	public static void Ride(GameObject bike, float units)
	{
		float s = Along(bike.transform.position);
		Vector3 from = At(s);
		Vector3 to = At(s + units);
		Vector3 way = At(s + units + 1f) - to;
		bike.transform.position = to + (bike.transform.position - from);
		bike.transform.rotation = Quaternion.LookRotation(way.normalized);
		bike.GetComponent<Rigidbody>().velocity = way.normalized * (units / EngineHost.Step);
		EngineHost.Frame();
	}

	/// <summary>Rides the bike by units per frame for frames frames.</summary>
	public static void Ride(GameObject bike, float unitsPerFrame, int frames)
	{
		for (int i = 0; i < frames; i++) Ride(bike, unitsPerFrame);
	}

	/// <summary>Rides the bike by units per frame until the condition holds; false when it didn't within maxFrames.</summary>
	public static bool RideUntil(GameObject bike, float unitsPerFrame, System.Func<bool> condition, int maxFrames = 2000)
	{
		for (int i = 0; i < maxFrames; i++)
		{
			if (condition()) return true;
			Ride(bike, unitsPerFrame);
		}
		return condition();
	}

	/// <summary>The position along the lap (0 at the start line) of the track point nearest to where the position projects.</summary>
	public static float Along(Vector3 position)
	{
		float best = float.MaxValue, along = 0f;
		for (int i = 0; i < Track.Count; i++)
		{
			Vector3 a = Track[i], ab = Track[(i + 1) % Track.Count] - a;
			float t = Mathf.Clamp01(Vector3.Dot(position - a, ab) / ab.sqrMagnitude);
			float d = (a + ab * t - position).sqrMagnitude;
			if (d < best) { best = d; along = (i + t) * PointStep; }
		}
		return along;
	}

	/// <summary>The track's point at the given distance along the lap (wrapping).</summary>
	public static Vector3 At(float along)
	{
		along = Mathf.Repeat(along, LapLength);
		int i = (int)(along / PointStep) % Track.Count;
		return Vector3.Lerp(Track[i], Track[(i + 1) % Track.Count], along / PointStep - (int)(along / PointStep));
	}

	static void Assert(bool condition, string message)
	{
		if (!condition) throw new System.Exception(message);
	}
}
