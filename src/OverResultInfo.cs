/*
 * Settles a finished race when the results panel is enabled: it sets the placing, adds up coins
 * for rank, tasks, record time and race counters, and saves progress under keys built from the
 * season and level indexes along with the gold total, then plays a reveal. Each tween's oncomplete
 * names the next step, running from the win or fail label through rank stars and task stars to the
 * counting labels and buttons. The animation reads GetCoinCount and isNewRecord left by the
 * calculation.
 */
using UnityEngine;

public class OverResultInfo : MonoBehaviour
{
	public WeaponSelectController weaponController;//武器显示控制对象
	public MotorShowController motorController;//赛车显示控制对象
	public AllMissionsController missionController;//所有关卡显示控制对象
	public SeasonShowController seasonController;//赛季关卡控制对象
	public GameObject successGO;//通关讯标
	public GameObject successLabel;//通关字样
	public GameObject successBG;//通关背景
	public GameObject successLight;//通关背景光
	public GameObject successStars;//通关所获取得星星
	public GameObject failGO;//未通关讯标
	public GameObject failLabel;//未通关字样
	public UILabel rankLabel;//获得名次的字样
	/// <summary>
	/// Star i shows when OverRank is at most 3 - i: 1st place shows three, 3rd shows one.
	/// </summary>
	public GameObject[] rankStars;//名次星星
	public UILabel[] taskLabels;//任务信息
	public GameObject[] taskStars;//任务星星
	public UILabel timeLabel;//时间字样
	public UILabel coinCountLabel;//金币字样
	public GameObject backButton;//返回按钮
	public GameObject restartButton;//重新比赛按钮
	public GameObject nextButton;//下一关按钮
	public GameObject[] lights;//底部光
	public GameObject bestRecord;//最佳纪录字样
	/// <summary>
	/// Reset in CalculateResult, summed by every Record step and the counters, then counted up on
	/// screen by ShowCountLabel.
	/// </summary>
	private int GetCoinCount;//获取的金币数量
	private bool isNewRecord;//是否是最佳纪录
	
	void Start ()
	{
	}
	
	void OnEnable ()
	{
		if (GameData.selectedLevel == null)
		{
			return;
		}
		
		// Results are computed and saved first; the panel is then hidden and its labels set, and
		// only then does the animation start.
		CalculateResult ();
		InitAnimation ();
		InitLabel ();
		// A placing worse than 3rd counts as a loss.
		if (GameData.selectedLevel.OverRank > 3)
		{
			ShowFailAnimation ();
		}
		else
		{
			ShowSuccessAnimation ();
		}
		GameData.LoadLevelData ();
		
		missionController.UpdateAllMissions ();
	}
	
	void CalculateResult ()
	{
		GetCoinCount = 0;
		RecordRank ();
		RecordTask ();
		// Classic and Fence always check the record time, Knockout only for a 1st place, and Guide
		// or any other type never.
		switch (GameData.selectedLevel.levelType)
		{
		case LevelType.Classic:
		case LevelType.Fence:
			RecordTime ();
			break;
		case LevelType.Knockout:
			if (GameData.selectedLevel.OverRank <= 1)
			{
				RecordTime ();
			}
			break;
		}
		
		// Coins picked up count one for one, each roll, spiral and knockdown pays a fixed amount,
		// and no damage adds a flat bonus; each counter also goes to MissionDataCollector.
		GetCoinCount += GameData.selectedLevel.GetCoinCount;
		MissionDataCollector.CollectCoinGet (GameData.selectedLevel.GetCoinCount);
		GetCoinCount += GameData.selectedLevel.RollerCount * GameData.levelDefaultCoinRoller;
		MissionDataCollector.CollectRoller (GameData.selectedLevel.RollerCount);
		GetCoinCount += GameData.selectedLevel.SpiralCount * GameData.levelDefaultCoinSpiral;
		MissionDataCollector.CollectSpiral (GameData.selectedLevel.SpiralCount);
		GetCoinCount += GameData.selectedLevel.KnockedCount * GameData.levelDefaultCoinKnocked;
		MissionDataCollector.CollectKnocked (GameData.selectedLevel.KnockedCount);
		GetCoinCount += GameData.selectedLevel.DamageCount <= 0 ? GameData.levelDefaultCoinNoDamage : 0;
		// A coin prop raises the total by coinValue percent, truncated: 150 coins with coinValue
		// 20 gives (int)(150 * 1.2) = 180.
		if (GameData.selectedProp.isCoin)
		{
			GetCoinCount = (int)(GetCoinCount * (1f + GameData.selectedProp.coinValue / 100f));
		}
		// Gold is re-read from storage before adding, so the saved value is the base, and the sum
		// is written back under the same key.
		GameData.goldCount = CommonUtil.GetDataInt ("GoldCount", 0);
		GameData.goldCount += GetCoinCount;
		CommonUtil.SetDataInt ("GoldCount", GameData.goldCount);
		GameAnalytics.CoinBonusAnaytics (GetCoinCount, CostType.Gold, Umeng.GA.BonusSource.Level);
	}
	
