using System;
using UnityEngine;
using Xunit;

/// <summary>The tutorial race's help steps, and the menus after a race (next level, missions, promo).</summary>
public class RaceGuideTests : RaceTest
{
	static readonly GuideType[] Steps = { GuideType.TURN_LEFT, GuideType.PRESS_NITRO, GuideType.PRESS_BRAKE, GuideType.ATTACK, GuideType.SHOOT_MISSILE, GuideType.FINISH };
	static GuideLevel guideLevel;
	static GuideShowController guides;
	static HelpTrigger[] triggers;

	/// <summary>The tutorial's menu parts: GuideLevel on the race level, and the guide root with one guide per step.</summary>
	static void GuideMenus()
	{
		GameObject ui = GameObject.Find("UI Root");
		guideLevel = Scenes.Child<GuideLevel>(ui, "GuideLevel");
		guideLevel.menuController = GameObject.Find("MenuRoot").GetComponent<MenuRootController>();
		guideLevel.dialogController = GameObject.Find("DialogRoot").GetComponent<DialogRootController>();
		guideLevel.guideLevel = RaceScene.Level;
		guideLevel.guideMotor = RaceScene.StartButton.motorController.Motors[0].GetComponent<MotorData>();
		guideLevel.guideWeapon = RaceScene.Weapons.weapons[0];
		GameObject.Find("PlayExeMessage").GetComponent<PlayExeMessage>().guideLevel = guideLevel;
		guides = Scenes.Child<GuideShowController>(ui, "GuideRoot");
		guides.NGUICamera = GameObject.Find("Camera").GetComponent<UICamera>();
		guides.Guides = new GuideContainer[Steps.Length];
		guides.GuideChilds = new GameObject[Steps.Length];
		for (int i = 0; i < Steps.Length; i++)
		{
			guides.GuideChilds[i] = Scenes.Child(guides.gameObject, "Guide" + Steps[i]);
			guides.Guides[i] = new GuideContainer { type = Steps[i], GuideItems = new[] { guides.GuideChilds[i] }, ShowItems = new GameObject[0], HideItems = new GameObject[0] };
		}
		Fill(guides.gameObject.AddComponent<GuideExeMessage>()).guideController = guides;
	}

	/// <summary>The tutorial track's parts: a HelpTrigger per step, the help camera effect, the screen fade and the missile.</summary>
	static void GuideScene()
	{
		MotorCamera camera = UnityEngine.Object.FindObjectOfType<LoadingManager>().plugins[1].GetComponent<MotorCamera>();
		camera.luminaceInHelp = Scenes.Child<SimpleLuminance>(camera.gameObject, "HelpLuminance");
		new GameObject("ScreenFade").AddComponent<ScreenFade>().mat = new Material((Shader)null);
		triggers = new HelpTrigger[Steps.Length];
		for (int i = 0; i < Steps.Length; i++)
		{
			triggers[i] = new GameObject("Help" + Steps[i]).AddComponent<HelpTrigger>();
			triggers[i].guideType = Steps[i];
		}
		triggers[3].attackPos = Scenes.Child(triggers[3].gameObject, "AttackPos").transform;
		triggers[3].attackPos.position = new Vector3(0f, 0f, 300f);
		triggers[3].attackPosVelocity = Vector3.forward * 20f;
		MotorInputPlayer player = Array.Find(RaceScene.Manager.GetComponent<MotorInfoContainner>().playerMotors, b => b != null).GetComponent<MotorInputPlayer>();
		player.missile = Scenes.Child<MissleParent>(player.transform.parent.gameObject, "Missile").gameObject;
		player.missileStartPoint = new[] { player.transform };
	}

	/// <summary>Rides on a little and into the step's trigger, as physics would.</summary>
	static void Enter(int step)
	{
		RaceScene.Ride(Bike, 10f, 10);
		triggers[step].SendMessage("OnTriggerEnter", Body(Bike));
	}

