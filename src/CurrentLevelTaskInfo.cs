/*
 * Shows one task of the selected level, picked by taskIndex, as a text line and toggles a finished
 * tag by comparing the level's counters with the task's target. Both steps run on Start and on
 * every enable, so the display follows the current GameData values.
 */
using UnityEngine;

public class CurrentLevelTaskInfo : MonoBehaviour
{
	/// <summary>
	/// Index into the selected level's tasks array; it must lie within that array.
	/// </summary>
	public int taskIndex;//任务序号
	public UILabel taskInfo;//任务信息
	public GameObject finishTag;//完成标签
	public MotorShowController motorController;//赛车显示控制
	private bool isFinished;//是否达成目标
	
	void Start ()
	{
		ShowTaskInfo ();
		UpdateFinishInfo ();
	}
	
	void OnEnable ()
	{
		ShowTaskInfo ();
		UpdateFinishInfo ();
	}
	
	void ShowTaskInfo ()
	{
		if (!GameData.isStartToPlay || GameData.selectedLevel == null)
		{
			return;
		}
		
		// exeCount is a count for most types, a motor index for UseMotor, whose name is looked up,
		// and a time for LimitTime.
		switch (GameData.selectedLevel.tasks[taskIndex].type)
		{
		case TaskType.NoDamage:
			taskInfo.text = "无损坏";
			break;
		case TaskType.Spiral:
			// Bracketed codes are NGUI color markup: the target shows in green and [-] ends the
			// color.
			taskInfo.text = "水平螺旋x[00FF00]" + GameData.selectedLevel.tasks[taskIndex].exeCount + "[-]";
			break;
		case TaskType.Roller:
			taskInfo.text = "桶滚x[00FF00]" + GameData.selectedLevel.tasks[taskIndex].exeCount + "[-]";
			break;
		case TaskType.Knocked:
			taskInfo.text = "击倒对手x[00FF00]" + GameData.selectedLevel.tasks[taskIndex].exeCount + "[-]";
			break;
		case TaskType.GetCoin:
			taskInfo.text = "获得金币x[00FF00]" + GameData.selectedLevel.tasks[taskIndex].exeCount + "[-]";
			break;
		case TaskType.UseMotor:
			taskInfo.text = "使用赛车 [00FF00]<" + motorController.GetMotorDataByRealIndex (GameData.selectedLevel.tasks[taskIndex].exeCount).motorName + ">[-]";
			break;
		case TaskType.LimitTime:
			taskInfo.text = "限时完成 [00FF00]" + CommonUtil.GetFormatTime (GameData.selectedLevel.tasks[taskIndex].exeCount) + "[-]";
			break;
		case TaskType.UseWeapon:
			taskInfo.text = "使用武器";
			break;
		default:
			taskInfo.text = "错误";
			break;
		}
	}
	
	void UpdateFinishInfo ()
	{
		if (!GameData.isStartToPlay || GameData.selectedLevel == null)
		{
			return;
		}
		switch (GameData.selectedLevel.tasks[taskIndex].type)
		{
		case TaskType.NoDamage:
			// NoDamage passes with damage at or below exeCount, so a target of 0 means no hits;
			// count tasks pass at or above their target.
			isFinished = GameData.selectedLevel.DamageCount <= GameData.selectedLevel.tasks[taskIndex].exeCount;
			break;
		case TaskType.Spiral:
			isFinished = GameData.selectedLevel.SpiralCount >= GameData.selectedLevel.tasks[taskIndex].exeCount;
			break;
		case TaskType.Roller:
			isFinished = GameData.selectedLevel.RollerCount >= GameData.selectedLevel.tasks[taskIndex].exeCount;
			break;
		case TaskType.Knocked:
			isFinished = GameData.selectedLevel.KnockedCount >= GameData.selectedLevel.tasks[taskIndex].exeCount;
			break;
		case TaskType.GetCoin:
			isFinished = GameData.selectedLevel.GetCoinCount >= GameData.selectedLevel.tasks[taskIndex].exeCount;
			break;
		case TaskType.UseMotor:
			isFinished = GameData.selectedMotor.motorIndex == GameData.selectedLevel.tasks[taskIndex].exeCount;
			break;
		case TaskType.UseWeapon:
			isFinished = GameData.selectedWeapon.weaponIndex == GameData.selectedLevel.tasks[taskIndex].exeCount;
			break;
		default:
			isFinished = false;
			break;
		}
		// SetActive is called only when the tag's active state would change.
		if (isFinished)
		{
			if (!finishTag.activeInHierarchy)
			{
				finishTag.SetActive (true);
			}
		}
		else
		{
			if (finishTag.activeInHierarchy)
			{
				finishTag.SetActive (false);
			}
		}
	}
}
