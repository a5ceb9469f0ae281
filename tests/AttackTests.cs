/*
 * Drives race scenarios and a bare state machine through the game's combat and recovery code, and
 * asserts on riders, saved counters, UI objects and time scale. Each race test builds a scene with
 * Race, optionally patching components in its callbacks before they start. It then moves riders
 * with Drive or by writing positions directly, and advances time with EngineHost frames. Input
 * reaches components as taps on UI buttons or as messages such as OnTriggerEnter and
 * OnCollisionEnter sent straight to the receiver, so no check depends on physics bringing
 * colliders together.
 */
using UnityEngine;
using Xunit;

/// <summary>Attacks (weapon, missile, AI riders), crash, respawn and reset.</summary>
public class AttackTests : RaceTest
{
	/// <summary>Taps the missile button; the missile it launched, if any.</summary>
	static GameObject Fire(GameObject button)
	{
		// The snapshot is taken before the tap so a missile still flying from an earlier shot is
		// not mistaken for the new one; a tap that launches nothing therefore returns null.
		MissleParent[] before = Object.FindObjectsOfType<MissleParent>();
		Tap(button);
		MissleParent fired = System.Array.Find(Object.FindObjectsOfType<MissleParent>(), m => System.Array.IndexOf(before, m) < 0);
		return fired == null ? null : fired.gameObject;
	}

	[Fact]
	public void WeaponHitCrashesARivalUnlessItMissesOrAShieldTakesIt()
	{
		Race();
		// The button gets a UISprite as its icon so the chosen weapon's sprite name can be read
		// back; the boots icon is expected here.
		GameObject use = Button<UseWeaponButton>(RaceScene.Info.gameObject, b => b.iconUI = b.gameObject.AddComponent<UISprite>());
		Assert.Equal("Icon_Weapon_Boots_Small", use.GetComponent<UISprite>().spriteName);
		// At standstill the tap starts no swing and the player stays in Stand.
		Drive(Bike, 0f, 3);
		Tap(use);
		Assert.Equal(MotorFSM.State.Stand, Player.fsm.currentState());
		Drive(Bike, 50f, 3);
		// The swing goes to the side of the nearest rider within reach: here the left.
		Player.attackSetting.attackLayer = 1;
		// The first AI rider is put 5 units to the bike's left, so the swing should use the
		// left-foot weapon.
		MotorInputAi ai = RaceScene.Ais()[0];
		ai.transform.position = Bike.transform.position - Bike.transform.right * 5f;
		Tap(use);
		Assert.Equal(MotorFSM.State.Attack, Player.fsm.currentState());
		WeaponObjects weapons = Player.playerSkin.player.weaponObjects;
		Assert.True(weapons.leftFoot.activeSelf);
		Collider weapon = weapons.leftFoot.GetComponent<Collider>();
		// The weapon's collider starts disabled even though its object is shown.
		Assert.False(weapon.enabled);
		// Put away and shown again within 0.2 s: the collider waits 0.2 s from the new showing.
		EngineHost.Frames(5);
		weapons.leftFoot.SetActive(false);
		weapons.leftFoot.SetActive(true);
		// Frames are 0.02 s each (99 frames make 1.98 s in the missile test), so 0.2 s is 10
		// frames: 6 frames after the reshowing (0.12 s) the collider is still off, and 11 frames
		// (0.22 s) after it, it is on, although 16 frames have passed since the first showing.
		EngineHost.Frames(6);
		Assert.False(weapon.enabled);
		EngineHost.Frames(5);
		Assert.True(weapon.enabled);

		Drive(ai.gameObject, 50f, 1);
		// Nitro starts at 10 so the knockout bonus shows as the change to 40.
		Control.NitroPower = 10f;
		GameData.selectedMotor.CurrentMissRate = 0f;
		// With CurrentMissRate at 0 this hit leaves the rival uncrashed.
		ai.SendMessage("OnTriggerEnter", weapon);
		Assert.False(ai.isCrash);
		GameData.selectedMotor.CurrentMissRate = 1f;
		// With CurrentMissRate at 1 and a shield up, the hit is spent on the shield, which is
		// cleared, and the rival does not crash.
		ai.isShield = true;
		ai.SendMessage("OnTriggerEnter", weapon);
		Assert.False(ai.isCrash || ai.isShield);
		// The same hit with no shield crashes the rival, counts one knockout, adds 30 nitro (10 to
		// 40) and slows time to 0.3.
		ai.SendMessage("OnTriggerEnter", weapon);
		Assert.True(ai.isCrash);
		Assert.Equal(1, GameData.selectedLevel.KnockedCount);
		Assert.Equal(40f, Control.NitroPower);
		Assert.Equal(0.3f, Time.timeScale);
		// Slow motion steps back up in two stages, 0.3 to 0.6 and then to 1, each within 100
		// frames.
		EngineHost.RunUntil(() => Time.timeScale != 0.3f, 100);
		Assert.Equal(0.6f, Time.timeScale);
		Assert.True(EngineHost.RunUntil(() => Time.timeScale == 1f, 100));
		// The swing is over: the weapon is put away.
		Assert.Equal(MotorFSM.State.Drive, Player.fsm.currentState());
		Assert.False(weapon.gameObject.activeSelf);
	}