	[Fact]
	public void TutorialStepsPauseUntilTheirControlAndTheFinishPaysOnce()
	{
		CommonUtil.SetDataBool("isNeedMenuGuide", false);
		CommonUtil.SetDataInt("GoldCount", 10);
		Race(LevelType.Guide, 2, GuideMenus, GuideScene, false);
		guideLevel.StartGuide();
		Assert.True(EngineHost.RunUntil(() => RaceScene.Playing, 2000));
		Assert.Equal(MenuType.PLAY, Top);
		GameObject hud = RaceScene.Info.gameObject;
		GameObject nitro = Button<NitrogenButton>(hud), brake = Button<BrakeButton>(hud);
		GameObject weapon = Button<UseWeaponButton>(hud, b => b.iconUI = b.gameObject.AddComponent<UISprite>());
		UseMissileButton missile = Button<UseMissileButton>(hud, b => Fill(b)).GetComponent<UseMissileButton>();
		// The missile is off until its step.
		Tap(missile.gameObject);
		Assert.True(missile.uiButton.isEnabled);
		// With no prompt showing, a control's press leaves the race clock running on.
		EngineHost.Frames(50);
		string time = CommonUtil.GetFormatTime(GameData.selectedLevel.CurrentTime);
		EngineHost.Frame();
		Assert.Equal(time, RaceScene.Info.timeWithLapLabel.text);
		float running = RaceScene.Manager.time;
		brake.SendMessage("OnPress", true);
		brake.SendMessage("OnPress", false);
		EngineHost.Frame();
		Assert.InRange(RaceScene.Manager.time - running, 0.01f, 0.05f);

		// Each step: the control it asks for (TURN_LEFT goes on by the guide's own tap) and what that control did.
		Action[] use = {
			() => GuideExeMessage.instance.CloseGuide(),
			() => nitro.SendMessage("OnPress", true),
			() => brake.SendMessage("OnPress", true),
			() => Tap(weapon),
			() => Tap(missile.gameObject) };
		Func<bool>[] used = {
			() => true,
			() => Player.Nitro,
			() => Player.Brake,
			() => HelpTrigger.freezeTurn && Player.fsm.currentState() == MotorFSM.State.Attack,
			() => !missile.uiButton.isEnabled && UnityEngine.Object.FindObjectsOfType<MissleParent>().Length == 1 };
		for (int i = 0; i < use.Length; i++)
		{
			Enter(i);
			float at = RaceScene.Manager.time;
			Assert.Equal(Steps[i], guides.CurrentType());
			Assert.True(guides.GuideChilds[i].activeSelf);
			Assert.True(GameStaticData.pauseController.activatePause && GameData.isShowDialog && GameStaticData.motorCamera.luminaceInHelp.enabled);
			Assert.False(triggers[i].gameObject.activeSelf);
			EngineHost.Frames(50);
			use[i]();
			Assert.Equal(GuideType.NONE, guides.CurrentType());
			Assert.False(GameStaticData.pauseController.activatePause || GameData.isShowDialog || GameStaticData.motorCamera.luminaceInHelp.enabled);
			EngineHost.Frame();
			Assert.True(used[i]());
			Assert.InRange(RaceScene.Manager.time - at, 0f, 0.05f);
			nitro.SendMessage("OnPress", false);
			brake.SendMessage("OnPress", false);
			if (Steps[i] != GuideType.ATTACK) continue;
			// The attack step puts the rider at its mark at half speed, and steering stays frozen 1 s after.
			Assert.Equal(new Vector3(0f, 0f, 300f), Bike.transform.position);
			Assert.Equal(0.5f, Time.timeScale);
			EngineHost.Frames(98);
			Assert.True(HelpTrigger.freezeTurn);
			EngineHost.Frame();
			Assert.False(HelpTrigger.freezeTurn);
			Assert.Equal(1f, Time.timeScale);
		}

		Enter(5);
		Assert.Equal(RaceState.Finished, RaceScene.Manager.raceState);
		Assert.Equal(GuideType.FINISH, guides.CurrentType());
		Assert.Equal(510, CommonUtil.GetDataInt("GoldCount", 0));
		Assert.Equal(50, CommonUtil.GetDataInt("DiamondCount", 0));
		Assert.True(GuideExeMessage.instance.Reward.activeSelf);
		// Back to the menu; the tutorial played again pays nothing.
		GuideExeMessage.instance.CloseGuide();
		EngineHost.Frames(5);
		Assert.Equal(MenuType.MAIN, Top);
		Assert.False(GameData.isInGuideScene);
		guideLevel.StartGuide();
		Assert.True(EngineHost.RunUntil(() => RaceScene.Playing, 2000));
		Enter(5);
		Assert.Equal(GuideType.FINISH, guides.CurrentType());
		Assert.Equal(510, CommonUtil.GetDataInt("GoldCount", 0));
		Assert.False(GuideExeMessage.instance.Reward.activeSelf);
	}