	void RecordRank ()
	{
		// Fence levels rank by finish time against three thresholds checked in order; with
		// positionTimes 30, 40 and 50, a time of 42 gives 3rd and 51 gives 4th.
		if (GameData.selectedLevel.levelType == LevelType.Fence)
		{
			if (GameData.selectedLevel.OverTime <= GameData.selectedLevel.positionTimes[0])
			{
				GameData.selectedLevel.OverRank = 1;
			}
			else if (GameData.selectedLevel.OverTime <= GameData.selectedLevel.positionTimes[1])
			{
				GameData.selectedLevel.OverRank = 2;
			}
			else if (GameData.selectedLevel.OverTime <= GameData.selectedLevel.positionTimes[2])
			{
				GameData.selectedLevel.OverRank = 3;
			}
			else
			{
				GameData.selectedLevel.OverRank = 4;
			}
		}
		// The placing bonus is paid on every run for 1st to 3rd; any other rank adds nothing here.
		switch (GameData.selectedLevel.OverRank)
		{
		case 1:
			GetCoinCount += GameData.levelDefaultCoinRankFirst;
			break;
		case 2:
			GetCoinCount += GameData.levelDefaultCoinRankSecond;
			break;
		case 3:
			GetCoinCount += GameData.levelDefaultCoinRankThird;
			break;
		}
		GameData.selectedLevel.playerRank = CommonUtil.GetDataInt ("Season" + GameData.selectedLevel.seasonIndex + "Level" + GameData.selectedLevel.levelIndex + "Rank", 0);
		// A stored rank of 0 means never placed. Only a better placing is saved and pays star
		// value per rank gained, a stored rank below 3rd counting as none. Example: startValue 10,
		// first pass in 2nd gives 10 * (4 - 2) = 20; later going from 3rd to 1st gives
		// 10 * (3 - 1) = 20.
		if (GameData.selectedLevel.playerRank == 0 || GameData.selectedLevel.playerRank > GameData.selectedLevel.OverRank)
		{
			// A new best of 4th or worse, or 0, is still saved below but pays no star value.
			if (GameData.selectedLevel.OverRank <= 3 && GameData.selectedLevel.OverRank > 0)
			{
				if (GameData.selectedLevel.playerRank == 0 || GameData.selectedLevel.playerRank > 3)
				{
					GetCoinCount += GameData.selectedLevel.startValue * (4 - GameData.selectedLevel.OverRank);
				}
				else
				{
					GetCoinCount += GameData.selectedLevel.startValue * (GameData.selectedLevel.playerRank - GameData.selectedLevel.OverRank);
				}
			}
			
			// The new best rank goes to the cached season data, the selected level and storage
			// together, so all three agree.
			GameData.seasonDatas[GameData.selectedLevel.seasonIndex].levelDatas[GameData.selectedLevel.levelIndex].playerRank = GameData.selectedLevel.playerRank = GameData.selectedLevel.OverRank;
			CommonUtil.SetDataInt ("Season" + GameData.selectedLevel.seasonIndex + "Level" + GameData.selectedLevel.levelIndex + "Rank", GameData.selectedLevel.playerRank);
			// Only a new best of 1st counts as a passed level, so winning the same level again
			// adds nothing.
			if (GameData.selectedLevel.playerRank == 1)
			{
				MissionDataCollector.CollectPassLevel (1);
			}
		}
	}
	
