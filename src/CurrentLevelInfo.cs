/*
 * Fills three labels with the selected level's name, type title and description, refreshing on
 * Start and on every enable.
 */
using UnityEngine;

public class CurrentLevelInfo : MonoBehaviour
{
	public UILabel nameLabel;//关卡名字
	public UILabel typeLabel;//关卡类型
	public UILabel infoLabel;//关卡信息
	
	void Start ()
	{
		UpdateLevelInfo ();
	}
	
	void OnEnable ()
	{
		UpdateLevelInfo ();
	}
	
	void UpdateLevelInfo ()
	{
		// Until play starts and a level is chosen nothing is written, so labels keep their old
		// text.
		if (!GameData.isStartToPlay || GameData.selectedLevel == null)
		{
			return;
		}
		
		nameLabel.text = GameData.selectedLevel.levelName;
		string levelType = string.Empty;
		string levelInfo = string.Empty;
		switch (GameData.selectedLevel.levelType)
		{
		case LevelType.Classic:
			levelType = "经典竞速";
			levelInfo = "以最快速度甩开对手到达终点！";
			break;
		case LevelType.Knockout:
			levelType = "生存模式";
			levelInfo = "倒计时结束前击败所有对手获得第一名！";
			break;
		case LevelType.Fence:
			levelType = "障碍模式";
			levelInfo = "以最短的时间躲避赛道上的所有障碍到达终点！";
			break;
		case LevelType.Guide:
			levelType = "教程模式";
			levelInfo = "精髓玩法学习！";
			break;
		// Any other level type puts the error text in both labels.
		default:
			levelType = "错误";
			levelInfo = "错误";
			break;
		}
		typeLabel.text = levelType;
		infoLabel.text = levelInfo;
	}
}