	[Fact]
	public void MissileSpendsStockThenDiamondsThenOffersTheSpreeAndCrashesTheRiderItReaches()
	{
		// Two missiles in stock and 25 diamonds. Once stock runs out each shot costs 10 diamonds,
		// so 25 becomes 15 and then 5, and at 5 a shot fails and opens the MissileSpree dialog
		// that the menus callback registers.
		CommonUtil.SetDataInt("Prop6Count", 2);
		CommonUtil.SetDataInt("DiamondCount", 25);
		Race(menus: () => AddDialog(DialogType.MissileSpree), scene: () =>
		{
			// Picks the player bike for the selected motor type and wires its missile prefab, a
			// trigger collider on the missile head, the explosion effect and one launch point. The
			// launch point is one unit above the bike, which the launch position check below
			// relies on.
			MotorInputPlayer player = RaceScene.Manager.GetComponent<MotorInfoContainner>().playerMotors[ChooseMotorFromType.Choose(GameData.selectedMotor.motorType)].GetComponent<MotorInputPlayer>();
			GameObject prefabs = player.transform.parent.gameObject;
			player.missile = Scenes.Child<MissleParent>(prefabs, "Missile").gameObject;
			MissileChild head = Scenes.Child<MissileChild>(player.missile, "Head");
			head.gameObject.AddComponent<SphereCollider>().isTrigger = true;
			head.explosionEffect = Scenes.Child(prefabs, "Explosion");
			player.missileStartPoint = new[] { Scenes.Child(player.gameObject, "MissileStart").transform };
			player.missileStartPoint[0].localPosition = Vector3.up;
		});
		// Every widget the button reads is filled in before it starts; after one frame its label
		// shows the stock of 2.
		UseMissileButton use = Button<UseMissileButton>(RaceScene.Info.gameObject, b =>
		{
			b.dialogController = DialogRootController.instance;
			b.missileCountLabel = Scenes.Child<UILabel>(b.gameObject, "Count");
			b.cdTag = Scenes.Child<UISprite>(b.gameObject, "CD");
			b.uiButton = b.gameObject.AddComponent<UIButton>();
			b.buyTip = Scenes.Child(b.gameObject, "BuyTip");
			b.countInfo = Scenes.Child(b.gameObject, "CountInfo");
		}).GetComponent<UseMissileButton>();
		EngineHost.Frame();
		Assert.Equal("2", use.missileCountLabel.text);
		MotorInputAi ai = RaceScene.Ais()[0];
		Drive(ai.gameObject, 50f, 3);

		// The first shot takes one missile from stock and disables the button, so the next tap
		// spends nothing.
		GameObject missile = Fire(use.gameObject);
		Assert.Equal(1, CommonUtil.GetDataInt("Prop6Count", 0));
		Assert.NotNull(missile);
		Assert.False(use.uiButton.isEnabled);
		Tap(use.gameObject);
		Assert.Equal(1, CommonUtil.GetDataInt("Prop6Count", 0));
		// Along the track from the player to the rider ahead.
		Assert.Equal(Bike.transform.position + Vector3.up, missile.transform.position);
		// The missile closes to within 5 units of the rival in 100 frames. The hit is then sent to
		// the head directly with the rival's body collider. After that the missile removes itself
		// and the button comes back, each within 250 frames.
		Assert.True(EngineHost.RunUntil(() => Vector3.Distance(missile.transform.position, ai.transform.position) < 5f, 100));
		missile.GetComponentInChildren<MissileChild>().SendMessage("OnTriggerEnter", Body(ai.gameObject));
		Assert.True(ai.isCrash);
		Assert.True(EngineHost.RunUntil(() => missile == null, 250));
		Assert.True(EngineHost.RunUntil(() => use.uiButton.isEnabled, 250));

		// The second shot uses the last missile in stock.
		Fire(use.gameObject);
		Assert.Equal(0, CommonUtil.GetDataInt("Prop6Count", -1));
		// The 2 s cooldown: a tap at 1.98 s is ignored, one at 2 s fires.
		EngineHost.Frames(99);
		Assert.Null(Fire(use.gameObject));
		// The frame that completes the 2 s cooldown also shows the buy tip, because stock is now
		// empty, and the next shot is paid for with 10 diamonds (25 to 15).
		EngineHost.Frame();
		Assert.True(use.buyTip.activeSelf);
		Assert.NotNull(Fire(use.gameObject));
		Assert.Equal(15, CommonUtil.GetDataInt("DiamondCount", 0));
		EngineHost.RunUntil(() => use.uiButton.isEnabled, 250);
		// A second paid shot leaves 5 diamonds.
		Fire(use.gameObject);
		EngineHost.RunUntil(() => use.uiButton.isEnabled, 250);
		Assert.Equal(5, GameData.diamondCount);
		// 5 diamonds are less than one shot, so nothing is launched, nothing is charged and the
		// spree dialog is opened.
		Assert.Null(Fire(use.gameObject));
		Assert.Equal(5, CommonUtil.GetDataInt("DiamondCount", 0));
		Assert.Equal(DialogType.MissileSpree, DialogRootController.instance.CurrentType());
	}

