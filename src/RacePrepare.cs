/*
 * Sets up the race at start. ChooseRace activates the spawn set chosen by the level and configures
 * its race manager, ApplyAIMotor fills the AI prefab slots, and ChooseMotor configures the
 * player's motor from the selected upgrades and weapon. StartRace marks the game ready, starts
 * MyRaceManager recording, and arms a flag that starts the race manager in the next LateUpdate.
 * GameStaticData.myRaceManager and motorInfo must already be set when this Start runs.
 */
using UnityEngine;

public class RacePrepare:MonoBehaviour
{
    public RaceObjects[] raceObjs;

    bool start = false;
    void Start ()
    {
        GameStaticData.racePrepare = this;
        // ChooseRace must come first, because it publishes the race manager and sets RacePlayers,
        // which ApplyAIMotor loops over.
        ChooseRace();
        ApplyAIMotor();
        ChooseMotor();
    }
    void LateUpdate()
    {
        if (start)
        {
            // Cleared first so the race manager's StartRace runs once per StartRace call.
            start = false;
            GameStaticData.raceManager.StartRace();
        }
    }
    void ChooseRace()
    {
        raceObjs[GameData.selectedLevel.spawnIndex].gameObject.SetActive(true);
        GameStaticData.raceManager = raceObjs[GameData.selectedLevel.spawnIndex].raceManager;
        GameStaticData.raceManager.RaceLaps = GameData.selectedLevel.lapCount;
        GameStaticData.raceManager.RacePlayers = GameData.selectedLevel.GetPlayerCount();
        GameStaticData.myRaceManager.racerTotal = GameStaticData.raceManager.RacePlayers;
    }

    void ChooseMotor()
    {
        int index = ChooseMotorFromType.Choose(GameData.selectedMotor.motorType);

        MotorControl control = GameStaticData.motorInfo.playerMotors[index].GetComponent<MotorControl>();
        control.torque = GameData.selectedMotor.CurrentEngineValue;
        control.brakeTorque = GameData.selectedMotor.CurrentBrakeValue;
        control.maxSteerAngle = GameData.selectedMotor.CurrentTireValue;
        control.nitroTorque = GameData.selectedMotor.CurrentNitrogenValue;

        MotorInput input = GameStaticData.motorInfo.playerMotors[index].GetComponent<MotorInput>();
        input.weapon = GameData.selectedWeapon.type;

        // The configured player motor object becomes the race manager's human racer prefab.
        GameStaticData.raceManager.HumanRacerPrefab = GameStaticData.motorInfo.playerMotors[index];
    }

    public void StartRace()
    {
        start = true;
        GameState.state = GameState.GameStateEnum.RaceReady;
        GameStaticData.myRaceManager.startRecord = true;
    }

    void ApplyAIMotor()
    {
        // There is one slot per racer besides the player. When the level's aiInfos are present,
        // entry i fills slot i, so there must be at least RacePlayers − 1 entries; otherwise each
        // slot gets a ChuanQi motor at VeryEasy with a Cactus.
        for (int i = 0; i < GameStaticData.raceManager.RacePlayers - 1; i++)
        {
            if (GameData.selectedLevel.aiInfos != null && GameData.selectedLevel.aiInfos.Length > 0)
            {

                GameStaticData.raceManager.AIRacerPrefab[i] = ChooseAiMotor(GameData.selectedLevel.aiInfos[i].motorType);
                MotorInputAi ai = GameStaticData.raceManager.AIRacerPrefab[i].GetComponent<MotorInputAi>();
                ai.motorAttributeAll = ChooseAILevel(GameData.selectedLevel.aiInfos[i].aiLevel);
                ai.weapon = GameData.selectedLevel.aiInfos[i].weaponType;
            }
            else
            {
                GameStaticData.raceManager.AIRacerPrefab[i] = ChooseAiMotor(MotorType.ChuanQi);
                MotorInputAi ai = GameStaticData.raceManager.AIRacerPrefab[i].GetComponent<MotorInputAi>();
                ai.motorAttributeAll = ChooseAILevel(AILevel.VeryEasy);
                ai.weapon = WeaponType.Cactus;
            }
        }
    }

    GameObject ChooseAiMotor(MotorType type)
    {
        return GameStaticData.motorInfo.AiMotors[ChooseMotorFromType.Choose(type)];
    }

    AIMotorAttributeAll ChooseAILevel(AILevel aiLevel)
    {
        // TooEasy uses index 6, and VeryEasy through the last level use indices 0 to 5 in order;
        // any other value returns null.
        switch (aiLevel)
        {
            case AILevel.TooEasy:
                return GameStaticData.motorInfo.aiLevelPrefab[6];
            case AILevel.VeryEasy:
                return GameStaticData.motorInfo.aiLevelPrefab[0];
            case AILevel.Easy:
                return GameStaticData.motorInfo.aiLevelPrefab[1];
            case AILevel.Mid:
                return GameStaticData.motorInfo.aiLevelPrefab[2];
            case AILevel.Hard:
                return GameStaticData.motorInfo.aiLevelPrefab[3];
            case AILevel.VeryHard:
                return GameStaticData.motorInfo.aiLevelPrefab[4];
            case AILevel.Shit:
                return GameStaticData.motorInfo.aiLevelPrefab[5];
        }

        return null;
    }
}