	void RecordTask ()
	{
		// Each task pays startValue once: only a task whose saved flag is false and that this run
		// meets is paid, marked in the cached season data and saved.
		for (int i = 0; i < GameData.selectedLevel.tasks.Length; i ++)
		{
			GameData.selectedLevel.tasks[i].isFinished = CommonUtil.GetDataBool ("Season" + GameData.selectedLevel.seasonIndex + "Level" + GameData.selectedLevel.levelIndex + "Task" + i, false);
			if (!GameData.selectedLevel.tasks[i].isFinished)
			{
				if (isTaskFinish (GameData.selectedLevel.tasks[i]))
				{
					GetCoinCount += GameData.selectedLevel.startValue;
					GameData.seasonDatas[GameData.selectedLevel.seasonIndex].levelDatas[GameData.selectedLevel.levelIndex].tasks[i].isFinished = GameData.selectedLevel.tasks[i].isFinished = true;
					CommonUtil.SetDataBool ("Season" + GameData.selectedLevel.seasonIndex + "Level" + GameData.selectedLevel.levelIndex + "Task" + i, true);
				}
			}
		}
	}
	
	void RecordTime ()
	{
		isNewRecord = false;
		GameData.selectedLevel.recordTime = CommonUtil.GetDataFloat ("Season" + GameData.selectedLevel.seasonIndex + "Level" + GameData.selectedLevel.levelIndex + "RecordTime", 0f);
		// A stored time of 0 means no record, so the first timed finish always sets one; after
		// that only a strictly lower time replaces it and pays the record bonus.
		if (GameData.selectedLevel.recordTime == 0 || GameData.selectedLevel.recordTime > GameData.selectedLevel.OverTime)
		{
			isNewRecord = true;
			GetCoinCount += GameData.levelDefaultCoinRecordTime;
			GameData.seasonDatas[GameData.selectedLevel.seasonIndex].levelDatas[GameData.selectedLevel.levelIndex].recordTime = GameData.selectedLevel.recordTime = GameData.selectedLevel.OverTime;
			CommonUtil.SetDataFloat ("Season" + GameData.selectedLevel.seasonIndex + "Level" + GameData.selectedLevel.levelIndex + "RecordTime", GameData.selectedLevel.OverTime);
		}
	}
	
	void InitAnimation ()
	{
		// Stops all running iTween tweens and hides every animated element, so a re-enabled panel
		// starts blank instead of continuing the last chain.
		iTween.Stop ();
		successGO.SetActive (false);
		successLabel.SetActive (false);
		successLight.SetActive (false);
		successBG.SetActive (false);
		successStars.SetActive (false);
		failGO.SetActive (false);
		failLabel.SetActive (false);
		for (int i = 0; i < rankStars.Length; i ++)
		{
			rankStars[i].SetActive (false);
		}
		for (int i = 0; i < taskStars.Length; i ++)
		{
			taskStars[i].SetActive (false);
		}
		backButton.SetActive (false);
		restartButton.SetActive (false);
		nextButton.SetActive (false);
		for (int i = 0; i < lights.Length; i ++)
		{
			lights[i].SetActive (false);
		}
		bestRecord.SetActive (false);
	}
	
	void InitLabel ()
	{
		rankLabel.text = "第" + CommonUtil.GetChineseNum (GameData.selectedLevel.OverRank) + "名";
		InitTaskLabel ();
		timeLabel.text = CommonUtil.GetFormatTime (0);
		coinCountLabel.text = "0";
	}
	
	void InitTaskLabel ()
	{
		// Loops over taskLabels, each reading the task with the same index; UseWeapon uses
		// exeCount as an index into weaponController.weapons for the shown name.
		for (int i = 0; i < taskLabels.Length; i ++)
		{
			switch (GameData.selectedLevel.tasks[i].type)
			{
			case TaskType.NoDamage:
				taskLabels[i].text = "无损坏";
				break;
			case TaskType.Spiral:
				taskLabels[i].text = "水平螺旋x[00FF00]" + GameData.selectedLevel.tasks[i].exeCount + "[-]";
				break;
			case TaskType.Roller:
				taskLabels[i].text = "桶滚x[00FF00]" + GameData.selectedLevel.tasks[i].exeCount + "[-]";
				break;
			case TaskType.Knocked:
				taskLabels[i].text = "击倒对手x[00FF00]" + GameData.selectedLevel.tasks[i].exeCount + "[-]";
				break;
			case TaskType.GetCoin:
				taskLabels[i].text = "获得金币x[00FF00]" + GameData.selectedLevel.tasks[i].exeCount + "[-]";
				break;
			case TaskType.UseMotor:
				taskLabels[i].text = "使用赛车 [00FF00]<" + motorController.GetMotorDataByRealIndex (GameData.selectedLevel.tasks[i].exeCount).motorName + ">[-]";
				break;
			case TaskType.LimitTime:
				taskLabels[i].text = "限时完成 [00FF00]" + CommonUtil.GetFormatTime (GameData.selectedLevel.tasks[i].exeCount) + "[-]";
				break;
			case TaskType.UseWeapon:
				taskLabels[i].text = "使用武器 [00FF00]<" + weaponController.weapons[GameData.selectedLevel.tasks[i].exeCount].weaponName + ">[-]";
				break;
			default:
				taskLabels[i].text = "错误";
				break;
			}
		}
	}
	
