/*
 * Links the three saved daily mission slots to their MissionData definitions. Update copies each
 * slot's saved level, count and state into the definition it points at, and runs on enable, on
 * start and every frame. UpdateExeCount goes the other way: it pulls the daily counter matching
 * each slot's mission type, re-derives Done or Undone, and saves both.
 */
using UnityEngine;

public class DailyMissions : MonoBehaviour
{
    public MissionData[] dailyMissionDatas;

    private void OnEnable()
    {
        this.Update();
    }

    private void Start()
    {
        this.Update();
    }

    private void Update()
    {
        // Each missionIndex must index dailyMissionDatas.
        for (int i = 0; i < GameData.dailyMissionCount; i++)
        {
            // The slot's missionIndex selects the definition, so only the definitions picked by
            // the three slots are written here.
            this.dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].missionLevel = GameData.dailyMissionDatas[i].missionData.missionLevel;
            this.dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].exeCount = GameData.dailyMissionDatas[i].missionData.exeCount;
            // The state lands on the missinInfo entry at the level copied just above, so that
            // level must be a valid index into missinInfo.
            this.dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].missinInfo[this.dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].missionLevel].state = GameData.dailyMissionDatas[i].missionData.state;
        }
    }

    public MissionData GetMissionData(int index)
    {
        // index is a slot number from 0 to 2, not a definition index; the slot's stored
        // missionIndex is looked up first.
        return this.dailyMissionDatas[GameData.dailyMissionDatas[index].missionIndex];
    }

    public void UpdateExeCount()
    {
        for (int i = 0; i < GameData.dailyMissionCount; i++)
        {
            // The type is read at the slot's saved level; types without a case leave exeCount
            // unchanged.
            switch (this.dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].missinInfo[GameData.dailyMissionDatas[i].missionData.missionLevel].type)
            {
                case MissionInfoType.GetCoin:
                    GameData.dailyMissionDatas[i].missionData.exeCount = MissionDataCollector.dailyCoinGetCount;
                    break;

                case MissionInfoType.Roller:
                    GameData.dailyMissionDatas[i].missionData.exeCount = MissionDataCollector.dailyRollerCount;
                    break;

                case MissionInfoType.Spiral:
                    GameData.dailyMissionDatas[i].missionData.exeCount = MissionDataCollector.dailySpiralCount;
                    break;

                case MissionInfoType.Knocked:
                    GameData.dailyMissionDatas[i].missionData.exeCount = MissionDataCollector.dailyKnockedCount;
                    break;

                case MissionInfoType.BuyProp:
                    GameData.dailyMissionDatas[i].missionData.exeCount = MissionDataCollector.dailyBuyPropCount;
                    break;

                default:
                    break;
            }
            // A Received slot keeps its state. Otherwise, with totalCount 5, a count of 4 gives
            // Undone and 5 or more gives Done.
            if (GameData.dailyMissionDatas[i].missionData.state != MissionState.Received)
            {
                if (GameData.dailyMissionDatas[i].missionData.exeCount >= this.dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].missinInfo[GameData.dailyMissionDatas[i].missionData.missionLevel].totalCount)
                {
                    GameData.dailyMissionDatas[i].missionData.state = MissionState.Done;
                }
                else
                {
                    GameData.dailyMissionDatas[i].missionData.state = MissionState.Undone;
                }
                // This key equals DAILY + MISSION + i + STATE, the key LoadMissionData reads back,
                // e.g. DailyMission1State.
                CommonUtil.SetDataInt("DailyMission" + i.ToString() + "State", (int) GameData.dailyMissionDatas[i].missionData.state);
            }
            CommonUtil.SetDataInt("DailyMission" + i.ToString() + "Count", GameData.dailyMissionDatas[i].missionData.exeCount);
        }
    }
}