	[Fact]
	public void StateMachineAllowsOnlyItsTransitions()
	{
		MotorFSM fsm = new MotorFSM();
		string log = "";
		// Only these three hooks are logged. The leave hooks fire when Attack gives way to Hurt
		// and Hurt gives way to Drive; the crash hook fires when Drive goes to Crash.
		fsm.OnAttackLeave += o => log += "attack-leave ";
		fsm.OnHurtLeave += o => log += "hurt-leave ";
		fsm.OnCrashEnter += o => log += "crash ";
		MotorFSM.Event[] events = {
			MotorFSM.Event.CRASH, MotorFSM.Event.ATTACK, MotorFSM.Event.START_DRIVE, MotorFSM.Event.ATTACK, MotorFSM.Event.HURT,
			MotorFSM.Event.END_HURT, MotorFSM.Event.ARRIVE_HIGH_SPEED, MotorFSM.Event.STOP, MotorFSM.Event.SPEED_DOWN,
			MotorFSM.Event.START_FLY, MotorFSM.Event.CRASH, MotorFSM.Event.END_FLY, MotorFSM.Event.CRASH,
			MotorFSM.Event.MANUAL_RESET, MotorFSM.Event.START_DRIVE, MotorFSM.Event.AUTO_RESET, MotorFSM.Event.WEEDOUT, MotorFSM.Event.AUTO_RESET };
		MotorFSM.State[] states = {
			MotorFSM.State.Stand, MotorFSM.State.Stand, MotorFSM.State.Drive, MotorFSM.State.Attack, MotorFSM.State.Hurt,
			MotorFSM.State.Drive, MotorFSM.State.Drive_HighSpeed, MotorFSM.State.Drive_HighSpeed, MotorFSM.State.Drive,
			MotorFSM.State.Fly, MotorFSM.State.Fly, MotorFSM.State.Drive, MotorFSM.State.Crash,
			MotorFSM.State.Crash, MotorFSM.State.Crash, MotorFSM.State.Stand, MotorFSM.State.Stand, MotorFSM.State.Stand };
		// Each event is applied to a fresh machine in turn and the state checked after it. Ignored
		// events keep the state: CRASH and ATTACK in Stand, STOP in Drive_HighSpeed, CRASH in Fly,
		// MANUAL_RESET and START_DRIVE in Crash, and WEEDOUT and AUTO_RESET in Stand.
		for (int i = 0; i < events.Length; i++)
		{
			fsm.processEvent(events[i]);
			Assert.Equal(states[i], fsm.currentState());
		}
		Assert.Equal("attack-leave hurt-leave crash ", log);
		// lastState reports Crash, the state left by AUTO_RESET, and not Stand, even though two
		// ignored events came after it.
		Assert.Equal(MotorFSM.State.Crash, fsm.lastState());
		// From Crash, WEEDOUT enters Weedout, and unlike Crash, AUTO_RESET does not leave it.
		fsm.SetCurrentState(MotorFSM.State.Crash);
		fsm.processEvent(MotorFSM.Event.WEEDOUT);
		fsm.processEvent(MotorFSM.Event.AUTO_RESET);
		Assert.Equal(MotorFSM.State.Weedout, fsm.currentState());
	}