	void ShowSuccessAnimation ()
	{
        SoundManager.instance.PlayGameWin();
        SoundManager.instance.PlayGameWinVoices();
		successGO.SetActive (true);
		successLabel.SetActive (true);
		// When the punch ends iTween calls ShowRankStarOne on this object; ignoretimescale keeps
		// every tween in the chain running even while Time.timeScale is 0.
		iTween.PunchScale (successLabel, iTween.Hash ("x", 5f, "y", 5f, "time", 1f, "oncomplete", "ShowRankStarOne", "oncompletetarget", gameObject, "ignoretimescale", true));
		// The background comes in half a second later, while the label punch is still running.
		Invoke ("ShowSuccessBG", 0.5f);
		GameData.selectedLevel.isFail = false;
	}
	
	void ShowFailAnimation ()
	{
		SoundManager.instance.PlayGameFail();
		SoundManager.instance.PlayGameFailVoices();
		failGO.SetActive (true);
		failLabel.SetActive (true);
		// The fail path joins the same chain; ShowRankStarOne then sees OverRank above 3 and goes
		// straight to the task stars.
		iTween.PunchScale (failLabel, iTween.Hash ("x", 5f, "y", 5f, "time", 1f, "oncomplete", "ShowRankStarOne", "oncompletetarget", gameObject, "ignoretimescale", true));
		GameAnalytics.LevelAnalytics (GameData.selectedLevel.seasonIndex, GameData.selectedLevel.levelIndex, true, true);
		GameData.selectedLevel.isFail = true;
	}
	
	public void ShowSuccessBG ()
	{
		successBG.SetActive (true);
		iTween.PunchScale (successBG, iTween.Hash ("x", 2f, "y", 2f, "time", 0.5f, "ignoretimescale", true));
		ShowSuccessLight ();
	}
	
	public void ShowSuccessLight ()
	{
		successLight.SetActive (true);
		iTween.PunchScale (successLight, iTween.Hash ("x", 0.1f, "y", 0.1f, "time", 0.5f, "ignoretimescale", true));
		successStars.SetActive (true);
	}
	
	public void ShowRankStarOne ()
	{
		// Each rank step shows its star only if the placing is good enough, else jumps to task
		// stars. Example OverRank 2: stars 0 and 1 show, then ShowRankStarThree moves on.
		if (GameData.selectedLevel.OverRank > 3)
		{
			ShowTaskStarOne ();
			return;
		}
		rankStars[0].SetActive (true);
		iTween.ShakeScale (rankStars[0], iTween.Hash ("x", 2f, "y", 2f, "time", 0.2f, "oncomplete", "ShowRankStarTwo", "oncompletetarget", gameObject, "ignoretimescale", true));
	}
	
	public void ShowRankStarTwo ()
	{
		if (GameData.selectedLevel.OverRank > 2)
		{
			ShowTaskStarOne ();
			return;
		}
		rankStars[1].SetActive (true);
		iTween.ShakeScale (rankStars[1], iTween.Hash ("x", 2f, "y", 2f, "time", 0.2f, "oncomplete", "ShowRankStarThree", "oncompletetarget", gameObject, "ignoretimescale", true));
	}
	
	public void ShowRankStarThree ()
	{
		if (GameData.selectedLevel.OverRank > 1)
		{
			ShowTaskStarOne ();
			return;
		}
		rankStars[2].SetActive (true);
		iTween.ShakeScale (rankStars[2], iTween.Hash ("x", 2f, "y", 2f, "time", 0.2f, "oncomplete", "ShowTaskStarOne", "oncompletetarget", gameObject, "ignoretimescale", true));
	}
	