	static GameObject MenuOf(MenuType type)
	{
		return Array.Find(MenuRootController.instance.Menus, m => m.type == type).menuItems[0];
	}

	[Fact]
	public void NextLevelButtonOpensTheNextLevelsInfoAndIsHiddenAfterTheLast()
	{
		CommonUtil.SetDataBool("isNeedUpdateGuide", false);
		LevelData next = null;
		Race(menus: () =>
		{
			AddMenus(MenuType.LEVEL, MenuType.LEVEL_INFO);
			// The season page the LEVEL menu scrolls to, holding the race's level and the next.
			SeasonShowController show = RaceScene.Over.seasonController;
			show.springPanel = Scenes.Child<SpringPanel>(show.gameObject, "ScrollView");
			next = Scenes.Child<LevelData>(show.seasonDatas[0].gameObject, "Level1");
			next.levelIndex = 1;
			show.seasonDatas[0].levelDatas = new[] { RaceScene.Level, next };
			RaceScene.Over.nextButton.AddComponent<NextLevelButton>();
		});
		Assert.True(RaceScene.RideUntil(Bike, 100f, () => Top == MenuType.OVER, 100));
		Assert.True(EngineHost.RunUntil(() => RaceScene.Over.nextButton.activeSelf, 200));
		Tap(RaceScene.Over.nextButton);
		EngineHost.Frames(5);
		Assert.Equal(MenuType.LEVEL_INFO, Top);
		Assert.Same(next, RaceScene.Over.seasonController.SelectedLevel());
		MenuRootController.instance.BackMenu();
		Assert.Equal(MenuType.LEVEL, Top);

		// After the last level (season 5, level 5) the result has no next button.
		RaceScene.Over.seasonController.seasonIndex = RaceScene.Over.seasonController.levelIndex = 5;
		RaceScene.Over.ShowButton();
		Assert.False(RaceScene.Over.nextButton.activeSelf);
	}

	[Fact]
	public void AfterARaceTheMissionMenuShowsWhenOneIsDoneAndThePromoAfterAFailure()
	{
		CommonUtil.SetDataBool("isNeedUpdateGuide", false);
		Race(menus: () => { AddMenus(MenuType.PAUSE, MenuType.LEVEL, MenuType.MISSION, MenuType.GARAGE); AddDialog(DialogType.MotorPromo); });
		GameObject back = Button<BackMainButton>(MenuOf(MenuType.PAUSE));
		GameData.motorHandselIndex = 1;
		GameData.motorDatas[1].isLock = true;
		Func<MenuType> leave = () =>
		{
			if (!RaceScene.Playing) RaceScene.Launch();
			PlayExeMessage.instance.PauseGame();
			// A roll of at least 0.6, which the promo needs.
			UnityEngine.Random.seed = 139616;
			Tap(back);
			EngineHost.Frames(5);
			return Top;
		};
		// A won race (no promo) with today's coins done: the missions show over the levels.
		MissionDataCollector.dailyCoinGetCount = 1000;
		GameData.selectedLevel.isFail = false;
		Assert.Equal(MenuType.MISSION, leave());
		Assert.Null(MotorPromoDialog.motorData);
		MenuRootController.instance.BackMenu();
		Assert.Equal(MenuType.LEVEL, Top);
		// A race left unfinished fails: the gift bike's promo shows over them.
		MissionDataCollector.dailyCoinGetCount = 0;
		Assert.Equal(MenuType.GARAGE, leave());
		Assert.Equal(1, MotorPromoDialog.motorData.motorIndex);
	}
}
