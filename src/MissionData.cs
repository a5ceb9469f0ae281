/*
 * Mirrors one mission's saved progress onto a scene component. For cumulative (Add_Up) missions,
 * Update runs every frame and also on start and enable, copying the level, the execution count and
 * the current level's state from GameData.missionDatas at missionIndex. UpdateExeCount works the
 * other way: it takes the matching lifetime counter from MissionDataCollector, recomputes Done or
 * Undone against the current level's totalCount, and saves the count and state under CommonUtil
 * keys built from missionIndex.
 */
using UnityEngine;

public class MissionData : MonoBehaviour {

	public int missionIndex;
	
	public string missionName;
	
	public MissionType type;
	
	public int missionLevel;
	
	public int exeCount;
	
	/// <summary>
	/// One entry per mission level, indexed by missionLevel, so the level read from GameData has to
	/// stay below this array's length.
	/// </summary>
	public MissionInfo[] missinInfo;
	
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
		if(type == MissionType.Add_Up)
		{
			missionLevel = GameData.missionDatas[missionIndex].missionLevel;
			exeCount = GameData.missionDatas[missionIndex].exeCount;
			// Only the entry for the current level receives the saved state; entries for other
			// levels keep whatever state they already had.
			missinInfo[missionLevel].state = GameData.missionDatas[missionIndex].state;
		}
	}
	
	public void UpdateExeCount()
	{
		if(type == MissionType.Add_Up)
		{
			switch(missinInfo[missionLevel].type)
			{
				case MissionInfoType.PassLevel:
					GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.passLevelCount;
					break;
				case MissionInfoType.BuyProp:
					GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.buyPropCount;
					break;
				case MissionInfoType.UpdateMotor:
					GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.updateMotorCount;
					break;
				case MissionInfoType.GetCoin:
					GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.coinGetCount;
					break;
				case MissionInfoType.Roller:
					GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.rollerCount;
					break;
				case MissionInfoType.Spiral:
					GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.spiralCount;
					break;
				case MissionInfoType.Knocked:
					GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.knockedCount;
					break;
				default:
					break;
			}
			
			// A Received mission keeps its state, but its count is still saved below.
			if(GameData.missionDatas[missionIndex].state != MissionState.Received)
			{
				if(GameData.missionDatas[missionIndex].exeCount >= missinInfo[missionLevel].totalCount)
				{
					GameData.missionDatas[missionIndex].state = MissionState.Done;
				}
				else
				{
					GameData.missionDatas[missionIndex].state = MissionState.Undone;	
				}
				
				CommonUtil.SetDataInt("Mission" + missionIndex + "State", (int)GameData.missionDatas[missionIndex].state);
			}
			CommonUtil.SetDataInt("Mission" + missionIndex + "Count", GameData.missionDatas[missionIndex].exeCount);
		}
	}
}
