/*
 * Checks the options menu: the four toggles save and apply music, effects, shock and control mode,
 * effect-muted sources follow the setting, and the sensitivity dial follows a dragged pointer.
 * OptionScene builds a bare options menu next to the menu root's first entry and stores its
 * controls in static fields. OpenOptions starts the game with that scene and shows the menu, so it
 * must run before any field is used. Pointer simulates the left mouse button one frame at a time,
 * deriving press and release edges from the previous held state.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
	private static MusicToggleButton music;
	private static EffectToggleButton effect;
	private static ShockToggleButton shock;
	private static ModeToggleButton mode;
	private static SensitivityTurnButton dial;

	/// <summary>
	/// Reflection sets a public field named toggle on T, so every button type used here must
	/// declare one.
	/// </summary>
	private static T Toggle<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = Scenes.Child(parent, name);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIToggle>();
		T button = go.AddComponent<T>();
		typeof(T).GetField("toggle").SetValue(button, go.GetComponent<UIToggle>());
		return button;
	}

	private static void OptionScene()
	{
		MenuRootController root = GameObject.Find("MenuRoot").GetComponent<MenuRootController>();
		GameObject menu = Scenes.Child(root.gameObject, "OptionMenu");
		menu.SetActive(false);
		// The menu list becomes the existing first entry plus the new OPTION menu.
		root.Menus = new[] { root.Menus[0], new MenuContainer { type = MenuType.OPTION, menuItems = new[] { menu } } };
		// A click clip, so button sounds have something to play.
		GameObject.Find("Managers").GetComponent<SoundManager>().ButtonClick = new AudioClip();

		music = Toggle<MusicToggleButton>(menu, "Music");
		effect = Toggle<EffectToggleButton>(menu, "Effect");
		shock = Toggle<ShockToggleButton>(menu, "Shock");
		mode = Toggle<ModeToggleButton>(menu, "Mode");
		dial = Scenes.Child<SensitivityTurnButton>(menu, "Sensitivity");
		dial.gameObject.AddComponent<BoxCollider>();
		dial.uiCamera = Scenes.Child<Camera>(menu, "UICamera");
		dial.spt = Scenes.Child<UISprite>(dial.gameObject, "Fill");
		dial.label = Scenes.Child<UILabel>(dial.gameObject, "Label");
		dial.lightGO = Scenes.Child(dial.gameObject, "Light");
	}

	private static void OpenOptions()
	{
		StartGame(OptionScene);
		MenuRootController.instance.ShowMenu(MenuType.OPTION);
		EngineHost.Frames(2);
	}

	[Fact]
	public void TogglesFlipSaveAndApplyTheSettings()
	{
		OpenOptions();
		AudioSource menuMusic = SoundManager.instance.MenuBackGroundMusic;
		Assert.True(music.toggle.value);
		Tap(music.gameObject);
		Tap(effect.gameObject);
		Tap(shock.gameObject);
		Tap(mode.gameObject);
		EngineHost.Frame();
		Assert.False(music.toggle.value);
		Assert.False(effect.toggle.value);
		Assert.False(shock.toggle.value);
		// Mode starts off, so the tap switches to button mode.
		Assert.True(mode.toggle.value);
		Assert.False(menuMusic.isPlaying);

		// Paused music and effects play nothing; effect sources start muted.
		SoundManager.instance.PlayMenuBackGroundMusic();
		SoundManager.instance.PlayButtonClickEffect();
		Assert.False(menuMusic.isPlaying);
		// With effects paused the click finds no AudioListener to play on. Once effects are back
		// on, the click lands on the listener's AudioSource, as the last assertion shows.
		Assert.Null(Find<AudioListener>());
		AudioSource engine = new GameObject("Engine").AddComponent<AudioSource>();
		engine.gameObject.AddComponent<IsEnableAudio>();
		EngineHost.Frame();
		Assert.True(engine.mute);

		// Restarting and reopening checks that all four settings were saved.
		Restart();
		OpenOptions();
		Assert.True(GameData.isMusicPaused);
		Assert.True(GameData.isEffectPaused);
		Assert.False(GameData.isShockOpened);
		Assert.True(GameData.isButtonMode);
		Assert.False(SoundManager.instance.MenuBackGroundMusic.isPlaying);

		Tap(music.gameObject);
		Tap(effect.gameObject);
		Assert.True(SoundManager.instance.MenuBackGroundMusic.isPlaying);
		SoundManager.instance.PlayButtonClickEffect();
		Assert.Same(SoundManager.instance.ButtonClick, Find<AudioListener>().GetComponent<AudioSource>().lastOneShot);
	}

	[Fact]
	public void IsEnableAudioSourcesFollowTheEffectSettingOnResume()
	{
		OpenOptions();
		AudioSource engine = new GameObject("Engine").AddComponent<AudioSource>();
		engine.gameObject.AddComponent<IsEnableAudio>();
		EngineHost.Frame();
		Assert.False(engine.mute);
		Tap(effect.gameObject);
		// ResumeCheck applies the current effect setting to the IsEnableAudio sources that already
		// exist.
		IsEnableAudio.ResumeCheck();
		Assert.True(engine.mute);
		Tap(effect.gameObject);
		IsEnableAudio.ResumeCheck();
		Assert.False(engine.mute);
	}

	/// <summary>The pointer at pixels from the screen's centre, the left button held (down) or let go, for one frame.</summary>
	static void Pointer(float x, float y, bool down = true)
	{
		Input.mousePosition = new Vector3(Screen.width / 2f + x, Screen.height / 2f + y, 0f);
		// A press is reported only when the button was not already held, and a release only when
		// it was, so holding across frames gives no new edges.
		Input.mouseButtonsDown[0] = down && !Input.mouseButtons[0];
		Input.mouseButtonsUp[0] = !down && Input.mouseButtons[0];
		Input.mouseButtons[0] = down;
		EngineHost.Frame();
	}

	[Fact]
	public void DialPressedAndDraggedSetsTheSensitivitySavedOnRelease()
	{
		OpenOptions();
		Assert.Equal("50%", dial.label.text);
		// The dial, flat as NGUI's colliders, 10 ahead of the UI camera that looks at it.
		dial.transform.position = new Vector3(10f, 0f, 0f);
		dial.GetComponent<BoxCollider>().size = new Vector3(1f, 1f, 0f);
		// The camera sits 10 behind the dial on z, so screen-centre offsets map onto the dial
		// face.
		dial.uiCamera.transform.position = new Vector3(10f, 0f, -10f);

		// A press beside the dial starts no drag.
		Pointer(0f, 300f);
		Pointer(20f, 0f);
		Pointer(20f, 0f, false);
		Assert.Equal(0.5f, GameData.sensitivityValue);

		// Pressed on its lower left (225 degrees), dragged to its right (90), saved on release.
		Pointer(-20f, -20f);
		// Angles run clockwise from the top, and the value is angle / 360: 225 / 360 = 0.625, then
		// 90 / 360 = 0.25.
		Assert.Equal(0.625f, GameData.sensitivityValue, 3);
		Pointer(20f, 0f);
		Assert.Equal(0.25f, GameData.sensitivityValue, 3);
		// During the drag the saved value is still the old 0.5.
		Assert.Equal(0.5f, CommonUtil.GetDataFloat(GameData.SENSITIVITY_VALUE, 0f));
		Pointer(20f, 0f, false);
		Assert.Equal(0.25f, CommonUtil.GetDataFloat(GameData.SENSITIVITY_VALUE, 0f), 3);
		Assert.Equal("25%", dial.label.text);
		Assert.Equal(0.25f, dial.spt.fillAmount, 3);

		// A jump of half a turn counts as crossing the top: coming from the right it holds at the low end.
		Pointer(5f, 20f);
		Pointer(-5f, 20f);
		Assert.Equal(0.01f, GameData.sensitivityValue, 3);
	}
}
