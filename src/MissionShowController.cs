/*
 * Drives one row of the mission UI. Each frame it resolves its MissionData, falling back to
 * DailyMissions by missionIndex, and redraws the name, reward and description only when the
 * mission's level changes. It then refreshes the progress slider and the claim button from the
 * current level's MissionInfo. ReceiveReward grants the reward and marks the level Received. On
 * the last level it saves that state; on any earlier level it slides the row out, and EndAnimation
 * then advances the saved level, recomputes its state, saves both and slides the row back in.
 */
using UnityEngine;

public class MissionShowController : MonoBehaviour {

	public MissionData missionData;
	
	public int missionIndex;
	
	public DailyMissions dailyMissions;
	
	public UILabel nameLabel;
	
	public UILabel typeLabel;
	
	public UILabel rewardCountLabel;
	
	public UILabel descriptionLabel;
	
	public UISlider progressSlider;
	
	public UILabel progressLabel;
	
	public GameObject receivedButtonGO;
	
	public UIButton receivedButton;

	public UILabel receivedLabel;
	
	public UISprite iconSprite;
	
	public PropSelectedInfo propSelectedInfo;
	
	private MissionInfo missionInfo;
	
	private int missionLevel = -1;

	/// <summary>
	/// exeCount and totalCount cache what the progress label last showed, starting at -1 so the
	/// first Undone pass always draws it.
	/// </summary>
	private int exeCount = -1;

	private int totalCount = -1;
	
	void Start ()
	{
		Update();
	}
	
	void OnEnable ()
	{
		Update();
	}
	
	void Update ()
	{
		UpdateMissionInfo();
	}
	
	private void UpdateMissionInfo()
	{
		if(missionData == null)
		{
			// Once resolved, the field keeps the result, so later frames skip the lookup.
			missionData = dailyMissions.GetMissionData(missionIndex);
		}
		if(missionLevel != missionData.missionLevel)
		{
			missionLevel = missionData.missionLevel;
			// Example: after EndAnimation raises missionData.missionLevel from 0 to 1, this branch
			// picks missinInfo[1] and rewrites the labels for the new goal.
			missionInfo = missionData.missinInfo[missionData.missionLevel];
			UpdateLabel();
		}

		UpdateProgress();
		UpdateButton();
	}
	
	private void UpdateLabel()
	{
		nameLabel.text = missionData.missionName;
		rewardCountLabel.text = "x" + missionInfo.reward.rewardCount;
		
		UpdateIcon();
		UpdateTypeLabel();
		UpdateDescriptionLabel();
	}
	
	private void UpdateIcon()
	{
		switch(missionInfo.reward.type)
		{
			case MissionRewardType.Coin:
				iconSprite.spriteName = "Icon_More_Gold";
				break;
			case MissionRewardType.Diamond:
				iconSprite.spriteName = "Icon_More_Gem";
				break;
			case MissionRewardType.Performance:
				iconSprite.spriteName = "Icon_Prop_Performance";
				break;
			case MissionRewardType.Reserve:
				iconSprite.spriteName = "Icon_Prop_Reserve_Doubled";
				break;
			case MissionRewardType.RevivalSprint:
				iconSprite.spriteName = "Icon_Prop_RevivalSprint";
				break;
			case MissionRewardType.Shield:
				iconSprite.spriteName = "Icon_Prop_Shield";
				break;
			case MissionRewardType.StartSprint:
				iconSprite.spriteName = "Icon_Prop_StartSprint";
				break;
			default:
				// Unknown reward types clear the icon rather than leaving the previous one.
				iconSprite.spriteName = string.Empty;
				break;
		}
	}
	
	private void UpdateTypeLabel()
	{
		switch(missionData.type)
		{
			case MissionType.Add_Up:
				typeLabel.text = "累计";
				break;
			case MissionType.Daily:
				typeLabel.text = "日常";
				break;
			default:
				typeLabel.text = "Error";
				break;
		}
	}
	