	[Fact]
	public void AiRidersSteerToTheWaypointsChangeSetsByPlaceAndAttackAtRandom()
	{
		Race(scene: () =>
		{
			// The Easy attribute sets get distinct torques 1, 2 and 3 so the active set can be
			// read from ai.control.torque; attackNear 1 is set on the near set only.
			AIMotorAttributeAll easy = RaceScene.Manager.GetComponent<MotorInfoContainner>().aiLevelPrefab[(int)AILevel.Easy];
			easy.beforePlayerAttribute.speedTorque = 1f;
			easy.afterPlayerAttribute.speedTorque = 2f;
			easy.nearPlayerAttribute.speedTorque = 3f;
			easy.nearPlayerAttribute.attackNear = 1f;
		});
		MotorInputAi ai = RaceScene.Ais()[0];
		EngineHost.Frames(2);
		// At the start the set with torque 1 is active.
		Assert.Equal(1f, ai.control.torque);
		// At x -10 and far back on z the torque-2 set applies, and the rider steers right
		// (positive Horizontal), toward larger x.
		ai.transform.position = new Vector3(-10f, 0f, -250f);
		Drive(ai.gameObject, 50f, 3);
		Assert.Equal(2f, ai.control.torque);
		Assert.True(ai.Horizontal > 0f);
		// Two units beside the player the torque-3 set applies and the rider enters Attack within
		// 120 frames.
		ai.transform.position = Bike.transform.position + new Vector3(2f, 0f, 0f);
		Assert.True(EngineHost.RunUntil(() => ai.fsm.currentState() == MotorFSM.State.Attack, 120));
		Assert.Equal(3f, ai.control.torque);

		// A blocker ahead on the obstacle layer: it steers to the freer side, away from a wall on its right.
		ai.obstacleLayer = 1 << 8;
		// Two 4-unit boxes stand 10 units ahead, one straight on and one turned 40 degrees to the
		// rider's right, on layer 8, the only layer in obstacleLayer.
		foreach (float angle in new[] { 0f, 40f })
		{
			GameObject wall = new GameObject("Wall") { layer = 8 };
			wall.AddComponent<BoxCollider>().size = Vector3.one * 4f;
			wall.transform.position = ai.transform.position + Quaternion.Euler(0f, angle, 0f) * ai.transform.forward * 10f;
		}
		EngineHost.Frame();
		// Horizontal is read on a frame whose count is a multiple of three; the expected value is
		// full left.
		EngineHost.RunUntil(() => Time.frameCount % 3 == 0);
		Assert.Equal(-1f, ai.Horizontal);
	}

