/*
 * Holds the current loading and race phase in one static field that any code can read or set,
 * starting at LoadStaticScene.
 */
using UnityEngine;

public class GameState  {

    public enum  GameStateEnum
    {
        LoadStaticScene,
        LoadDynamicScene,
        LoadOptimizeObject,
        EnablePlugins,
        PrepareRace,
        RaceReady,
        RaceStart,
        RaceFinish,
	}

    public static GameStateEnum state = GameStateEnum.LoadStaticScene;
}