	public void ShowTaskStarOne ()
	{
		// Task stars use this run's counters, not the saved flags, so a task done earlier but
		// missed now shows no star.
		if (!isTaskFinish (GameData.selectedLevel.tasks[0]))
		{
			ShowTaskStarTwo ();
			return;
		}
		taskStars[0].SetActive (true);
		iTween.ShakeScale (taskStars[0], iTween.Hash ("x", 2f, "y", 2f, "time", 0.2f, "oncomplete", "ShowTaskStarTwo", "oncompletetarget", gameObject, "ignoretimescale", true));
	}
	
	public void ShowTaskStarTwo ()
	{
		if (!isTaskFinish (GameData.selectedLevel.tasks[1]))
		{
			ShowCountLabel ();
			return;
		}
		taskStars[1].SetActive (true);
		iTween.ShakeScale (taskStars[1], iTween.Hash ("x", 2f, "y", 2f, "time", 0.2f, "oncomplete", "ShowCountLabel", "oncompletetarget", gameObject, "ignoretimescale", true));
	}
	
	public void ShowCountLabel ()
	{
		// The time label counts up to OverTime and the coin label, after 0.3 s, up to
		// GetCoinCount; Invoke brings the buttons after one second on its own timer.
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0f, "to", GameData.selectedLevel.OverTime, "onupdate", "UpdateTime", "ignoretimescale", true));
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", GetCoinCount, "onupdate", "UpdateCoinCount", "delay", 0.3f, "ignoretimescale", true));
		Invoke ("ShowButton", 1f);
	}
	
	public void UpdateTime (float time)
	{
		timeLabel.text = CommonUtil.GetFormatTime (time);
		// The best-record mark is shown once the counted time reaches OverTime, and only when
		// isNewRecord is set.
		if (time >= GameData.selectedLevel.OverTime && isNewRecord)
		{
			bestRecord.SetActive (true);
			iTween.PunchScale (bestRecord, iTween.Hash ("x", 4f, "y", 5f, "time", 0.5f, "ignoretimescale", true));
		}
	}
	
	public void UpdateCoinCount (int count)
	{
		coinCountLabel.text = count + string.Empty;
	}
	
	public void ShowButton ()
	{
		lights[0].SetActive (true);
		// Two light strips start at opposite edges, local x 1200 and -1200, keeping their y, and
		// loop across to the other side every two seconds.
		lights[0].transform.localPosition = new Vector3 (1200, lights[0].transform.localPosition.y, 0);
		iTween.MoveTo (lights[0], iTween.Hash ("x", -1200f, "time", 2f, "islocal", true, "looptype", "loop", "ignoretimescale", true));
		lights[1].SetActive (true);
		lights[1].transform.localPosition = new Vector3 (-1200, lights[1].transform.localPosition.y, 0);
		iTween.MoveTo (lights[1], iTween.Hash ("x", 1200f, "time", 2f, "islocal", true, "looptype", "loop", "ignoretimescale", true));
		backButton.SetActive (true);
		restartButton.SetActive (true);
		// Next is shown only when the season controller reports a following level; back and
		// restart always appear.
		nextButton.SetActive (seasonController.hasNextLevel ());
	}
	
	/// <summary>
	/// Count targets pass at or above exeCount, NoDamage and LimitTime at or below it, UseMotor and
	/// UseWeapon on an exact index match, any other type fails. Example: LimitTime 60 with OverTime
	/// 58.5 passes.
	/// </summary>
	bool isTaskFinish (LevelTask task)
	{
		bool finished = false;
		switch (task.type)
		{
		case TaskType.NoDamage:
			finished = GameData.selectedLevel.DamageCount <= task.exeCount;
			break;
		case TaskType.Spiral:
			finished = GameData.selectedLevel.SpiralCount >= task.exeCount;
			break;
		case TaskType.Roller:
			finished = GameData.selectedLevel.RollerCount >= task.exeCount;
			break;
		case TaskType.Knocked:
			finished = GameData.selectedLevel.KnockedCount >= task.exeCount;
			break;
		case TaskType.GetCoin:
			finished = GameData.selectedLevel.GetCoinCount >= task.exeCount;
			break;
		case TaskType.UseMotor:
			finished = GameData.selectedMotor.motorIndex == task.exeCount;
			break;
		case TaskType.LimitTime:
			finished = GameData.selectedLevel.OverTime <= task.exeCount;
			break;
		case TaskType.UseWeapon:
			finished = GameData.selectedWeapon.weaponIndex == task.exeCount;
			break;
		}
		return finished;
	}
}