	[Fact]
	public void CrashedRiderRespawnsAtTheClosestPointBlinkingAndResetWaitsForIt()
	{
		Race();
		GameObject obstacle = new GameObject("Wall") { tag = "ObstacleCrash" };
		obstacle.AddComponent<BoxCollider>();
		Drive(Bike, 100f, 3);
		// The bike is moved 20 units in x so the crash point can be told apart from the respawn
		// point at x 0.
		Bike.transform.position += new Vector3(20f, 0f, 0f);
		Vector3 at = Bike.transform.position;
		// The collision is sent straight to the bike. The crash counts one damage and raises the
		// vibration counter to 1.
		Bike.SendMessage("OnCollisionEnter", new Collision { collider = obstacle.GetComponent<Collider>() });
		Assert.True(Player.isCrash);
		Assert.Equal(1, GameData.selectedLevel.DamageCount);
		Assert.Equal(1, Handheld.vibrations);
		// The reset button and ResetGame are both used during the crash; the checks after 95
		// frames show the bike still crashed and at its crash x.
		Tap(RaceScene.Info.resetButton);
		PlayExeMessage.instance.ResetGame();
		// A camera with no luminance effect follows the crash without an error.
		GameStaticData.motorCamera.luminance = null;
		// Console.Error is captured to catch logged exceptions and restored in finally, so later
		// output goes back to the real stream even if a frame throws.
		System.IO.TextWriter errors = System.Console.Error;
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.Console.SetError(log);
		try { EngineHost.Frames(95); }
		finally { System.Console.SetError(errors); }
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.True(Player.isCrash);
		Assert.Equal(at.x, Bike.transform.position.x, 2);
		// After 103 frames in all the bike is in Stand at x 0, height 2 and its crash z.
		EngineHost.Frames(8);
		Assert.Equal(MotorFSM.State.Stand, Player.fsm.currentState());
		Assert.Equal(new Vector3(0f, 2f, at.z), Bike.transform.position);
		// The renderer's enabled flag differs 5 frames later, which shows blinking, and it is on
		// again after 50 more.
		Renderer body = Bike.GetComponent<Renderer>();
		bool shown = body.enabled;
		EngineHost.Frames(5);
		Assert.NotEqual(shown, body.enabled);
		EngineHost.Frames(50);
		Assert.True(body.enabled);

		// With shock turned off in the settings, a crash no longer vibrates.
		GameData.isShockOpened = false;
		Drive(Bike, 100f, 3);
		Bike.SendMessage("OnCollisionEnter", new Collision { collider = obstacle.GetComponent<Collider>() });
		Assert.True(Player.isCrash);
		// The counter stays at 1 from the first crash.
		Assert.Equal(1, Handheld.vibrations);
	}

	[Fact]
	public void RidingBackwardsShowsWrongWayAndStandingStillTheResetPrompt()
	{
		// With launch false, the race is started by hand from the PROP menu.
		Race(launch: false);
		MenuRootController.instance.ShowMenu(MenuType.PROP);
		EngineHost.Frame();
		Tap(RaceScene.StartButton.gameObject);
		Assert.True(EngineHost.RunUntil(() => Top == MenuType.COUNT_DOWN && GameStaticData.inputPlayer != null, 500));
		EngineHost.Frames(2);
		Vector3 grid = Bike.transform.position;
		// During the countdown the bike is moved 20 units and ResetGame is called; the position is
		// kept, so reset does nothing before play begins.
		Bike.transform.position += Vector3.right * 20f;
		PlayExeMessage.instance.ResetGame();
		EngineHost.Frames(2);
		Assert.Equal(grid.x + 20f, Bike.transform.position.x);
		Assert.True(EngineHost.RunUntil(() => RaceScene.Playing, 500));

		ResetButton reset = RaceScene.Info.resetButton.AddComponent<ResetButton>();
		// Riding forward keeps the reset prompt hidden. Riding backward at -3 for 20 frames shows
		// both the wrong-way tag and the prompt.
		Drive(Bike, 50f, 20);
		Assert.False(reset.gameObject.activeSelf);
		RaceScene.Ride(Bike, -3f, 20);
		Assert.True(RaceScene.Info.wrongWayTag.activeSelf);
		Assert.True(reset.gameObject.activeSelf);
		// The tap puts the bike back at height 2.
		Tap(reset.gameObject);
		EngineHost.Frame();
		Assert.Equal(2f, Bike.transform.position.y);
		// 60 frames standing still clear both; after 50 more (110 in all) the reset prompt returns
		// without the wrong-way tag.
		Drive(Bike, 0f, 60);
		Assert.False(RaceScene.Info.wrongWayTag.activeSelf);
		Assert.False(reset.gameObject.activeSelf);
		Drive(Bike, 0f, 50);
		Assert.True(reset.gameObject.activeSelf);
	}
}
