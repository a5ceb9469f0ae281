/*
 * Runs whole races under the simulated engine host to check how riding works: tilt and turn-button
 * steering, braking into reverse, nitro draining and re-enabling, pickups, boost pads, shields,
 * distance-activated obstacles, air-roll stunts and track-boundary resets. Each test calls Race,
 * which starts the menu, registers and builds the race scene and launches it. The test then moves
 * time forward with Drive, Air or raw engine frames and sends trigger and collision messages by
 * hand. RaceTest is the shared base. It saves the device key and first-run flag before any start,
 * tags and wires every bike while the scene builds, and holds bikes at a chosen speed by forcing
 * the wheels grounded and setting the velocity before each frame.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Riding (tilt, turn buttons, brake, nitro), pickups and track objects.</summary>
public class RideTests : RaceTest
{
	[Fact]
	public void TiltOrTurnButtonsSteerTheFrontWheelLessAtSpeed()
	{
		// Saved before Race so the game starts in button mode. After that the test flips the live
		// GameData flag directly, and the steering follows it from frame to frame.
		CommonUtil.SetDataBool("isButtonMode", true);
		Race();
		WheelCollider front = Wheels(Bike)[0];
		float max = Control.maxSteerAngle;
		GameData.isButtonMode = false;
		// Tilt mode reads the accelerometer's x, so 0.1 is a slight lean to the right.
		Input.acceleration = new Vector3(0.1f, 0f, 0f);
		Drive(Bike, 0f, 3);
		// The curve at 0.1 (0.1495: flat tangents ease it) x (3 + sensitivity 0.5) of the full lock
		// standing, a third of it at 3 x max speed.
		Assert.Equal(0.52325f, Player.Horizontal, 3);
		// Standing still, the steer angle is Horizontal times the full lock.
		Assert.Equal(0.52325f * max, front.steerAngle, 1);
		// The speed here is three times maxSteerAngle; the next assertion expects the angle cut to
		// a third.
		Drive(Bike, 3f * max, 3);
		Assert.Equal(0.52325f * max / 3f, front.steerAngle, 1);

		GameData.isButtonMode = true;
		// Both buttons get their collider and component while inactive, then wake, as Button does.
		GameObject left = Button<TurnLeftButton>(), right = Button<TurnRightButton>();
		left.SendMessage("OnPress", true);
		Drive(Bike, 0f, 3);
		// Left alone gives the full negative lock.
		Assert.Equal(-max, front.steerAngle, 2);
		right.SendMessage("OnPress", true);
		Drive(Bike, 0f, 3);
		// Both held cancel each other, giving zero.
		Assert.Equal(0f, front.steerAngle, 2);
		// Deactivating the right button sends it no release, yet the steering goes back to full
		// left, so a disabled button stops counting as held.
		right.SetActive(false);
		Drive(Bike, 0f, 3);
		Assert.Equal(-max, front.steerAngle, 2);
		left.SendMessage("OnPress", false);
		Drive(Bike, 0f, 3);
		// Releasing left while right is disabled leaves nothing held.
		Assert.Equal(0f, front.steerAngle, 2);
	}

	[Fact]
	public void BrakeReversesWhenStoppedAndNitroDrainsUntilEmpty()
	{
		// One reserve nitro prop, saved before the race; the cap check below depends on it.
		CommonUtil.SetDataInt("Prop1Count", 1);
		CommonUtil.SetDataBool("isButtonMode", true);
		Race();
		MotorControl c = Control;
		WheelCollider[] wheels = Wheels(Bike);
		GameObject brake = Button<BrakeButton>(), nitro = Button<NitrogenButton>();
		brake.SendMessage("OnPress", true);
		Drive(Bike, 0f, 3);
		// The brake gives full reverse input. At a standstill both wheels take the full brake
		// torque and the gear drops to 0.
		Assert.Equal(-1f, Player.Vertical);
		Assert.Equal(c.brakeTorque, wheels[0].brakeTorque);
		Assert.Equal(c.brakeTorque, wheels[1].brakeTorque);
		Assert.Equal(0, c.currentGear);
		brake.SendMessage("OnPress", false);
		// Ten frames after release the bike is back in gear 1, wheel 1 keeps a residual brake
		// torque of 1, and wheel 0 (the steered one) gets drive torque.
		Drive(Bike, 0f, 10);
		Assert.Equal(1, c.currentGear);
		Assert.Equal(1f, wheels[1].brakeTorque);
		Assert.True(wheels[0].motorTorque > 0f);

		// The reserve prop doubles the cap.
		c.NitroPower = 500f;
		// 500 is clamped to 200.
		Assert.Equal(200f, c.NitroPower);
		c.NitroPower = 30f;
		nitro.SendMessage("OnPress", true);
		// Held at speed 10 the boost stays off and torque stays normal; at 50 it engages.
		Drive(Bike, 10f, 5);
		Assert.Equal(c.torque, c.curTorque);
		Drive(Bike, 50f, 51);
		Assert.Equal(c.nitroTorque, c.curTorque);
		// About half of the 30 drains over these 51 frames; the range allows for frame timing.
		Assert.InRange(c.NitroPower, 14.7f, 15.3f);
		Drive(Bike, 50f, 60);
		// Sixty more frames empty the tank, and at 0 the torque falls back even though the button
		// is still held.
		Assert.Equal(0f, c.NitroPower);
		Assert.Equal(c.torque, c.curTorque);
		// Off until refilled above 10.
		c.NitroPower = 8f;
		Drive(Bike, 50f, 3);
		Assert.Equal(c.torque, c.curTorque);
		// 13 is above the threshold of 10, so the still-held button boosts again without a new
		// press.
		c.NitroPower = 13f;
		Drive(Bike, 50f, 3);
		Assert.Equal(c.nitroTorque, c.curTorque);
		nitro.SendMessage("OnPress", false);
		Drive(Bike, 50f, 2);
		Assert.Equal(c.torque, c.curTorque);
		// Negative values clamp to 0.
		c.NitroPower = -5f;
		Assert.Equal(0f, c.NitroPower);
	}

	[Fact]
	public void CoinNitroCanBoostShieldAndDistanceEnable()
	{
		GameObject obstacle = null;
		// The scene callback runs inside the registered scene build, after RaceScene.Build. So the
		// obstacle's DistanceEnable exists before the manager object is created, and both exist
		// before launch.
		Race(scene: () =>
		{
			// A track obstacle starts before the manager does, as scene objects may.
			obstacle = new GameObject("Obstacle") { tag = "ObstacleCrash" };
			obstacle.transform.position = new Vector3(0f, 0f, 50f);
			obstacle.AddComponent<BoxCollider>();
			obstacle.AddComponent<DistanceEnable>();
			new GameObject("DistanceEnable").AddComponent<DistanceEnableManager>();
		});
		Collider body = Body(Bike);
		Drive(Bike, 0f, 10);
		// After 10 frames at rest the manager has switched off the obstacle 50 units ahead.
		Assert.False(obstacle.activeSelf);
		// After 12 frames of riding at 10 the obstacle is active again.
		RaceScene.Ride(Bike, 10f, 12);
		Assert.True(obstacle.activeSelf);
		GameObject shield = new GameObject("Shield");
		// An obstacle entering the shield's trigger hides the shield at once; the obstacle itself
		// goes off within 10 frames.
		shield.AddComponent<ShieldTrigger>().SendMessage("OnTriggerEnter", obstacle.GetComponent<Collider>());
		Assert.False(shield.activeSelf);
		EngineHost.Frames(10);
		Assert.False(obstacle.activeSelf);

		// A coin with a mesh child and a follow effect that starts hidden.
		Coin coin = new GameObject("Coin").AddComponent<Coin>();
		coin.coin = Scenes.Child(coin.gameObject, "Mesh");
		coin.effect = Scenes.Child<FollowTrans>(coin.gameObject, "Effect");
		coin.effect.gameObject.SetActive(false);
		coin.SendMessage("OnTriggerEnter", body);
		// The second touch is a duplicate: the count stays at 1 and the label shows x1.
		coin.SendMessage("OnTriggerEnter", body);
		Assert.False(coin.coin.activeSelf);
		Assert.Equal(1, GameData.selectedLevel.GetCoinCount);
		Assert.Equal("金币 [00FFFF]x1[-]", RaceScene.Info.collectInfoLabel.text);
		Assert.True(RaceScene.Info.collectInfoLabel.gameObject.activeSelf);
		RaceScene.Ride(Bike, 5f, 2);
		// After pickup the effect follows the bike's position.
		Assert.Equal(Bike.transform.position, coin.effect.transform.position);
		// The coins' glow blinks with the time, between 0.1 and 1.
		CoinBlink blink = new GameObject("Blink").AddComponent<CoinBlink>();
		// A material with a null shader is enough to read the tint colour back.
		blink.mat = new Material((Shader)null);
		EngineHost.Frames(20);
		// Worked example: at time 1.2, PingPong(1.2, 0.9) is 0.6, so the alpha is 0.7.
		Assert.Equal(0.1f + Mathf.PingPong(Time.time, 0.9f), blink.mat.GetColor("_TintColor").a, 3);

		NitroCan can = new GameObject("NitroCan").AddComponent<NitroCan>();
		can.gameObject.AddComponent<SphereCollider>();
		can.nitroCan = Scenes.Child(can.gameObject, "Can");
		can.particle = Scenes.Child<FollowTrans>(can.gameObject, "Particle");
		Control.NitroPower = 10f;
		// Picking up the can takes nitro from 10 to 60.
		can.SendMessage("OnTriggerEnter", body);
		Assert.Equal(60f, Control.NitroPower);
		Assert.False(can.nitroCan.activeSelf);
		Assert.False(can.collider.enabled);
		// The can's mesh and collider come back after 51 frames, so it can be collected again.
		EngineHost.Frames(51);
		Assert.True(can.nitroCan.activeSelf && can.collider.enabled);

		AccelerateTrigger boost = new GameObject("Boost").AddComponent<AccelerateTrigger>();
		// The pad forces nitro torque even at speed 5, below the 10 that kept the button's boost
		// off.
		boost.SendMessage("OnTriggerEnter", body);
		Drive(Bike, 5f, 2);
		Assert.Equal(Control.nitroTorque, Control.curTorque);
		boost.SendMessage("OnTriggerExit", body);
		// The boost lasts at least 45 frames past the exit and ends within 10 more.
		Drive(Bike, 5f, 45);
		Assert.Equal(Control.nitroTorque, Control.curTorque);
		Drive(Bike, 5f, 10);
		Assert.Equal(Control.torque, Control.curTorque);

		// A moving obstacle creeps ahead until something stands within 1; with nothing ahead it stays.
		MoveObstacle mover = new GameObject("Mover").AddComponent<MoveObstacle>();
		mover.speed = 0.4f;
		// Both movers are placed far from the track at x 500 and 600, so nothing else stands ahead
		// of them.
		mover.transform.position = new Vector3(500f, 0f, 0f);
		new GameObject("Wall").AddComponent<BoxCollider>().transform.position = new Vector3(500f, 0f, 10f);
		MoveObstacle idle = new GameObject("Idle").AddComponent<MoveObstacle>();
		idle.transform.position = new Vector3(600f, 0f, 0f);
		EngineHost.Frames(50);
		// The wall is a unit box centred at z 10, so its near face is at 9.5. The mover stops at
		// 8.8, within 1 of that face.
		Assert.Equal(8.8f, mover.transform.position.z, 2);
		Assert.Equal(0f, idle.transform.position.z);
	}

	[Fact]
	public void AirRollsCountStuntsAndOutOfBoundsOrSprintWallsStopRiders()
	{
		Race();
		Collider body = Body(Bike);
		AIrRollTrigger spiral = new GameObject("Spiral").AddComponent<AIrRollTrigger>();
		spiral.axis = RollAxis.Y;
		AIrRollTrigger roller = new GameObject("Roller").AddComponent<AIrRollTrigger>();
		roller.axis = RollAxis.Z;
		Control.NitroPower = 0f;
		// In the air at 60 the spiral trigger starts no roll; at 100 below it does.
		Air(Bike, 60f);
		spiral.SendMessage("OnTriggerEnter", body);
		Assert.False(Control.roll);
		Air(Bike, 100f);
		spiral.SendMessage("OnTriggerEnter", body);
		// Twenty frames finish the spiral before the roller starts.
		EngineHost.Frames(20);
		Air(Bike, 100f);
		roller.SendMessage("OnTriggerEnter", body);
		Assert.Equal(RollAxis.Z, Control.rollAxis);
		EngineHost.Frames(20);
		// Each finished roll is counted on its own axis, and together the two take nitro from 0 to
		// 60.
		Assert.Equal(1, GameData.selectedLevel.SpiralCount);
		Assert.Equal(1, GameData.selectedLevel.RollerCount);
		Assert.Equal(60f, Control.NitroPower);
		Assert.False(Control.roll);
		// Ground within 2 below: not airborne, no roll.
		GameObject ground = new GameObject("Ground");
		ground.AddComponent<BoxCollider>().size = new Vector3(10f, 1f, 10f);
		// The ground is 1.5 below the bike, inside the 2-unit check.
		ground.transform.position = Bike.transform.position + Vector3.down * 1.5f;
		Air(Bike, 100f);
		spiral.SendMessage("OnTriggerEnter", body);
		Assert.False(Control.roll);
		UnityEngine.Object.Destroy(ground);

		// Off the track: reset to the closest point with the wrong-way tip.
		Drive(Bike, 50f, 5);
		// The bike is pushed 30 sideways, off the track.
		Bike.transform.position += new Vector3(30f, 0f, 0f);
		OutSideCheck outside = new GameObject("Outside").AddComponent<OutSideCheck>();
		// A Collision built by hand, carrying only its collider.
		outside.SendMessage("OnCollisionEnter", new Collision { collider = body });
		EngineHost.Frame();
		// One frame later the bike is back at x 0 and the wrong-way label is showing.
		Assert.Equal(0f, Bike.transform.position.x, 2);
		Assert.True(RaceScene.Info.errorWayLabel.gameObject.activeSelf);

		MotorInputAi ai = RaceScene.Ais()[0];
		Drive(ai.gameObject, 50f, 3);
		// The sprint wall crashes the AI and throws it straight up at 10.
		new GameObject("Sprint").AddComponent<StartSprintCollider>().SendMessage("OnTriggerEnter", Body(ai.gameObject));
		Assert.True(ai.isCrash);
		Assert.Equal(Vector3.up * 10f, ai.rigidbody.velocity);
		Vector3 crashed = ai.transform.position;
		// A crashed rider is not reset by the boundary: its position stays where the crash left
		// it.
		outside.SendMessage("OnCollisionEnter", new Collision { collider = Body(ai.gameObject) });
		EngineHost.Frame();
		Assert.True(ai.isCrash);
		Assert.Equal(crashed, ai.transform.position);
	}
}

/// <summary>
/// A race launched from the menu, with the bikes' collision handlers (MotorCollision), and the
/// helpers that press HUD buttons and hold bikes at a speed as physics would.
/// </summary>
public abstract class RaceTest : GameTest
{
	protected const string Scene = "RaceLevel";

	protected RaceTest()
	{
		// Saves this device's id as the data key. A different key wipes the saves at start (see
		// StartTests), so anything a test saves before Race survives.
		CommonUtil.SetDataString(GameData.GAME_DATA_KEY, SystemInfo.deviceUniqueIdentifier);
		// Past the first run, whose tutorial dialog would stay open over the race.
		CommonUtil.SetDataBool("isFirstIntoGame", false);
	}

	protected static GameObject Bike { get { return RaceScene.Player; } }
	protected static MotorInputPlayer Player { get { return GameStaticData.inputPlayer as MotorInputPlayer; } }
	protected static MotorControl Control { get { return GameStaticData.playerControl; } }
	protected static MenuType Top { get { return MenuRootController.instance.currentType(); } }

	/// <summary>Starts the menu with the race parts and extra menus, registers the race scene (then extra scene objects) and launches it.</summary>
	protected static void Race(LevelType type = LevelType.Classic, int players = 3, Action menus = null, Action scene = null, bool launch = true)
	{
		StartGame(() =>
		{
			// The menu-build callback sets up the race menus, then points the garage promo at the
			// garage's show controller, before any extra menus run.
			RaceScene.Menu(Scene, type, players, 2);
			Scenes.Child<MotorPromo>(GameObject.Find("UI Root"), "MotorPromo").motorController = GameObject.Find("Garage").GetComponent<GarageManager>().showController;
			if (menus != null) menus();
		});
		EngineHost.RegisterScene(Scene, () =>
		{
			RaceScene.Build();
			MotorInfoContainner info = RaceScene.Manager.GetComponent<MotorInfoContainner>();
			// Player bikes are tagged Player and AI bikes AI, each with a MotorCollision handler.
			foreach (GameObject bike in info.playerMotors) Collisions(bike, "Player");
			foreach (GameObject bike in info.AiMotors) Collisions(bike, "AI");
			// The weapons' hit triggers, on the rider that every bike copies.
			GameObject rider = Array.Find(info.playerMotors, b => b != null).GetComponent<MotorInput>().playerSkin.playerPrefab;
			// Every public field of WeaponObjects is read by reflection and cast to GameObject, so
			// each one must hold a GameObject for the cast to succeed.
			foreach (System.Reflection.FieldInfo field in typeof(WeaponObjects).GetFields())
			{
				GameObject weapon = (GameObject)field.GetValue(rider.GetComponent<MotorPlayerSkin>().weaponObjects);
				weapon.tag = "WeaponTrigger";
				weapon.AddComponent<BoxCollider>().isTrigger = true;
				weapon.AddComponent<WeaponTrigger>();
			}
			// The camera on the second loading plugin gets a crash particle object.
			UnityEngine.Object.FindObjectOfType<LoadingManager>().plugins[1].GetComponent<MotorCamera>().crashParticle = new GameObject("CrashParticle");
			if (scene != null) scene();
		});
		// With launch false the scene is only registered, so a test can launch it later.
		if (launch) RaceScene.Launch();
	}

	static void Collisions(GameObject bike, string tag)
	{
		// Null entries in the motor arrays are skipped.
		if (bike == null) return;
		bike.tag = tag;
		MotorCollision collision = bike.AddComponent<MotorCollision>();
		// Both audio fields share the bike's single AudioSource.
		collision.bodyAudioSource = collision.playerAudioSource = bike.GetComponent<AudioSource>();
	}

	/// <summary>A button with its collider on the HUD (BUTTON_PLAY's unless given), its fields set before it wakes.</summary>
	protected static GameObject Button<T>(GameObject hud = null, Action<T> set = null) where T : Component
	{
		// The button is the HUD child named after the component type.
		GameObject go = Scenes.Child(hud ?? RaceScene.ButtonInfo.gameObject, typeof(T).Name);
		// Deactivated first so the component's wake-up waits until set has filled its fields;
		// SetActive(true) then wakes it.
		go.SetActive(false);
		go.AddComponent<BoxCollider>();
		T button = go.AddComponent<T>();
		if (set != null) set(button);
		go.SetActive(true);
		return go;
	}

	/// <summary>Adds empty menus of these types to the menu root (run it inside the menu's build).</summary>
	protected static void AddMenus(params MenuType[] types)
	{
		MenuRootController root = GameObject.Find("MenuRoot").GetComponent<MenuRootController>();
		// The menu array is copied into a list, extended, and assigned back, because arrays have a
		// fixed size.
		System.Collections.Generic.List<MenuContainer> menus = new System.Collections.Generic.List<MenuContainer>(root.Menus);
		foreach (MenuType type in types)
			menus.Add(new MenuContainer { type = type, menuItems = new[] { Scenes.Child(root.gameObject, type + "Menu") } });
		root.Menus = menus.ToArray();
	}

	protected static void AddDialog(DialogType type)
	{
		DialogRootController root = GameObject.Find("DialogRoot").GetComponent<DialogRootController>();
		System.Collections.Generic.List<DialogContainer> dialogs = new System.Collections.Generic.List<DialogContainer>(root.Dialogs);
		dialogs.Add(new DialogContainer { type = type, dialogItems = new[] { Scenes.Child(root.gameObject, type + "Dialog") } });
		root.Dialogs = dialogs.ToArray();
	}

	protected static WheelCollider[] Wheels(GameObject bike)
	{
		// Only children named WheelCollider count, in hierarchy order; the tests treat index 0 as
		// the steered front wheel.
		return Array.FindAll(bike.GetComponentsInChildren<WheelCollider>(), w => w.gameObject.name == "WheelCollider");
	}

	protected static Collider Body(GameObject bike) { return bike.GetComponent<BoxCollider>(); }

	/// <summary>Holds the bike on the ground at this speed (velocity along its heading) for frames frames.</summary>
	protected static void Drive(GameObject bike, float speed, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			// Grounding and velocity are set again before every frame, so they hold for the whole
			// run whatever the frame changes.
			foreach (WheelCollider wheel in Wheels(bike)) wheel.isGrounded = true;
			// Velocity is speed divided by 3.5 along the heading; a speed of 50 gives about 14.29.
			bike.rigidbody.velocity = bike.transform.forward * (speed / 3.5f);
			EngineHost.Frame();
		}
	}

	/// <summary>The bike in the air at this speed for one frame.</summary>
	protected static void Air(GameObject bike, float speed)
	{
		foreach (WheelCollider wheel in Wheels(bike)) wheel.isGrounded = false;
		bike.rigidbody.velocity = bike.transform.forward * (speed / 3.5f);
		EngineHost.Frame();
	}
}
