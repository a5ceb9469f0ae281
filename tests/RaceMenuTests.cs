/*
 * Checks the HUD camera button, the three ways into the pause menu, and where the pause menu's
 * restart and back buttons lead. Each test starts a race through the inherited Race helper with
 * the menus or dialogs it needs. It then taps buttons, runs engine frames, and asserts on the top
 * menu, saved preferences, camera height and race time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The race's camera button and its pause, resume, restart and back menus.</summary>
public class RaceMenuTests : RaceTest
{
	static GameObject MenuOf(MenuType type)
	{
		// Returns the first item of the first container of that type. First throws when no
		// container matches, so the race must have been set up with that menu.
		return MenuRootController.instance.Menus.First(m => m.type == type).menuItems[0];
	}

	[Fact]
	public void CameraButtonCyclesThePresetsAndSavesTheChoice()
	{
		// plugins[1] is the race scene's camera plugin, so its two presets are replaced with three
		// that have distinct heights.
		Race(menus: () => AddDialog(DialogType.Exit), scene: () => Object.FindObjectOfType<LoadingManager>().plugins[1].GetComponent<MotorCamera>().cameraPos = new[] {
			new CameraPos { height = 2f, distance = 5f }, new CameraPos { height = 4f, distance = 8f }, new CameraPos { height = 6f, distance = 9f } });
		GameObject button = Button<CameraButton>(RaceScene.Info.gameObject);
		// Starting from preset 0, three taps step to 1, 2 and then wrap back to 0; the matching
		// slot holds each preset's height.
		int[] presets = { 1, 2, 0 };
		float[] heights = { 4f, 6f, 2f };
		for (int i = 0; i < 3; i++)
		{
			Tap(button);
			Assert.Equal(presets[i], PlayerPrefs.GetInt("cameraPos", -1));
			Drive(Bike, 0f, 100);
			// After the frames above, the camera's height above the bike must match the chosen
			// preset's height to one decimal place.
			Assert.Equal(heights[i], GameStaticData.motorCamera.transform.position.y - Bike.transform.position.y, 1);
		}

		// The choice outlasts quitting from the Exit dialog, after which no frame runs.
		Tap(button);
		DialogRootController.instance.ShowDialog(DialogType.Exit);
		DialogRootController.instance.ExitGame();
		int frame = Time.frameCount;
		EngineHost.Frame();
		Assert.Equal(frame, Time.frameCount);
		// The fourth tap moved the saved preset from 0 to 1, and the restarted game still reads 1.
		Restart();
		Assert.Equal(1, PlayerPrefs.GetInt("cameraPos", -1));
	}

	[Fact]
	public void PauseByButtonEscapeOrBackgroundLeavesThePauseOutOfTheRaceTime()
	{
		Race(menus: () => AddMenus(MenuType.PAUSE));
		DialogRootController.instance.CloseDialog();
		GameObject pause = Button<PauseButton>(RaceScene.Info.gameObject), resume = Button<ResumeButton>(MenuOf(MenuType.PAUSE));
		EngineHost.RunUntil(() => RaceScene.Manager.time >= 4f);
		float paused = RaceScene.Manager.time;
		// The third way sends OnApplicationPause(true) to every object that has a MonoBehaviour.
		// Distinct makes each object receive it once, as when the app goes to the background.
		System.Action[] ways = {
			() => Tap(pause),
			() => Input.keysDown.Add(KeyCode.Escape),
			() => { foreach (GameObject go in Object.FindObjectsOfType<MonoBehaviour>().Select(b => b.gameObject).Distinct().ToArray()) go.SendMessage("OnApplicationPause", true, SendMessageOptions.DontRequireReceiver); } };
		foreach (System.Action way in ways)
		{
			way();
			EngineHost.Frame();
			Assert.Equal(MenuType.PAUSE, Top);
			Assert.True(GameStaticData.pauseController.activatePause);
			EngineHost.Frames(625);
			Tap(resume);
			Assert.Equal(MenuType.PLAY, Top);
			Assert.False(GameStaticData.pauseController.activatePause);
			EngineHost.Frame();
			// Over all the paused frames plus one running frame, race time may advance by at most
			// 0.05.
			Assert.InRange(RaceScene.Manager.time - paused, 0f, 0.05f);
			paused = RaceScene.Manager.time;
		}
	}

	[Fact]
	public void RestartAndBackLeadToTheirMenus()
	{
		CommonUtil.SetDataBool("isNeedUpdateGuide", false);
		Race(menus: () => AddMenus(MenuType.PAUSE, MenuType.LEVEL, MenuType.GARAGE));
		GameObject pause = MenuOf(MenuType.PAUSE);
		GameObject restart = Button<RestartButton>(pause), back = Button<BackMainButton>(pause);
		// Launches a new race if the previous leave ended it, pauses, taps the button, and reports
		// the top menu five frames later.
		System.Func<GameObject, MenuType> leave = button =>
		{
			if (!RaceScene.Playing) RaceScene.Launch();
			PlayExeMessage.instance.PauseGame();
			Tap(button);
			EngineHost.Frames(5);
			return Top;
		};
		// No gift bike: the promo after an unfinished (failed) race stays shut.
		GameData.motorHandselIndex = -1;
		Assert.Equal(MenuType.PROP, leave(restart));
		Assert.Equal(MenuType.LEVEL, leave(back));
		// A hired bike locks again at the start: restarting goes to the garage.
		GameData.motorDatas[GameData.selectedMotor.motorIndex].isLock = true;
		Assert.Equal(MenuType.GARAGE, leave(restart));
	}
}
