/*
 * Plays whole races in the test engine and checks their effects. A launch spends the saved props,
 * weapon and hire, then counts down into play. Classic, Fence and Knockout races end with the
 * expected rank, gold and saved records, and the HUD shows time, lap, rank, speed, nitro and lap
 * signs. Each test builds the menu scene with RaceScene.Menu inside StartGame and registers the
 * race scene under the same name. It then either launches a race and rides bikes along the track,
 * or calls Result to re-run the result screen directly.
 */
using UnityEngine;
using Xunit;

/// <summary>Launching a race, Classic, Fence and Knockout races to their result, and the race HUD.</summary>
public class RaceTests : GameTest
{
	/// <summary>
	/// The one scene name used both for the level's levelScene and for the registered race scene,
	/// so loading the level builds RaceScene.Build.
	/// </summary>
	const string Scene = "RaceLevel";

	public RaceTests()
	{
		// xUnit creates a new instance for every test, so this runs before each test.
		Saved();
	}

	static void Menu(LevelType type, int players, int laps)
	{
		// The race objects must be added inside StartGame's extra step, so they exist in the menu
		// scene; only after that is the race scene registered.
		StartGame(() => RaceScene.Menu(Scene, type, players, laps));
		RaceScene.Register(Scene);
	}

	/// <summary>
	/// Reads the saved gold, 0 when nothing is saved.
	/// </summary>
	static int Gold { get { return CommonUtil.GetDataInt("GoldCount", 0); } }

	/// <summary>Shows the result screen again for this rank and time, as the OVER menu does; returns the gold it paid.</summary>
	static int Result(int rank, float time)
	{
		int gold = Gold;
		GameData.selectedLevel.OverRank = rank;
		GameData.selectedLevel.OverTime = time;
		// Turning the OVER object off and on runs its enable handling again with the new rank and
		// time, without riding a race.
		RaceScene.Over.gameObject.SetActive(false);
		RaceScene.Over.gameObject.SetActive(true);
		return Gold - gold;
	}