	private void UpdateDescriptionLabel()
	{
		// The text is built from a period prefix (cumulative, or same-day cumulative) followed by
		// the goal sentence with totalCount inserted; any unknown type puts Error in the text.
		string timeDes = string.Empty;
		switch(missionData.type)
		{
			case MissionType.Add_Up:
				timeDes = "累计";
				break;
			case MissionType.Daily:
				timeDes = "当日累计";
				break;
			default:
				timeDes = "Error";
				break;
		}
		
		switch(missionInfo.type)
		{
			case MissionInfoType.GetCoin:
				timeDes += "在比赛中收集" + missionInfo.totalCount + "金币";
				break;
			case MissionInfoType.PassLevel:
				timeDes += "通过" + missionInfo.totalCount + "场比赛";
				break;
			case MissionInfoType.Knocked:
				timeDes += "击倒对手" + missionInfo.totalCount + "次";
				break;
			case MissionInfoType.BuyProp:
				timeDes += "使用" + missionInfo.totalCount + "次道具";
				break;
			case MissionInfoType.Roller:
				timeDes += "表演桶滚特技" + missionInfo.totalCount + "次";
				break;
			case MissionInfoType.Spiral:
				timeDes += "表演水平螺旋特技" + missionInfo.totalCount + "次";
				break;
			case MissionInfoType.UpdateMotor:
				timeDes += "强化升级赛车" + missionInfo.totalCount + "次";
				break;
			default:
				timeDes += "Error";
				break;
		}
		descriptionLabel.text = timeDes;
	}
	
	private void UpdateProgress()
	{
		if (missionInfo.state == MissionState.Undone) 
		{
			if (!progressSlider.gameObject.activeInHierarchy)
			{
				progressSlider.gameObject.SetActive(true);
			}
			if(exeCount != missionData.exeCount || totalCount != missionInfo.totalCount)
			{
				exeCount = missionData.exeCount;
				totalCount = missionInfo.totalCount;
				// Example: an exeCount of 3 and a totalCount of 10 set the slider to 0.3 and the
				// label to 3/10. The float cast keeps this from being integer division, which
				// would give 0.
				progressSlider.value = (float)missionData.exeCount / missionInfo.totalCount;
				progressLabel.text = missionData.exeCount + "/" + missionInfo.totalCount;
				if(missionData.exeCount >= missionInfo.totalCount)
				{
					// Reaching the goal flips the shown level to Done, which enables the claim
					// button in the UpdateButton call made right after this in the same frame.
					missionInfo.state = MissionState.Done;
				}
			}
		}
		else 
		{
			if (progressSlider.gameObject.activeInHierarchy)
			{
				progressSlider.gameObject.SetActive(false);
			}
		}
	}
	
	private void UpdateButton()
	{
		if (missionInfo.state == MissionState.Undone)
		{
			if (receivedButtonGO.activeInHierarchy)
			{
				receivedButtonGO.SetActive(false);
			}
		}
		else
		{
			if (!receivedButtonGO.activeInHierarchy)
			{
				receivedButtonGO.SetActive(true);
			}
			// Done enables the button as a claim, while Received leaves it visible but disabled
			// with the already-claimed text. isEnabled is checked first, so the label is rewritten
			// only when the state changes.
			if(missionInfo.state == MissionState.Done)
			{
				if(!receivedButton.isEnabled)
				{
					receivedButton.isEnabled = true;
					receivedLabel.text = "领取";
				}
			}
			else if(receivedButton.isEnabled)
			{
				receivedButton.isEnabled = false;
				receivedLabel.text = "已领取";
			}
		}
	}
	
