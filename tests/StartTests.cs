/*
 * Checks startup and save data: a plain start loads data and garage, shows the main menu with a
 * guide tip and plays music; saved values are stored under hashed keys as encrypted text and
 * survive a restart; saves under another device's key are wiped; missing keys return the given
 * defaults; level stars add up from rank and task flags; and a locked season keeps all its levels
 * locked.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void StartReachesTheMenuThroughDataGarageAndUi()
	{
		StartGame();
		Assert.True(GameDataManager.isLoadDataFinished);
		Assert.True(GarageManager.isLoadGarageFinished);
		Assert.Equal(MenuType.MAIN, MenuRootController.instance.currentType());
		Assert.Equal(DialogType.GuideTip, DialogRootController.instance.CurrentType());
		Assert.True(SoundManager.instance.MenuBackGroundMusic.isPlaying);
		TopBoardController top = Find<TopBoardController>();
		Assert.Equal("0", top.goldLabel.text);
		Assert.True(Find<MotorShowController>().Motors[0].activeSelf);
	}

	[Fact]
	public void SavedProgressOutlastsARestart()
	{
		StartGame();
		CommonUtil.SetDataInt(GameData.GOLD_COUNT, 750);
		// The value is stored under the MD5-derived key name as DES-encrypted text, so the plain
		// key name holds nothing.
		string stored = PlayerPrefs.GetString(StringEncryption.GetMd5_16(GameData.GOLD_COUNT));
		Assert.NotEqual("750", stored);
		Assert.Equal("750", StringEncryption.DecryptDES(stored, "CHANGEME"));
		Assert.Equal(string.Empty, PlayerPrefs.GetString(GameData.GOLD_COUNT));

		Restart();
		StartGame();
		Assert.Equal(750, GameData.goldCount);
		Assert.Equal("750", Find<TopBoardController>().goldLabel.text);
	}

	[Fact]
	public void SavesOfAnotherDeviceAreWiped()
	{
		// Saved under another device's key before the game starts.
		CommonUtil.SetDataString(GameData.GAME_DATA_KEY, "another-device");
		CommonUtil.SetDataInt(GameData.GOLD_COUNT, 750);
		Restart();
		StartGame();
		Assert.Equal(0, GameData.goldCount);
		// After the wipe, the key is rewritten with this device's id.
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, CommonUtil.GetDataString(GameData.GAME_DATA_KEY, string.Empty));
	}

	[Fact]
	public void MissingKeysGiveTheDefaults()
	{
		Assert.Equal(7, CommonUtil.GetDataInt("nothing", 7));
		Assert.True(CommonUtil.GetDataBool("nothing", true));
		Assert.Equal(0.5f, CommonUtil.GetDataFloat("nothing", 0.5f));
		Assert.Equal("x", CommonUtil.GetDataString("nothing", "x"));
	}

	[Fact]
	public void LevelStarsComeFromRankAndTasks()
	{
		// These counts fit rank 1 giving 3 stars, rank 3 giving 1, rank 4 none, and each task
		// adding 1: 3+2, 1, 0+1, for a total of 7.
		CommonUtil.SetDataInt("Season0Level0Rank", 1);
		CommonUtil.SetDataBool("Season0Level0Task0", true);
		CommonUtil.SetDataBool("Season0Level0Task1", true);
		CommonUtil.SetDataInt("Season0Level1Rank", 3);
		CommonUtil.SetDataInt("Season0Level2Rank", 4);
		CommonUtil.SetDataBool("Season0Level2Task1", true);
		GameData.LoadLevelData();
		Assert.Equal(5, GameData.seasonDatas[0].levelDatas[0].starCount);
		Assert.Equal(1, GameData.seasonDatas[0].levelDatas[1].starCount);
		Assert.Equal(1, GameData.seasonDatas[0].levelDatas[2].starCount);
		Assert.Equal(7, GameData.allStarCount);
	}

	[Fact]
	public void LockedSeasonLocksAllItsLevels()
	{
		// Season 0 is open, so only its level 3 is unlocked by the save. Season 2 is locked, so
		// its level 3 stays locked despite the same save.
		CommonUtil.SetDataBool("Season0Level3Lock", false);
		CommonUtil.SetDataBool("Season2Level3Lock", false);
		GameData.LoadLevelData();
		Assert.False(GameData.seasonDatas[0].isLock);
		Assert.False(GameData.seasonDatas[0].levelDatas[0].isLock);
		Assert.False(GameData.seasonDatas[0].levelDatas[3].isLock);
		Assert.True(GameData.seasonDatas[0].levelDatas[1].isLock);
		Assert.True(GameData.seasonDatas[2].isLock);
		Assert.True(GameData.seasonDatas[2].levelDatas[0].isLock);
		Assert.True(GameData.seasonDatas[2].levelDatas[3].isLock);
	}
}
