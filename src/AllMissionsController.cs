using UnityEngine;

/// <summary>
/// Groups the cumulative missions and the daily missions.
/// </summary>
public class AllMissionsController : MonoBehaviour
{
    public MissionData[] addUpMissions;
    public DailyMissions dailyMissions;

    /// <summary>
    /// Counts finished but unclaimed missions over 10 long-term and 3 daily slots. These literals
    /// must match GameData.missionCount and dailyMissionCount.
    /// </summary>
    public int DoneCount()
    {
        int num = 0;
        for (int i = 0; i < 10; i++)
        {
            if (GameData.missionDatas[i].state == MissionState.Done)
            {
                num++;
            }
        }
        for (int j = 0; j < 3; j++)
        {
            if (GameData.dailyMissionDatas[j].missionData.state == MissionState.Done)
            {
                num++;
            }
        }
        return num;
    }

    private void Start()
    {
    }

    public void UpdateAllMissions()
    {
        for (int i = 0; i < this.addUpMissions.Length; i++)
        {
            this.addUpMissions[i].UpdateExeCount();
        }
        this.dailyMissions.UpdateExeCount();
    }
}