	[Fact]
	public void LaunchSpendsPropsWeaponAndHireThenCountsDownToPlay()
	{
		// Prop 4 is the Performance prop and prop 0 the StartSprint prop in RaceScene.Menu; weapon
		// 1 is selected with 3 in stock, and motor 0 has one hire left.
		CommonUtil.SetDataInt("Prop4Count", 1);
		CommonUtil.SetDataInt("Prop0Count", 2);
		CommonUtil.SetDataInt("Weapon1Count", 3);
		CommonUtil.SetDataInt("WeaponShowIndex", 1);
		CommonUtil.SetDataInt("Motor0Unit0", 1);
		CommonUtil.SetDataInt("Motor0Unit1", 3);
		CommonUtil.SetDataInt("Motor0HiredTimes", 1);
		Menu(LevelType.Classic, 4, 2);
		// Button mode makes the race open BUTTON_PLAY rather than PLAY, as asserted at the end.
		GameData.isButtonMode = true;

		MenuRootController.instance.ShowMenu(MenuType.PROP);
		EngineHost.Frame();
		Tap(RaceScene.StartButton.gameObject);
		Assert.Equal(MenuType.START_LOAD, MenuRootController.instance.currentType());
		EngineHost.Frames(2);
		// Each spend takes one: weapon 3 to 2, Performance 1 to 0, StartSprint 2 to 1, hires 1 to
		// 0, after which motor 0 is locked again.
		Assert.Equal(2, CommonUtil.GetDataInt("Weapon1Count", 0));
		Assert.Equal(0, CommonUtil.GetDataInt("Prop4Count", 0));
		Assert.Equal(1, CommonUtil.GetDataInt("Prop0Count", 0));
		Assert.Equal(118.8f, GameData.selectedMotor.CurrentEngineValue, 3);
		Assert.Equal(0.94f, GameData.selectedMotor.CurrentMissRate, 3);
		Assert.Equal(0, CommonUtil.GetDataInt("Motor0HiredTimes", -1));
		Assert.True(CommonUtil.GetDataBool("Motor0Lock", false));
		Assert.False(CommonUtil.GetDataBool("Season0Level0New", true));
		Assert.False(SoundManager.instance.MenuBackGroundMusic.isPlaying);

		// The start sound (2 s) holds the scene's activation.
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == Scene, 200));
		Assert.True(Time.time >= 2f);
		Assert.True(EngineHost.RunUntil(() => MenuRootController.instance.currentType() == MenuType.COUNT_DOWN, 100));
		Assert.True(RaceScene.Objects.classic.activeSelf);
		Assert.False(RaceScene.Objects.eliminate.activeSelf);
		EngineHost.Frames(2);
		// A four-rider level spawns three AI bikes.
		Assert.Equal(3, GameStaticData.ais.Count);
		Assert.Equal(118.8f, GameStaticData.playerControl.torque, 3);
		Assert.False(RaceScene.MenuMotorCamera.activeSelf);

		// The signs must appear in the order 3, 2, 1, GO, each within 100 frames, and the race is
		// not yet in play right after GO.
		GameObject[] signs = { RaceScene.CountDown.countDownThree, RaceScene.CountDown.countDownTwo, RaceScene.CountDown.countDownOne, RaceScene.CountDown.countDownGO };
		foreach (GameObject sign in signs)
			Assert.True(EngineHost.RunUntil(() => sign.activeSelf, 100));
		Assert.False(RaceScene.Playing);
		Assert.True(EngineHost.RunUntil(() => RaceScene.Playing, 200));
		Assert.Equal(MenuType.BUTTON_PLAY, MenuRootController.instance.currentType());
		Assert.Equal(RaceState.Started, RaceScene.Manager.raceState);
		// The StartSprint prop spent at launch gives the player a start sprint.
		Assert.True(GameStaticData.inputPlayer.isStartSprint);
	}

	[Fact]
	public void ClassicRaceRiddenToTheEndPaysAndSavesTheResult()
	{
		Menu(LevelType.Classic, 4, 2);
		RaceScene.Launch();
		// Ais() sorts front to back by z, so this is the AI at -50, the first on the grid. Riding
		// it 100 units a frame makes it finish first.
		MotorInputAi first = RaceScene.Ais()[0];
		Assert.True(RaceScene.RideUntil(first.gameObject, 100f, () => first.rr.IsRacerFinished));
		// Twelve coins meet the GetCoin task (10); two knocks fall short of the Knocked task (5),
		// as the Task0 and Task1 asserts show.
		for (int i = 0; i < 12; i++) PlayExeMessage.instance.CollectGetCoin();
		PlayExeMessage.instance.CollectRoller();
		PlayExeMessage.instance.CollectSpiral();
		PlayExeMessage.instance.CollectKnocked();
		PlayExeMessage.instance.CollectKnocked();

		Assert.True(RaceScene.RideUntil(RaceScene.Player, 100f, () => MenuRootController.instance.currentType() == MenuType.OVER, 100));
		Assert.Equal(RaceState.Finished, RaceScene.Manager.raceState);
		Assert.Equal(2, GameData.selectedLevel.OverRank);
		Assert.Equal(272, Gold);
		Assert.Equal(272, GameData.goldCount);
		Assert.Equal(2, CommonUtil.GetDataInt("Season0Level0Rank", 0));
		Assert.True(CommonUtil.GetDataBool("Season0Level0Task0", false));
		Assert.False(CommonUtil.GetDataBool("Season0Level0Task1", false));
		Assert.True(GameData.selectedLevel.OverTime > 0f);
		Assert.Equal(GameData.selectedLevel.OverTime, CommonUtil.GetDataFloat("Season0Level0RecordTime", 0f));
		Assert.Equal("第二名", RaceScene.Over.rankLabel.text);
		Assert.True(RaceScene.Over.successGO.activeSelf);
		// The coin label may take several frames to reach the paid total, so it is polled for up
		// to 300 frames.
		Assert.True(EngineHost.RunUntil(() => RaceScene.Over.coinCountLabel.text == "272", 300));
		Assert.True(RaceScene.Over.rankStars[1].activeSelf);
		Assert.False(RaceScene.Over.rankStars[2].activeSelf);
		Assert.True(RaceScene.Over.taskStars[0].activeSelf);
		Assert.True(RaceScene.Over.bestRecord.activeSelf);
		Assert.False(GameData.selectedLevel.isFail);
	}

	[Fact]
	public void ResultPaysOnlyImprovementsAndFailsFromFourthPlace()
	{
		Menu(LevelType.Classic, 4, 2);
		// No race is launched, so the selections the result screen reads are set by hand.
		GameData.selectedLevel = RaceScene.Level;
		GameData.selectedProp = RaceScene.Props;
		GameData.selectedMotor = RaceScene.StartButton.motorController.SelectedMotor();
		GameData.selectedWeapon = RaceScene.Weapons.SelectedWeapon();
		GameData.selectedLevel.GetCoinCount = 10;
		GameData.selectedLevel.DamageCount = 1;

		// 3rd, first placing: 60 + 10 x (4 - 3) + task 10 + record 100 + 10 coins.
		Assert.Equal(190, Result(3, 80f));
		// 1st: 100 + 10 x (3 - 1) + 10 coins; the task is not paid again, 90 s is no record.
		Assert.Equal(130, Result(1, 90f));
		// The better rank is saved, but 90 s is slower than 80 s, so the record stays at 80.
		Assert.Equal(1, CommonUtil.GetDataInt("Season0Level0Rank", 0));
		Assert.Equal(80f, CommonUtil.GetDataFloat("Season0Level0RecordTime", 0f));
		// A worse rank is paid its placing but not saved; a faster time is a record.
		Assert.Equal(80 + 100 + 10, Result(2, 70f));
		Assert.Equal(1, CommonUtil.GetDataInt("Season0Level0Rank", 0));
		Assert.Equal(70f, CommonUtil.GetDataFloat("Season0Level0RecordTime", 0f));
		Assert.True(RaceScene.Over.successGO.activeSelf);
		Assert.False(RaceScene.Over.failGO.activeSelf);

		// 4th: no placing, the fail chain.
		Assert.Equal(10, Result(4, 95f));
		Assert.True(RaceScene.Over.failGO.activeSelf);
		Assert.False(RaceScene.Over.successGO.activeSelf);
		Assert.True(GameData.selectedLevel.isFail);
		Assert.True(EngineHost.RunUntil(() => RaceScene.Over.backButton.activeSelf, 300));
		Assert.False(RaceScene.Over.rankStars[0].activeSelf);
	}

	[Fact]
	public void FenceRankComesFromTheTimeAgainstPositionTimes()
	{
		Menu(LevelType.Fence, 4, 1);
		RaceScene.Launch();
		Assert.True(RaceScene.Objects.obstacle.activeSelf);
		// Finish the lap at 72.4 s: wait, then ride the 2200 units from the grid at 20 a frame.
		EngineHost.RunUntil(() => RaceScene.Manager.time >= 72.4f - 2200f / 20f * EngineHost.Step - 0.001f);
		Assert.True(RaceScene.RideUntil(RaceScene.Player, 20f, () => RaceScene.Manager.finishChecked, 200));
		Assert.InRange(GameData.selectedLevel.OverTime, 72.3f, 72.5f);
		// 72.4 s is above the first position time (60) and within the second (75), giving rank 2.
		Assert.Equal(2, GameData.selectedLevel.OverRank);
		Assert.Equal(2, CommonUtil.GetDataInt("Season0Level0Rank", 0));

		// The rank ignores Result's rank argument: up to 60 s is 1st, up to 75 s is 2nd, up to 90
		// s is 3rd, and past 90 s is 4th; 0.02 s over a limit drops one place.
		float[] times = { 60f, 60.02f, 75f, 90f, 90.02f };
		int[] ranks = { 1, 2, 2, 3, 4 };
		for (int i = 0; i < times.Length; i++)
		{
			Result(1, times[i]);
			Assert.Equal(ranks[i], GameData.selectedLevel.OverRank);
		}
	}

	[Fact]
	public void KnockoutEliminatesTheLastEveryThirtySecondsUntilThePlayerIsAlone()
	{
		Menu(LevelType.Knockout, 6, 99);
		RaceScene.Launch();
		Assert.True(RaceScene.Objects.eliminate.activeSelf);
		Assert.False(RaceScene.Lap.gameObject.activeSelf);
		// The player starts at -50 x 6 = -300; 3 x 100 units bring it to the start line, ahead of
		// every AI on the grid, hence standing 1.
		RaceScene.Ride(RaceScene.Player, 100f, 3);
		EngineHost.Frames(2);
		Assert.Equal(1, RaceScene.Manager.standing);
		Assert.Equal("预热", RaceScene.Info.onlyTimeLabel.text);

		EngineHost.RunUntil(() => !GameData.selectedLevel.isPrewarm);
		float warmedUp = Time.time;
		Assert.Equal(6, GameData.selectedLevel.CurrentPlayerCount);
		// Taken while the AIs are still in grid order: [4] is the rearmost and [3] the one ahead
		// of it.
		MotorInputAi last = RaceScene.Ais()[4], next = RaceScene.Ais()[3];
		EngineHost.RunUntil(() => GameData.selectedLevel.CurrentPlayerCount == 5);
		Assert.InRange(Time.time - warmedUp, 29.9f, 30.1f);
		Assert.True(last.isEliminated);
		Assert.True(RaceScene.Info.eliminateTip.activeSelf);
		Assert.Equal("第六名", RaceScene.Info.eliminateTipCountLabel.text);
		Assert.Equal("淘汰", RaceScene.Info.eliminateTipLabel.text);
		Assert.False(next.isEliminated);
		// 150 frames after its elimination, the eliminated bike is deactivated.
		EngineHost.Frames(150);
		Assert.False(last.gameObject.activeSelf);
		EngineHost.RunUntil(() => GameData.selectedLevel.CurrentPlayerCount == 4);
		Assert.True(next.isEliminated);

		Assert.True(EngineHost.RunUntil(() => MenuRootController.instance.currentType() == MenuType.OVER, 7000));
		// Five eliminations, one every 30 s after the warm-up, leave the player alone after 150 s.
		Assert.InRange(Time.time - warmedUp, 149.9f, 150.1f);
		Assert.Equal(1, GameData.selectedLevel.OverRank);
		Assert.Equal(1, CommonUtil.GetDataInt("Season0Level0Rank", 0));
		Assert.Equal(RaceScene.Manager.finishTime, CommonUtil.GetDataFloat("Season0Level0RecordTime", 0f));
	}

	[Fact]
	public void KnockoutPlayerEliminatedEndsTheRaceAtThatPlace()
	{
		Menu(LevelType.Knockout, 6, 99);
		RaceScene.Launch();
		EngineHost.Frame();
		// Without riding, the player stays at the back of the grid in 6th, so it is the first
		// eliminated.
		Assert.Equal(6, RaceScene.Manager.standing);
		Assert.True(EngineHost.RunUntil(() => MenuRootController.instance.currentType() == MenuType.OVER, 3500));
		Assert.True(GameStaticData.inputPlayer.isEliminated);
		Assert.Equal(6, GameData.selectedLevel.OverRank);
		// Six riders in all, so the player is eliminated at place 6, and no record time is saved.
		Assert.Equal(6, EliminateRank.Instance().GetTotalPlayer() + 1);
		Assert.True(RaceScene.Over.failGO.activeSelf);
		Assert.Equal(0f, CommonUtil.GetDataFloat("Season0Level0RecordTime", 0f));
	}

	[Fact]
	public void HudShowsTimeLapRankSpeedNitroAndLapSigns()
	{
		Menu(LevelType.Classic, 4, 2);
		RaceScene.Launch();
		RaceInfoShow hud = RaceScene.Info;
		Assert.Equal(MenuType.PLAY, MenuRootController.instance.currentType());
		Assert.Equal(" / 2 圈", hud.lapInfoLabel.text);
		// The player starts behind all three AIs, so rank 4 of 4.
		Assert.Equal("4", hud.rankLabel.text);
		Assert.Equal(" / 4 排名", hud.rankInfoLabel.text);

		// 60 frames of 4 units move the player from -200 to 40, past the start line and ahead of
		// the AIs.
		RaceScene.Ride(RaceScene.Player, 4f, 60);
		Assert.Equal("1", hud.rankLabel.text);
		Assert.Equal("700", hud.speedLabel.text);
		Assert.Equal(20f, GameData.selectedLevel.CurrentNitrogenCount);
		// A nitro count of 20 reads as 0.2 on the single slider.
		Assert.Equal(0.2f, hud.nitrogenSingleSlider.value, 2);
		Vector3 player = RaceScene.Player.transform.position;
		Assert.Equal(new Vector2(player.x, player.z), new Vector2(RaceScene.Minimap.transform.position.x, RaceScene.Minimap.transform.position.z));
		Assert.False(RaceScene.Lap.lap.activeSelf);
		string time = CommonUtil.GetFormatTime(GameData.selectedLevel.CurrentTime);
		Assert.Matches(@"^00:0\d\.\d{3}$", time);
		// The time label is checked one frame after the time is read, when the HUD has shown it.
		EngineHost.Frame();
		Assert.Equal(time, hud.timeWithLapLabel.text);

		// Near the end of lap 1 the sign shows lap 2; on lap 2 (the last) the tip and the end sign.
		float laps = RaceScene.Kit.RaceLaps * RaceScene.Kit.RaceLength;
		Assert.True(RaceScene.RideUntil(RaceScene.Player, 50f, () => laps - GameStaticData.playerDetail.RacerDistance > 1800f, 100));
		EngineHost.Frames(5);
		Assert.True(RaceScene.Lap.lap.activeSelf && RaceScene.Lap.num2.activeSelf);
		Assert.True(RaceScene.RideUntil(RaceScene.Player, 50f, () => RaceScene.Manager.lapNow == 2, 10));
		EngineHost.Frame();
		// On lap 2, the last of two, the lap label reads 2 and the last-lap tip is shown.
		Assert.Equal("2", hud.lapLabel.text);
		Assert.Equal("最后一圈", hud.lapTipLabel.text);
		Assert.True(hud.lapTipLabel.gameObject.activeSelf);
		RaceScene.Ride(RaceScene.Player, 50f, 2);
		EngineHost.Frames(5);
		// Riding on in the last lap brings up the end sign in place of the lap-2 number.
		Assert.True(RaceScene.Lap.end.activeSelf);
		Assert.False(RaceScene.Lap.num2.activeSelf);
	}
}