	public void ReceiveReward()
	{
		switch(missionInfo.reward.type)
		{
			case MissionRewardType.Coin:
				// The stored balance is reloaded before adding, so the new total is built on the
				// saved value.
				GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 0);
				GameData.goldCount += missionInfo.reward.rewardCount;
				CommonUtil.SetDataInt("GoldCount", GameData.goldCount);
				GameAnalytics.CoinBonusAnaytics(missionInfo.reward.rewardCount, CostType.Gold, Umeng.GA.BonusSource.Task);
				break;
			case MissionRewardType.Diamond:
				GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 0);
				GameData.diamondCount += missionInfo.reward.rewardCount;
				CommonUtil.SetDataInt("DiamondCount", GameData.diamondCount);
				GameAnalytics.CoinBonusAnaytics(missionInfo.reward.rewardCount, CostType.Diamond, Umeng.GA.BonusSource.Task);
				break;
			case MissionRewardType.Performance:
				propSelectedInfo.AddPropsCount(PropType.Performance, missionInfo.reward.rewardCount, true);
				break;
			case MissionRewardType.Reserve:
				propSelectedInfo.AddPropsCount(PropType.Reserve, missionInfo.reward.rewardCount, true);
				break;
			case MissionRewardType.RevivalSprint:
				propSelectedInfo.AddPropsCount(PropType.RevivalSprint, missionInfo.reward.rewardCount, true);
				break;
			case MissionRewardType.Shield:
				propSelectedInfo.AddPropsCount(PropType.Shield, missionInfo.reward.rewardCount, true);
				break;
			case MissionRewardType.StartSprint:
				propSelectedInfo.AddPropsCount(PropType.StartSprint, missionInfo.reward.rewardCount, true);
				break;
			default:
				break;
		}
		
		// Because the level is marked Received before the level check, the last level saves
		// Received below. On earlier levels, EndAnimation instead overwrites the saved state with
		// the next level's state.
		missionInfo.state = MissionState.Received;
		
		// Example: with three levels, levels 0 and 1 animate on to the next level, while level 2
		// has no successor and only saves its Received state.
		if(missionData.missionLevel < missionData.missinInfo.Length - 1)
		{
			PlayUpdateAnimation();
		}
		else
		{
			if(missionData.type ==  MissionType.Add_Up)
			{
				GameData.missionDatas[missionData.missionIndex].state = missionInfo.state;
				CommonUtil.SetDataInt("Mission" + missionData.missionIndex + "State", (int)missionInfo.state);
			}
			else
			{
				GameData.dailyMissionDatas[missionIndex].missionData.state = missionInfo.state;
				CommonUtil.SetDataInt("DailyMission" + missionIndex + "State", (int)missionInfo.state);
			}
		}
		
		SoundManager.instance.PlayBuySuccess();
	}
	
	private void PlayUpdateAnimation()
	{
		// Moves the row down to a local y of -500 over half a second; iTween calls EndAnimation on
		// this GameObject when the move completes.
		iTween.MoveTo(this.gameObject, iTween.Hash("y", -500f,"islocal", true, "time",0.5f, "oncomplete", "EndAnimation"));
	}
	
	private void EndAnimation()
	{
		// Daily missions are saved by this row's slot, as in ReceiveReward.
		MissionSaveData saveData = missionData.type == MissionType.Add_Up ? GameData.missionDatas[missionData.missionIndex] : GameData.dailyMissionDatas[missionIndex].missionData;
		string key = missionData.type == MissionType.Add_Up ? "Mission" + missionData.missionIndex : "DailyMission" + missionIndex;
		// The saved level is raised first and then copied to MissionData, so the next Update sees
		// a changed level and redraws the labels for it.
		saveData.missionLevel ++;
		missionData.missionLevel = saveData.missionLevel;
		CommonUtil.SetDataInt(key + "Level", 
			saveData.missionLevel);
		
		// Progress carries over: an exeCount of 12 against a next goal of 20 makes the new level
		// Undone, while 25 would make it Done at once.
		if(missionData.exeCount < missionData.missinInfo[missionData.missionLevel].totalCount)
		{
			saveData.state = MissionState.Undone;
		}
		else
		{
			saveData.state = MissionState.Done;
		}
		
		CommonUtil.SetDataInt(key + "State", (int)saveData.state);
		
		// The row jumps above its slot to a local y of 500 and slides back to 0, so it appears to
		// drop in with the next level.
		gameObject.transform.localPosition = new Vector3(0,500,0);
	
		iTween.MoveTo(this.gameObject, iTween.Hash("y", 0f,"islocal", true, "time",0.5f));		
	}
}
