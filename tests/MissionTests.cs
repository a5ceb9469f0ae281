/*
 * Tests mission rewards and the daily mission draw. MissionScene replaces the menus with MAIN and
 * a MISSION menu. That menu holds one add-up BuyProp mission with three tiers, six two-tier daily
 * missions, one row for each kind and the mission button. Tests raise counts through
 * MissionDataCollector and call OpenMissions so the rows re-read them. They then claim with
 * ReceiveReward and check the saved keys and balances. SameDay writes the stored login date as
 * today, so startup keeps the saved daily slots; lowering its day simulates a new day.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
	/// <summary>
	/// Set by MissionScene on each StartGame and shared by the test methods.
	/// </summary>
	private static MissionShowController row;
	private static MissionShowController dailyRow;
	private static AllMissionsController missions;
	private static MissionButton missionButton;

	/// <summary>Today's login reward already claimed: the same day as far as RewardDate knows.</summary>
	private static void SameDay()
	{
		// Week numbers use the calendar's FirstDay rule with Monday as the first day of the week.
		GregorianCalendar gc = new GregorianCalendar();
		CommonUtil.SetDataInt("LoginYear", gc.GetYear(DateTime.Now));
		CommonUtil.SetDataInt("LoginWeekOfYear", gc.GetWeekOfYear(DateTime.Now, CalendarWeekRule.FirstDay, DayOfWeek.Monday));
		// Turns DayOfWeek (Sunday 0) into Monday 1 to Sunday 7. For example, Sunday gives
		// (0+6)%7+1 = 7 and Monday gives (1+6)%7+1 = 1.
		CommonUtil.SetDataInt("LoginDayOfWeek", ((int)DateTime.Now.DayOfWeek + 6) % 7 + 1);
	}

	/// <summary>
	/// One tier: reaching total of the given kind pays count of the reward.
	/// </summary>
	private static MissionInfo Tier(MissionInfoType type, int total, MissionRewardType reward, int count)
	{
		return new MissionInfo { type = type, totalCount = total, reward = new MissionReward { type = reward, rewardCount = count } };
	}

	private static MissionData Mission(GameObject parent, int index, MissionType type, params MissionInfo[] tiers)
	{
		// The name joins type and index, for example "MissionAdd_Up0", so add-up and daily
		// missions of the same index get distinct children.
		MissionData data = Scenes.Child<MissionData>(parent, "Mission" + type + index);
		data.missionIndex = index;
		data.missionName = "Mission" + index;
		data.type = type;
		data.missinInfo = tiers;
		return data;
	}

	private static MissionShowController Row(GameObject parent, string name, PropSelectedInfo props)
	{
		MissionShowController show = Scenes.Child<MissionShowController>(parent, name);
		show.receivedButtonGO = Scenes.Child(show.gameObject, "Receive");
		show.receivedButtonGO.AddComponent<BoxCollider>();
		show.receivedButton = show.receivedButtonGO.AddComponent<UIButton>();
		show.propSelectedInfo = props;
		return Fill(show);
	}

	private static void MissionScene()
	{
		MenuRootController root = GameObject.Find("MenuRoot").GetComponent<MenuRootController>();
		GameObject main = GameObject.Find("MainMenu");
		// Both menus start hidden, and the root is cut down to MAIN plus MISSION.
		main.SetActive(false);
		GameObject menu = Scenes.Child(root.gameObject, "MissionMenu");
		menu.SetActive(false);
		root.Menus = new[] { root.Menus[0], new MenuContainer { type = MenuType.MISSION, menuItems = new[] { menu } } };

		PropSelectedInfo props = new GameObject("SelectedProp").AddComponent<PropSelectedInfo>();
		// A single Shield prop at index 3. The third tier's Shield reward is expected to land in
		// Prop3Count.
		props.propDatas = new[] { new GameObject("Shield").AddComponent<PropData>() };
		props.propDatas[0].propIndex = 3;
		props.propDatas[0].propInfo = new PropInfo { type = PropType.Shield };
		props.propDatas[0].buyCost = new CostInfo { type = CostType.Gold, value = 100 };
		props.propDatas[0].gameObject.SetActive(false);

		missions = Scenes.Child<AllMissionsController>(menu, "Missions");
		// Thresholds 2, 5 and 6 props bought, paying 100 coins, 10 diamonds, then 2 shields.
		MissionData buyProps = Mission(missions.gameObject, 0, MissionType.Add_Up,
			Tier(MissionInfoType.BuyProp, 2, MissionRewardType.Coin, 100),
			Tier(MissionInfoType.BuyProp, 5, MissionRewardType.Diamond, 10),
			Tier(MissionInfoType.BuyProp, 6, MissionRewardType.Shield, 2));
		missions.addUpMissions = new[] { buyProps };
		missions.dailyMissions = Scenes.Child<DailyMissions>(missions.gameObject, "Daily");
		// Entry 4 is the BuyProp daily that the daily tests put in slot 0. Every daily has tiers
		// of 3 and 6.
		MissionInfoType[] dailyTypes = { MissionInfoType.GetCoin, MissionInfoType.Roller, MissionInfoType.Spiral, MissionInfoType.Knocked, MissionInfoType.BuyProp, MissionInfoType.GetCoin };
		missions.dailyMissions.dailyMissionDatas = new MissionData[6];
		for (int i = 0; i < 6; i++)
			missions.dailyMissions.dailyMissionDatas[i] = Mission(missions.dailyMissions.gameObject, i, MissionType.Daily, Tier(dailyTypes[i], 3, MissionRewardType.Diamond, 5), Tier(dailyTypes[i], 6, MissionRewardType.Coin, 50));

		row = Row(menu, "Row", props);
		row.missionData = buyProps;
		dailyRow = Row(menu, "DailyRow", props);
		dailyRow.dailyMissions = missions.dailyMissions;
		// The daily row shows slot 0 of the drawn dailies.
		dailyRow.missionIndex = 0;

		missionButton = Scenes.Child<MissionButton>(main, "MissionButton");
		missionButton.rootController = root;
		missionButton.missionController = missions;
		Fill(missionButton);
	}

	private static void OpenMissions()
	{
		// MISSION is popped and pushed again, so every call reopens the menu. The two frames let
		// the rows and button refresh from the latest counts.
		MenuRootController.instance.ShowMenu(MenuType.MAIN);
		MenuRootController.instance.ShowMenu(MenuType.MISSION);
		MenuRootController.instance.BackMenu();
		MenuRootController.instance.ShowMenu(MenuType.MISSION);
		EngineHost.Frames(2);
	}

	[Fact]
	public void MissionTiersArePaidInTurnUntilReceived()
	{
		StartGame(MissionScene);
		// Two props meet the first tier, so one reward is claimable and the button count reads
		// "1".
		MissionDataCollector.CollectBuyProp(2);
		OpenMissions();
		Assert.Equal("1", missionButton.countLabel.text);
		Assert.Equal("x100", row.rewardCountLabel.text);
		Assert.True(row.receivedButton.isEnabled);

		row.ReceiveReward();
		// Frames for the claim to be applied before the balances are read.
		EngineHost.Frames(60);
		Assert.Equal(100, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
		Assert.Equal(1, CommonUtil.GetDataInt("Mission0Level", 0));
		Assert.Equal(MissionState.Undone, (MissionState)CommonUtil.GetDataInt("Mission0State", -1));
		// Level 1 is now the second tier: 2 of 5 bought.
		Assert.Equal("2/5", row.progressLabel.text);
		Assert.False(row.receivedButtonGO.activeSelf);

		// Six props bought overshoots the second tier: after it is paid the third is Done at once.
		MissionDataCollector.CollectBuyProp(4);
		OpenMissions();
		row.ReceiveReward();
		EngineHost.Frames(60);
		// The second tier pays 10 diamonds. With 6 bought, the third tier (6) is already Done.
		Assert.Equal(10, CommonUtil.GetDataInt(GameData.DIAMOND_COUNT, 0));
		Assert.Equal(MissionState.Done, (MissionState)CommonUtil.GetDataInt("Mission0State", -1));

		row.ReceiveReward();
		EngineHost.Frames(60);
		// The last tier keeps level 2 and is marked Received. Its 2 shields go to prop index 3.
		Assert.Equal(2, CommonUtil.GetDataInt("Prop3Count", 0));
		Assert.Equal(2, CommonUtil.GetDataInt("Mission0Level", 0));
		Assert.Equal(MissionState.Received, (MissionState)CommonUtil.GetDataInt("Mission0State", -1));
		Assert.False(row.receivedButton.isEnabled);
		Assert.Equal("已领取", row.receivedLabel.text);

		// A received last tier stays received whatever the counts do.
		MissionDataCollector.CollectBuyProp(5);
		OpenMissions();
		Assert.Equal(MissionState.Received, GameData.missionDatas[0].state);
		Assert.False(row.receivedButton.isEnabled);
	}

	[Fact]
	public void DailyMissionIsPaidOnceFromTodaysCount()
	{
		Saved();
		SameDay();
		// Slot 0 holds daily 4 (BuyProp), slot 1 daily 0 and slot 2 daily 1.
		CommonUtil.SetDataInt("DailyMission0Index", 4);
		CommonUtil.SetDataInt("DailyMission1Index", 0);
		CommonUtil.SetDataInt("DailyMission2Index", 1);
		// The lifetime count of 10 does not feed daily progress: after 2 more buys the row reads
		// 2/3, not 12/3.
		CommonUtil.SetDataInt("BuyPropCount", 10);
		StartGame(MissionScene);
		MissionDataCollector.CollectBuyProp(2);
		OpenMissions();
		Assert.Equal("2/3", dailyRow.progressLabel.text);
		Assert.Equal("日常", dailyRow.typeLabel.text);

		// The third purchase today meets the first daily tier of 3.
		MissionDataCollector.CollectBuyProp(1);
		OpenMissions();
		Assert.True(dailyRow.receivedButton.isEnabled);
		dailyRow.ReceiveReward();
		EngineHost.Frames(60);
		Assert.Equal(5, CommonUtil.GetDataInt(GameData.DIAMOND_COUNT, 0));
		// The next tier is saved in the row's own slot.
		Assert.Equal(1, CommonUtil.GetDataInt("DailyMission0Level", 0));
		Assert.Equal(MissionState.Undone, (MissionState)CommonUtil.GetDataInt("DailyMission0State", -1));

		// Six bought today meets the second tier, which pays 50 coins.
		MissionDataCollector.CollectBuyProp(3);
		OpenMissions();
		dailyRow.ReceiveReward();
		Assert.Equal(50, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
		Assert.Equal(MissionState.Received, (MissionState)CommonUtil.GetDataInt("DailyMission0State", -1));
		OpenMissions();
		Assert.False(dailyRow.receivedButton.isEnabled);
	}

	[Fact]
	public void NewDayDrawsThreeDifferentDailyMissionsAndResetsTodaysCounts()
	{
		Saved();
		SameDay();
		CommonUtil.SetDataInt("DailyMission0Index", 4);
		// Slot 0 already claimed, with today's coin count 30 against a lifetime 40.
		CommonUtil.SetDataInt("DailyMission0Count", 2);
		CommonUtil.SetDataInt("DailyMission0State", (int)MissionState.Received);
		CommonUtil.SetDataInt("CoinGetCount", 40);
		CommonUtil.SetDataInt("DailyCoinGetCount", 30);
		StartGame();
		Assert.Equal(4, GameData.dailyMissionDatas[0].missionIndex);
		Assert.Equal(MissionState.Received, GameData.dailyMissionDatas[0].missionData.state);
		// On the same day the saved slot, its state and today's count are kept.
		Assert.Equal(30, MissionDataCollector.dailyCoinGetCount);

		// The next day (yesterday's login stored).
		CommonUtil.SetDataInt("LoginDayOfWeek", CommonUtil.GetDataInt("LoginDayOfWeek", 1) - 1);
		Restart();
		// A fixed seed makes the draw repeatable.
		UnityEngine.Random.seed = 3;
		StartGame();
		int a = GameData.dailyMissionDatas[0].missionIndex, b = GameData.dailyMissionDatas[1].missionIndex, c = GameData.dailyMissionDatas[2].missionIndex;
		// Three distinct dailies from the six, indices 0 to 5, are saved in the slot keys.
		Assert.True(a != b && b != c && a != c);
		Assert.All(new[] { a, b, c }, i => Assert.InRange(i, 0, 5));
		Assert.Equal(c, CommonUtil.GetDataInt("DailyMission2Index", -1));
		Assert.All(GameData.dailyMissionDatas, d => Assert.Equal(MissionState.Undone, d.missionData.state));
		// Slot counts and today's coins reset, while the lifetime coin count of 40 is kept.
		Assert.Equal(0, CommonUtil.GetDataInt("DailyMission0Count", -1));
		Assert.Equal(0, MissionDataCollector.dailyCoinGetCount);
		Assert.Equal(40, MissionDataCollector.coinGetCount);
	}
}
