/*
 * Refreshes mission progress and counts claimable missions: UpdateAllMissions asks each long-term
 * MissionData and the daily set to recount, and DoneCount tallies Done states straight from
 * GameData's static arrays.
 */
using UnityEngine;

public class AllMissionsController : MonoBehaviour
{
    public MissionData[] addUpMissions;
    public DailyMissions dailyMissions;

    /// <summary>
    /// Counts finished but unclaimed missions over the GameData.missionCount long-term and
    /// dailyMissionCount daily slots.
    /// </summary>
    public int DoneCount()
    {
        int doneCount = 0;
        // These are the arrays LoadMissionData fills; if this runs before that load, they are null
        // and the loop throws.
        for (int i = 0; i < GameData.missionCount; i++)
        {
            if (GameData.missionDatas[i].state == MissionState.Done)
            {
                doneCount++;
            }
        }
        for (int j = 0; j < GameData.dailyMissionCount; j++)
        {
            if (GameData.dailyMissionDatas[j].missionData.state == MissionState.Done)
            {
                doneCount++;
            }
        }
        return doneCount;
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
        // Runs after the long-term missions; the daily set also saves each slot's count and state.
        this.dailyMissions.UpdateExeCount();
    }
}
