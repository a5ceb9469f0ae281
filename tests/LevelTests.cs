/*
 * Tests for the level-select screen: the season pages and how they scroll, the level info panel,
 * and unlocking seasons and levels with stars or payment. BuildLevels builds the LEVEL and
 * LEVEL_INFO menus with three seasons of two levels each, plus the shortfall dialogs and the level
 * info, record and task panels. StartLevels runs BuildLevels inside StartGame, closes any dialogs
 * open at start and opens the LEVEL menu. Each test writes saved values first, so the game loads
 * them when it starts, and then checks the labels, flags and saved keys.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Spacing between season pages. Season s sits at x = s * 1000, so centring season 1 leaves the
	/// spring panel at x = -1000.
	/// </summary>
	const float PageWidth = 1000f;

	/// <summary>The LEVEL menu (three season pages of two levels, lock panels of seasons 1 and 2) and the LEVEL_INFO menu.</summary>
	class LevelScene
	{
		public MenuRootController menus;
		public SeasonShowController show;
		public SeasonData[] seasons = new SeasonData[3];
		/// <summary>
		/// Indexed [season, level], so buttons[1, 0] is the first level of the second season.
		/// </summary>
		public LevelSelectButton[,] buttons = new LevelSelectButton[3, 2];
		/// <summary>
		/// Season 0 gets no lock panel, so index 0 of this array and of lockInfos stays null.
		/// </summary>
		public UnLockSeasonButton[] seasonUnlocks = new UnLockSeasonButton[3];
		public SeasonLockInfo[] lockInfos = new SeasonLockInfo[3];
		public LevelInfo info;
		public RecordInfo record;
		public TaskInfo task1, task2;
		public UnLockLevelButton levelUnlock;
	}

	static GameObject Inactive(GameObject parent, string name)
	{
		// The menu root is left to activate these objects when the menu is shown.
		GameObject go = Scenes.Child(parent, name);
		go.SetActive(false);
		return go;
	}

	static UIButton Button(GameObject go)
	{
		// The collider is added before the UIButton so that taps can hit the object.
		go.AddComponent<BoxCollider>();
		return go.AddComponent<UIButton>();
	}

	static GameObject[] CostIcons(GameObject parent)
	{
		GameObject[] icons = new GameObject[4];
		// Four children, CostIcon0 to CostIcon3, handed to each unlock button as its costIcons.
		for (int i = 0; i < 4; i++) icons[i] = Scenes.Child(parent, "CostIcon" + i);
		return icons;
	}

	/// <summary>Season s needs 10 * s stars; level l needs 20 + l stars (reached in no test unless changed).</summary>
	static LevelScene BuildLevels(int[] seasonStars = null, int level1Stars = 21)
	{
		// With the defaults, seasons need 0, 10 and 20 stars and each level 1 needs 21. A
		// seasonStars argument replaces all three values, so it must hold at least three entries.
		LevelScene scene = new LevelScene();
		scene.menus = GameObject.Find("MenuRoot").GetComponent<MenuRootController>();
		DialogRootController dialogs = GameObject.Find("DialogRoot").GetComponent<DialogRootController>();
		// Keeps the first two existing dialogs and adds GoldSpree and DiamondDeficiency, which the
		// too-little-gold and too-few-diamonds tests expect.
		dialogs.Dialogs = new[] { dialogs.Dialogs[0], dialogs.Dialogs[1],
			new DialogContainer { type = DialogType.GoldSpree, dialogItems = new[] { Scenes.Child(dialogs.gameObject, "GoldSpree") } },
			new DialogContainer { type = DialogType.DiamondDeficiency, dialogItems = new[] { Scenes.Child(dialogs.gameObject, "DiamondDeficiency") } } };
		new GameObject("DiamondBuyQueue").AddComponent<DiamondBuyQueue>();

		GameObject levelMenu = Inactive(scene.menus.gameObject, "LevelMenu");
		GameObject infoMenu = Inactive(scene.menus.gameObject, "LevelInfoMenu");
		// Keeps the existing first menu and adds LEVEL and LEVEL_INFO after it.
		scene.menus.Menus = new[] { scene.menus.Menus[0],
			new MenuContainer { type = MenuType.LEVEL, menuItems = new[] { levelMenu } },
			new MenuContainer { type = MenuType.LEVEL_INFO, menuItems = new[] { infoMenu } } };

		SeasonShowController show = scene.show = Scenes.Child<SeasonShowController>(levelMenu, "SeasonShow");
		show.springPanel = Scenes.Child<SpringPanel>(levelMenu, "ScrollView");
		show.centerOnChild = Scenes.Child<UICenterOnChild>(show.springPanel.gameObject, "Grid");
		show.leftButton = Scenes.Child(levelMenu, "Left");
		show.rightButton = Scenes.Child(levelMenu, "Right");
		show.seasonDatas = scene.seasons;
		for (int s = 0; s < 3; s++)
		{
			SeasonData season = scene.seasons[s] = Scenes.Child<SeasonData>(show.centerOnChild.gameObject, "Season" + s);
			season.transform.localPosition = new Vector3(s * PageWidth, 0, 0);
			season.seasonIndex = s;
			season.seasonName = "S" + s;
			// Example: with no override, season 2 needs 10 * 2 = 20 stars, and its lock panel
			// shows "20".
			season.lockNeedStarNum = seasonStars == null ? 10 * s : seasonStars[s];
			season.unlockCost = new CostInfo { type = CostType.Diamond, value = 100 };
			season.seasonController = show;
			season.levelDatas = new LevelData[2];
			for (int l = 0; l < 2; l++)
			{
				LevelData level = season.levelDatas[l] = Scenes.Child<LevelData>(season.gameObject, "Level" + l);
				level.seasonIndex = s;
				level.levelIndex = l;
				level.levelName = "Track" + s + l;
				level.levelMap = "Map" + s + l;
				level.levelType = LevelType.Classic;
				level.lapCount = 3;
				level.playerCount = new[] { 6, 6, 6 };
				// Level 0 needs 0 stars, so it opens as soon as its season does. Only level 1
				// depends on level1Stars.
				level.lockNeedStarNum = l == 0 ? 0 : level1Stars;
				level.unLockCost = new CostInfo { type = CostType.Gold, value = 500 };
				// The first task is the one shown as "x30" on TaskInfo 1. The second task is shown
				// by TaskInfo 2.
				level.tasks = new[] { new LevelTask { type = TaskType.GetCoin, exeCount = 30 }, new LevelTask { type = TaskType.NoDamage } };
				LevelSelectButton button = scene.buttons[s, l] = level.gameObject.AddComponent<LevelSelectButton>();
				button.rootController = scene.menus;
				button.showController = show;
				button.seasonData = season;
				button.leveData = level;
				button.uiButton = Button(level.gameObject);
			}
			// Season 0 skips the lock panel and its unlock button. Seasons 1 and 2 each get both.
			if (s == 0) continue;
			SeasonLockInfo lockInfo = scene.lockInfos[s] = Scenes.Child<SeasonLockInfo>(season.gameObject, "LockInfo");
			lockInfo.seasonData = season;
			lockInfo.noBuyTip = Scenes.Child(lockInfo.gameObject, "NoBuyTip");
			lockInfo.buyTip = Scenes.Child(lockInfo.gameObject, "BuyTip");
			lockInfo.otherTip = Scenes.Child(lockInfo.gameObject, "OtherTip");
			lockInfo.starInfo = Scenes.Child(lockInfo.gameObject, "StarInfo");
			lockInfo.starCountLabel = Scenes.Child<UILabel>(lockInfo.starInfo, "Label");
			lockInfo.lockIcon = Scenes.Child(lockInfo.gameObject, "LockIcon");
			lockInfo.lockIconBG = Scenes.Child(lockInfo.gameObject, "LockIconBG");
			lockInfo.lockLight = Scenes.Child(lockInfo.gameObject, "LockLight");
			lockInfo.lockLight.AddComponent<UISprite>();
			// The lock light's TweenAlpha is handed to a TweenReplay. The background below gets
			// separate alpha and scale tweens plus a TweensReplay.
			lockInfo.lockLight.AddComponent<TweenReplay>().tweener = lockInfo.lockLight.AddComponent<TweenAlpha>();
			lockInfo.lockLightBG = Scenes.Child(lockInfo.gameObject, "LockLightBG");
			lockInfo.lockLightBG.AddComponent<UISprite>();
			lockInfo.lockLightBG.AddComponent<TweenAlpha>();
			lockInfo.lockLightBG.AddComponent<TweenScale>();
			lockInfo.lockLightBG.AddComponent<TweensReplay>();
			UnLockSeasonButton unlock = scene.seasonUnlocks[s] = Scenes.Child<UnLockSeasonButton>(lockInfo.gameObject, "UnLockButton");
			// The lock panel shows or hides this object itself, as lockButton, when it decides
			// whether buying is offered.
			lockInfo.lockButton = unlock.gameObject;
			unlock.menuController = scene.menus;
			unlock.dialogController = dialogs;
			unlock.seasonData = season;
			unlock.uiButton = Button(unlock.gameObject);
			unlock.costIcons = CostIcons(unlock.gameObject);
			unlock.costLabel = Scenes.Child<UILabel>(unlock.gameObject, "Cost");
			unlock.seasonLockInfo = lockInfo;
			season.lockButton = unlock;
		}

		LevelInfo info = scene.info = Scenes.Child<LevelInfo>(infoMenu, "LevelInfo");
		info.showController = show;
		info.menuController = scene.menus;
		info.nameLabel = Scenes.Child<UILabel>(info.gameObject, "Name");
		info.numberLabel = Scenes.Child<UILabel>(info.gameObject, "Number");
		info.otherLabel = Scenes.Child<UILabel>(info.gameObject, "Other");
		info.lockTag = Scenes.Child(info.gameObject, "LockTag");
		info.lockIcon = Scenes.Child(info.lockTag, "LockIcon");
		info.mapSprite = Scenes.Child<UISprite>(info.gameObject, "Map");

		UnLockLevelButton levelUnlock = scene.levelUnlock = Scenes.Child<UnLockLevelButton>(info.gameObject, "UnLockButton");
		levelUnlock.showController = show;
		levelUnlock.menuController = scene.menus;
		levelUnlock.countLabel = Scenes.Child<UILabel>(levelUnlock.gameObject, "Count");
		levelUnlock.uiButton = Button(levelUnlock.gameObject);
		levelUnlock.levelInfo = info;
		levelUnlock.costIcons = CostIcons(levelUnlock.gameObject);
		levelUnlock.costLabel = Scenes.Child<UILabel>(levelUnlock.gameObject, "Cost");
		// Linked both ways: the info panel knows its unlock button, and the button knows the info
		// panel.
		info.unLockLevelButton = levelUnlock;

		RecordInfo record = scene.record = Scenes.Child<RecordInfo>(infoMenu, "RecordInfo");
		record.showController = show;
		record.typeLabel = Scenes.Child<UILabel>(record.gameObject, "Type");
		record.infoLabel = Scenes.Child<UILabel>(record.gameObject, "Info");
		record.starsInfoLabel = Scenes.Child<UILabel>(record.gameObject, "StarsInfo");
		record.recordTimeLabel = Scenes.Child<UILabel>(record.gameObject, "RecordTime");
		// Three star objects. In the first test, a rank of 2 turns on stars[1] but not stars[2].
		record.stars = new[] { Scenes.Child(record.gameObject, "Star0"), Scenes.Child(record.gameObject, "Star1"), Scenes.Child(record.gameObject, "Star2") };

		// Task panels are numbered from 1. The first test shows that task1 lights its star from
		// the saved "Task0" flag.
		scene.task1 = Task(infoMenu, show, 1);
		scene.task2 = Task(infoMenu, show, 2);
		return scene;
	}

	static TaskInfo Task(GameObject parent, SeasonShowController show, int index)
	{
		TaskInfo task = Scenes.Child<TaskInfo>(parent, "Task" + index);
		task.taskIndex = index;
		task.seasonController = show;
		task.taskInfo = Scenes.Child<UILabel>(task.gameObject, "Label");
		task.star = Scenes.Child(task.gameObject, "Star");
		return task;
	}

	static LevelScene StartLevels(int[] seasonStars = null, int level1Stars = 21)
	{
		LevelScene scene = null;
		// Set before Restart, so the first-entry flow is skipped in the game that follows.
		Saved();
		CommonUtil.SetDataBool(GameData.IS_FIRST_INTO_GAME, false);
		Restart();
		// The build runs inside StartGame's callback, so the scene exists when the game starts.
		// scene is only assigned if the callback runs.
		StartGame(() => scene = BuildLevels(seasonStars, level1Stars));
		while (DialogRootController.instance.CurrentType() != DialogType.None) DialogRootController.instance.CloseDialog();
		scene.menus.ShowMenu(MenuType.LEVEL);
		// Waits 50 frames so the spring panel and the lock panels settle before the test checks
		// them.
		EngineHost.Frames(50);
		return scene;
	}

	// ---- job 11 ----

	[Fact]
	public void SeasonsPageAndALevelOpensItsInfo()
	{
		// Season 1 and its level 1 are unlocked through saved flags, so no stars are needed. Rank,
		// record time and first task are also written for that level.
		CommonUtil.SetDataBool("Season1Lock", false);
		CommonUtil.SetDataBool("Season1Level1Lock", false);
		CommonUtil.SetDataInt("Season1Level1Rank", 2);
		CommonUtil.SetDataFloat("Season1Level1RecordTime", 83.25f);
		CommonUtil.SetDataBool("Season1Level1Task0", true);
		LevelScene scene = StartLevels();
		// The left arrow is hidden on the first season.
		Assert.False(scene.show.leftButton.activeSelf);

		// The net result of next, next, previous is season 1. That index is both kept in GameData
		// and saved under "SeasonShowIndex".
		scene.show.ShowNextSeason();
		scene.show.ShowNextSeason();
		scene.show.ShowPreSeason();
		EngineHost.Frames(100);
		// The panel moves opposite to the page, so season 1 means x = -1 * 1000, within one
		// decimal place.
		Assert.Equal(-PageWidth, scene.show.springPanel.transform.localPosition.x, 1);
		Assert.Equal(1, GameData.seasonShowIndex);
		Assert.Equal(1, CommonUtil.GetDataInt("SeasonShowIndex", 0));
		Assert.True(scene.show.leftButton.activeSelf);

		// Opens the level's info panel; two frames let the LEVEL_INFO labels fill in.
		Tap(scene.buttons[1, 1].gameObject);
		EngineHost.Frames(2);
		Assert.Equal(MenuType.LEVEL_INFO, scene.menus.currentType());
		Assert.Equal("Track11", scene.info.nameLabel.text);
		Assert.Equal("圈数 [FFFF00]3[-]", scene.info.otherLabel.text);
		Assert.Equal("Map11", scene.info.mapSprite.spriteName);
		Assert.False(scene.info.lockTag.activeSelf);
		// Rank 2 is shown as its own label text and as the second star, stars[1].
		Assert.Equal("第二名", scene.record.starsInfoLabel.text);
		Assert.Equal("最佳记录 [FFFF00]" + CommonUtil.GetFormatTime(83.25f) + "[-]", scene.record.recordTimeLabel.text);
		Assert.True(scene.record.stars[1].activeSelf);
		Assert.False(scene.record.stars[2].activeSelf);
		// The first task label shows the GetCoin count of 30 in green. The star is lit by the
		// saved "Task0" flag.
		Assert.Equal("获得金币x[00FF00]30[-]", scene.task1.taskInfo.text);
		Assert.True(scene.task1.star.activeSelf);
		Assert.Equal("无损坏", scene.task2.taskInfo.text);
		Assert.False(scene.task2.star.activeSelf);

		// A second start must restore season 1 from the saved index, both the index and the panel
		// position.
		Restart();
		scene = StartLevels();
		Assert.Equal(1, scene.show.seasonIndex);
		Assert.Equal(-PageWidth, scene.show.springPanel.transform.localPosition.x, 1);
	}

	[Fact]
	public void LevelsOfALockedSeasonCannotBeOpened()
	{
		LevelScene scene = StartLevels();
		// Level 1 of season 0 can still be tapped while it is locked. The lock only shows up
		// later, on the info panel.
		Assert.True(scene.buttons[0, 1].uiButton.isEnabled);
		Assert.False(scene.buttons[1, 0].uiButton.isEnabled);
		// Season 1 needs 10 stars and none are saved, so its button is disabled and the tap leaves
		// LEVEL as the open menu.
		Tap(scene.buttons[1, 0].gameObject);
		Assert.Equal(MenuType.LEVEL, scene.menus.currentType());
	}

	[Fact]
	public void AnUnracedLevelShowsNoRankOrRecord()
	{
		LevelScene scene = StartLevels();
		Tap(scene.buttons[0, 0].gameObject);
		EngineHost.Frames(2);
		Assert.Equal("Track00", scene.info.nameLabel.text);
		// With no saved rank or time, these labels and every star are hidden rather than left
		// empty.
		Assert.False(scene.record.starsInfoLabel.gameObject.activeSelf);
		Assert.False(scene.record.recordTimeLabel.gameObject.activeSelf);
		Assert.False(scene.record.stars[0].activeSelf);
		Assert.False(scene.task1.star.activeSelf);
	}

	[Fact]
	public void ASecondLevelWithTheSameRankStillShowsIt()
	{
		// Both levels have the same rank. The label must be refreshed on every open, not only when
		// the value changes.
		CommonUtil.SetDataBool("Season0Level1Lock", false);
		CommonUtil.SetDataInt("Season0Level0Rank", 1);
		CommonUtil.SetDataInt("Season0Level1Rank", 1);
		LevelScene scene = StartLevels();
		Tap(scene.buttons[0, 0].gameObject);
		EngineHost.Frames(2);
		Assert.Equal("第一名", scene.record.starsInfoLabel.text);
		// BackMenu returns to LEVEL so that the next level's button can be tapped.
		scene.menus.BackMenu();
		Tap(scene.buttons[0, 1].gameObject);
		EngineHost.Frames(2);
		Assert.Equal("Track01", scene.info.nameLabel.text);
		Assert.Equal("第一名", scene.record.starsInfoLabel.text);
	}

	[Fact]
	public void DraggingToAPageSelectsItsSeason()
	{
		LevelScene scene = StartLevels();
		// The panel is moved directly, with no arrow taps. The season index and its saved copy
		// follow the page the panel is heading for, here page 2.
		scene.show.springPanel.target = new Vector3(-2 * PageWidth, 0, 0);
		scene.show.springPanel.enabled = true;
		EngineHost.Frames(2);
		Assert.Equal(2, scene.show.seasonIndex);
		Assert.Equal(2, CommonUtil.GetDataInt("SeasonShowIndex", 0));
		// The right arrow is hidden on the last season.
		Assert.False(scene.show.rightButton.activeSelf);
	}

	// ---- job 12 ----

	[Fact]
	public void PayingUnlocksASeasonAndItsFirstLevel()
	{
		// 150 diamonds against the season price of 100 leaves 50.
		CommonUtil.SetDataInt(GameData.DIAMOND_COUNT, 150);
		LevelScene scene = StartLevels();
		scene.show.ShowNextSeason();
		EngineHost.Frames(50);
		// Season 1's lock panel shows the buy prompt because season 0 is unlocked.
		Assert.True(scene.lockInfos[1].buyTip.activeSelf);

		// The diamonds and the saved lock flags change at the tap. isPlayAnimation stays true
		// until the unlock animation ends.
		Tap(scene.seasonUnlocks[1].gameObject);
		Assert.Equal(50, GameData.diamondCount);
		Assert.Equal(50, CommonUtil.GetDataInt(GameData.DIAMOND_COUNT, 0));
		Assert.False(CommonUtil.GetDataBool("Season1Lock", true));
		Assert.False(CommonUtil.GetDataBool("Season1Level0Lock", true));
		Assert.True(GameData.isPlayAnimation);

		// The GameData lock flags only clear after about 100 frames of animation. The level button
		// needs two more frames to enable.
		EngineHost.Frames(100);
		Assert.False(GameData.isPlayAnimation);
		Assert.False(GameData.seasonDatas[1].isLock);
		Assert.False(GameData.seasonDatas[1].levelDatas[0].isLock);
		EngineHost.Frames(2);
		Assert.True(scene.buttons[1, 0].uiButton.isEnabled);
	}

	[Fact]
	public void TooFewDiamondsLeaveTheSeasonLocked()
	{
		// One diamond short of the 100 price, so the tap must change nothing.
		CommonUtil.SetDataInt(GameData.DIAMOND_COUNT, 99);
		LevelScene scene = StartLevels();
		Tap(scene.seasonUnlocks[1].gameObject);
		EngineHost.Frames(100);
		// The shortfall opens DiamondDeficiency. The saved count, the lock flag and the animation
		// flag all stay unchanged.
		Assert.Equal(DialogType.DiamondDeficiency, DialogRootController.instance.CurrentType());
		Assert.Equal(99, CommonUtil.GetDataInt(GameData.DIAMOND_COUNT, 0));
		Assert.True(CommonUtil.GetDataBool("Season1Lock", true));
		Assert.True(GameData.seasonDatas[1].isLock);
		Assert.False(GameData.isPlayAnimation);
	}

	[Fact]
	public void EnoughStarsUnlockASeasonWithItsAnimation()
	{
		// The rank and the first task on level 0 give enough stars for season 1's 4 but not season
		// 2's 50, as the assertions show.
		CommonUtil.SetDataInt("Season0Level0Rank", 1);
		CommonUtil.SetDataBool("Season0Level0Task0", true);
		LevelScene scene = StartLevels(new[] { 0, 4, 50 });
		// The star unlock plays out at start; this waits until the animation flag clears, with a
		// bound of 500.
		EngineHost.RunUntil(() => !GameData.isPlayAnimation, 500);
		Assert.False(GameData.seasonDatas[1].isLock);
		Assert.True(GameData.seasonDatas[2].isLock);
		Assert.False(CommonUtil.GetDataBool("Season1Lock", true));
		// After the star unlock, the page moves to the season that was just unlocked.
		Assert.Equal(1, scene.show.seasonIndex);

		// After a restart, season 1 and its first level must still be unlocked.
		Restart();
		StartLevels(new[] { 0, 4, 50 });
		Assert.False(GameData.seasonDatas[1].isLock);
		Assert.False(GameData.seasonDatas[1].levelDatas[0].isLock);
	}

	[Fact]
	public void TheBuyPromptWaitsForThePreviousSeason()
	{
		LevelScene scene = StartLevels();
		// The buy prompt and button show only when the previous season is unlocked. Season 1
		// qualifies; season 2, behind locked season 1, does not.
		Assert.True(scene.lockInfos[1].buyTip.activeSelf);
		Assert.True(scene.lockInfos[1].lockButton.activeSelf);
		Assert.False(scene.lockInfos[2].buyTip.activeSelf);
		Assert.False(scene.lockInfos[2].lockButton.activeSelf);
		Assert.True(scene.lockInfos[2].noBuyTip.activeSelf);
		// Season 2's default need is 10 * 2 = 20 stars.
		Assert.Equal("20", scene.lockInfos[2].starCountLabel.text);
	}

	// ---- job 13 ----

	[Fact]
	public void PayingUnlocksALevel()
	{
		// 600 gold against the level price of 500 leaves 100.
		CommonUtil.SetDataInt(GameData.GOLD_COUNT, 600);
		LevelScene scene = StartLevels();
		Tap(scene.buttons[0, 1].gameObject);
		EngineHost.Frames(2);
		// Level 1 needs 21 stars, so the info panel shows it as locked with its unlock button
		// enabled.
		Assert.True(scene.info.lockTag.activeSelf);
		Assert.True(scene.levelUnlock.uiButton.isEnabled);

		// The gold, the lock flag and the "New" flag are saved at the tap. The panel updates after
		// the animation.
		Tap(scene.levelUnlock.gameObject);
		Assert.Equal(100, GameData.goldCount);
		Assert.Equal(100, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
		Assert.False(CommonUtil.GetDataBool("Season0Level1Lock", true));
		Assert.True(CommonUtil.GetDataBool("Season0Level1New", false));

		// After 60 frames the lock tag is hidden and the unlock button is disabled, since nothing
		// is left to buy.
		EngineHost.Frames(60);
		Assert.False(GameData.isPlayAnimation);
		Assert.False(GameData.seasonDatas[0].levelDatas[1].isLock);
		Assert.False(scene.info.lockTag.activeSelf);
		Assert.False(scene.levelUnlock.uiButton.isEnabled);
	}

	[Fact]
	public void TooLittleGoldLeavesTheLevelLocked()
	{
		// One gold short of 500, so the GoldSpree dialog opens and the button stays usable.
		CommonUtil.SetDataInt(GameData.GOLD_COUNT, 499);
		LevelScene scene = StartLevels();
		Tap(scene.buttons[0, 1].gameObject);
		EngineHost.Frames(2);
		Tap(scene.levelUnlock.gameObject);
		EngineHost.Frames(60);
		Assert.Equal(DialogType.GoldSpree, DialogRootController.instance.CurrentType());
		Assert.Equal(499, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
		Assert.True(GameData.seasonDatas[0].levelDatas[1].isLock);
		Assert.True(scene.levelUnlock.uiButton.isEnabled);
	}

	[Fact]
	public void EnoughStarsUnlockALevel()
	{
		// level1Stars is 2, and rank 2 on level 0 is enough for it. The level unlocks at start and
		// is marked new, both in memory and in saved data.
		CommonUtil.SetDataInt("Season0Level0Rank", 2);
		StartLevels(null, 2);
		Assert.False(GameData.seasonDatas[0].levelDatas[1].isLock);
		Assert.True(GameData.seasonDatas[0].levelDatas[1].isNew);
		Assert.False(CommonUtil.GetDataBool("Season0Level1Lock", true));
		Assert.True(CommonUtil.GetDataBool("Season0Level1New", false));
	}
}
