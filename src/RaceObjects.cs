/*
 * At Start, activates the scene object group that matches the selected level's type. Classic and
 * Guide share the classic group, Fence uses obstacle, and Knockout uses eliminate. Groups are only
 * switched on here, never off, and an unknown type just logs an error.
 */
using UnityEngine;

public class RaceObjects : MonoBehaviour
{
    public RacingGameKit.Race_Manager raceManager;
    public GameObject classic;
    public GameObject eliminate;
    public GameObject obstacle;

    void Start()
    {
        switch (GameData.selectedLevel.levelType)
        {
            case LevelType.Classic:
                classic.SetActive(true);
                break;
            case LevelType.Fence:
                obstacle.SetActive(true);
                break;
            case LevelType.Knockout:
                eliminate.SetActive(true);
                break;
            case LevelType.Guide:
                classic.SetActive(true);
                break;
            default:
                Debug.LogError("no such type");
                break;
        }
    }
}
