/*
 * Runs the loading screen before a race. Each frame it shows or hides info panels by menu type and
 * by whether the guide scene is selected. On the first frame in START_LOAD it stops menu music,
 * plays the start sound, schedules FinishStartSound for that sound's length and starts loadScene.
 * loadScene resets race data in GameData, spends hired-motor and weapon uses and begins the async
 * scene load. Scene activation is held back while the sound plays and released by
 * FinishStartSound.
 */
using UnityEngine;
using System.Collections;

public class LevelLoad : MonoBehaviour
{
    public MenuRootController menuController;
    public PropSelectedInfo selectedProp;
    public GameObject motorCamera;
    public GameObject guideBoard;
    public GameObject icon;
    public GameObject label;
    public GameObject taskInfo;
    public GameObject tipInfo;
    public GameObject recordInfo;
    public GameObject guideInfo;
    public GameObject levelInfo;
    public UISprite mapSprite;
    /// <summary>
    /// Guards the one-time start of loading; OnEnable clears it, so each time the screen is shown a
    /// new load can begin.
    /// </summary>
    bool isStartLoading;
    AsyncOperation asyncOP;
    /// <summary>
    /// True from the start of the race sound until FinishStartSound; while it is true, Update keeps
    /// scene activation off.
    /// </summary>
    bool isPlaySound;

    // Use this for initialization
    void Start()
    {
        // OnEnable runs first; when it has already started the load, resetting here would start it
        // a second time.
        if (isStartLoading)
            return;
        isStartLoading = false;
        isPlaySound = false;
        asyncOP = null;
        // Calling Update directly sets the panels for the current state before the first frame is
        // drawn.
        Update();
    }

    void OnEnable()
    {
        isStartLoading = false;
        isPlaySound = false;
        asyncOP = null;
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        if (menuController.currentType() == MenuType.START_LOAD)
        {
            if (!icon.activeInHierarchy)
                icon.SetActive(true);
            if (!label.activeInHierarchy)
                label.SetActive(true);

            if (taskInfo.activeInHierarchy)
                taskInfo.SetActive(false);

            if (!tipInfo.activeInHierarchy)
                tipInfo.SetActive(true);

            if (GameData.isInGuideScene)
            {
                if (levelInfo.activeInHierarchy)
                    levelInfo.SetActive(false);

                if (recordInfo.activeInHierarchy)
                    recordInfo.SetActive(false);

                if (!guideInfo.activeInHierarchy)
                    guideInfo.SetActive(true);

                // The guide scene runs with missiles off; other levels turn them on.
                GameData.useMissileEnable = false;
            }
            else
            {
                if (!levelInfo.activeInHierarchy)
                    levelInfo.SetActive(true);

                if (!recordInfo.activeInHierarchy)
                    recordInfo.SetActive(true);

                if (guideInfo.activeInHierarchy)
                    guideInfo.SetActive(false);

                GameData.useMissileEnable = true;
            }
            if (!isStartLoading)
            {
                isStartLoading = true;
                SoundManager.instance.StopMenuBackGroundMusic();
                isPlaySound = true;
                // PlayStartRace's return value is the delay, so activation is released once that
                // many seconds have passed.
                Invoke("FinishStartSound", SoundManager.instance.PlayStartRace());
                // StartCoroutine runs loadScene up to its yield within this call, so asyncOP is
                // already set when the check below runs in this same frame, and activation is held
                // back at once.
                StartCoroutine(loadScene());
            }
        }
        else
        {
            if (icon.activeInHierarchy)
                icon.SetActive(false);
            if (label.activeInHierarchy)
                label.SetActive(false);

            if (!taskInfo.activeInHierarchy)
                taskInfo.SetActive(true);

            if (tipInfo.activeInHierarchy)
                tipInfo.SetActive(false);

            if (guideInfo.activeInHierarchy)
                guideInfo.SetActive(false);

            if (!levelInfo.activeInHierarchy)
                levelInfo.SetActive(true);

            if (!recordInfo.activeInHierarchy)
                recordInfo.SetActive(true);
        }
        if (asyncOP != null)
        {
            // Unity reports progress 1 only after activation is allowed; with activation off it
            // stops at 0.9, so this branch waits for FinishStartSound.
            if (asyncOP.progress >= 1f)
            {
                motorCamera.SetActive(false);
                SoundManager.instance.CloseListener();

                if (GameData.isInGuideScene)
                {
                    guideBoard.SetActive(true);
                }
            }

            // Runs each frame while the start sound plays; once FinishStartSound clears
            // isPlaySound, this no longer touches activation.
            if (isPlaySound && asyncOP.allowSceneActivation)
                asyncOP.allowSceneActivation = false;
        }
    }

    public void FinishStartSound()
    {
        // Guarded because asyncOP is null until loadScene has run.
        if (asyncOP != null)
            asyncOP.allowSceneActivation = true;
        isPlaySound = false;
    }

    IEnumerator loadScene()
    {
        // Guide runs are not reported to level analytics.
        if (!GameData.isInGuideScene)
        {
            GameAnalytics.LevelAnalytics(GameData.selectedLevel.seasonIndex, GameData.selectedLevel.levelIndex, false, false);
        }

        GameData.isStartToPlay = true;

        if (GameData.isButtonMode)
        {
            GameData.isTurnLeft = false;
            GameData.isTurnRight = false;
        }

        GameData.selectedProp = selectedProp;
        // selectedProp must be set and initialised here, because InitMotorInfo and InitWeaponInfo
        // read it and add to its values.
        GameData.selectedProp.InitSeletedProps();

        InitLevelInfo();
        InitMotorInfo();

        if (!GameData.isInGuideScene)
        {
            InitWeaponInfo();
        }

        // Loading starts only after all race data above is prepared.
        asyncOP = Application.LoadLevelAsync(GameData.selectedLevel.levelScene);
        yield return asyncOP;
    }

    void InitLevelInfo()
    {
        if (GameData.selectedLevel.isNew)
        {
            // The new flag is cleared on both the selected copy and seasonDatas, and saved under a
            // key such as "Season0Level2New" for season 0, level 2.
            GameData.selectedLevel.isNew = GameData.seasonDatas[GameData.selectedLevel.seasonIndex].levelDatas[GameData.selectedLevel.levelIndex].isNew = false;
            CommonUtil.SetDataBool("Season" + GameData.selectedLevel.seasonIndex + "Level" + GameData.selectedLevel.levelIndex + "New", false);
        }

        GameData.selectedLevel.CountDownTime = 4;
        GameData.selectedLevel.DamageCount = 0;
        GameData.selectedLevel.SpiralCount = 0;
        GameData.selectedLevel.RollerCount = 0;
        GameData.selectedLevel.KnockedCount = 0;
        GameData.selectedLevel.GetCoinCount = 0;
        GameData.selectedLevel.CurrentSpeed = 0;
        GameData.selectedLevel.CurrentLap = 1;
        // Rank starts at last place: with 6 players, CurrentRank and OverRank both begin at 6.
        GameData.selectedLevel.CurrentPlayerCount = GameData.selectedLevel.GetPlayerCount();
        GameData.selectedLevel.CurrentRank = GameData.selectedLevel.GetPlayerCount();

        GameData.selectedLevel.CurrentTime = 0.0f;
        GameData.selectedLevel.CurrentNitrogenCount = 0.0f;
        GameData.selectedLevel.CurrentCountDownTime = GameData.baseKnockoutTime;

        GameData.selectedLevel.OverRank = GameData.selectedLevel.GetPlayerCount();
        GameData.selectedLevel.OverTime = 0.0f;

        GameData.selectedLevel.isResetGame = false;
        GameData.selectedLevel.isWrongWay = false;

        GameData.selectedLevel.isPrewarm = true;
        GameData.selectedLevel.isFail = true;
    }

    void InitMotorInfo()
    {
        // Units 0 to 3 feed the engine, brake, nitrogen and tire values. Each of the first three
        // is base × (1 + unitValue / motorUnitMaxValue), so a unit whose value equals the maximum
        // doubles its base.
        GameData.selectedMotor.CurrentEngineValue = (1 + GameData.selectedMotor.motorUnits[0].unitGradeInfos[GameData.selectedMotor.motorUnits[0].unitGrade].unitValue / GameData.motorUnitMaxValue) * GameData.motorEngineBaseValue;
        GameData.selectedMotor.CurrentBrakeValue = (1 + GameData.selectedMotor.motorUnits[1].unitGradeInfos[GameData.selectedMotor.motorUnits[1].unitGrade].unitValue / GameData.motorUnitMaxValue) * GameData.motorBrakeBaseValue;
        GameData.selectedMotor.CurrentNitrogenValue = (1 + GameData.selectedMotor.motorUnits[2].unitGradeInfos[GameData.selectedMotor.motorUnits[2].unitGrade].unitValue / GameData.motorUnitMaxValue) * GameData.motorNitrogenBaseValue;
        // Miss rate drops by baseMissRate per brake grade: with baseMissRate 0.05 and grade 4, it
        // is 1 − 0.2 = 0.8.
        GameData.selectedMotor.CurrentMissRate = 1f - GameData.baseMissRate * GameData.selectedMotor.motorUnits[1].unitGrade;

        if (GameData.selectedProp.isPerformance)
        {
            // A performance prop scales all three values by 1 + performanceValue / 100; a value of
            // 20 multiplies each by 1.2.
            GameData.selectedMotor.CurrentEngineValue = GameData.selectedMotor.CurrentEngineValue * (1f + GameData.selectedProp.performanceValue / 100f);
            GameData.selectedMotor.CurrentBrakeValue = GameData.selectedMotor.CurrentBrakeValue * (1f + GameData.selectedProp.performanceValue / 100f);
            GameData.selectedMotor.CurrentNitrogenValue = GameData.selectedMotor.CurrentNitrogenValue * (1f + GameData.selectedProp.performanceValue / 100f);
        }

        if (GameData.selectedMotor.isHired)
        {
            // The remaining count is reread from storage, decremented and saved back, so each race
            // start spends one hire.
            GameData.motorDatas[GameData.selectedMotor.motorIndex].hiredTimes = CommonUtil.GetDataInt("Motor" + GameData.selectedMotor.motorIndex + "HiredTimes", 0);
            GameData.motorDatas[GameData.selectedMotor.motorIndex].hiredTimes--;
            CommonUtil.SetDataInt("Motor" + GameData.selectedMotor.motorIndex + "HiredTimes", GameData.motorDatas[GameData.selectedMotor.motorIndex].hiredTimes);
            // When hires run out, for example 1 becoming 0, the motor is unhired and locked again,
            // both in memory and in storage.
            if (GameData.motorDatas[GameData.selectedMotor.motorIndex].hiredTimes <= 0)
            {
                GameData.motorDatas[GameData.selectedMotor.motorIndex].isHired = false;
                CommonUtil.SetDataBool("Motor" + GameData.selectedMotor.motorIndex + "Hired", GameData.motorDatas[GameData.selectedMotor.motorIndex].isHired);
                GameData.motorDatas[GameData.selectedMotor.motorIndex].isLock = true;
                CommonUtil.SetDataBool("Motor" + GameData.selectedMotor.motorIndex + "Lock", GameData.motorDatas[GameData.selectedMotor.motorIndex].isLock);
            }
        }

        // The tire value is used as is, without the base scaling applied above.
        GameData.selectedMotor.CurrentTireValue = GameData.selectedMotor.motorUnits[3].unitGradeInfos[GameData.selectedMotor.motorUnits[3].unitGrade].unitValue;

        GameAnalytics.UsePropAnaytics("Motor_" + GameData.selectedMotor.motorType, GameData.selectedMotor.unLockCost.type, GameData.selectedMotor.unLockCost.value);
    }

    void InitWeaponInfo()
    {
        // A use is spent unless the weapon is permanent or this race's random prop is itself a
        // weapon. The count is reread from storage, decremented and saved, so 3 becomes 2.
        if (!GameData.selectedWeapon.isForever && !(GameData.randomProp != null && GameData.randomProp.type == PropType.Weapon))
        {
            GameData.weaponDatas[GameData.selectedWeapon.weaponIndex].weaponCount = CommonUtil.GetDataInt("Weapon" + GameData.selectedWeapon.weaponIndex + "Count", 0);
            GameData.weaponDatas[GameData.selectedWeapon.weaponIndex].weaponCount--;
            CommonUtil.SetDataInt("Weapon" + GameData.selectedWeapon.weaponIndex + "Count", GameData.weaponDatas[GameData.selectedWeapon.weaponIndex].weaponCount);
        }

        // Bonuses add to whatever selectedProp already holds: a Bat adds 30 nitrogen, a Chain 20
        // coins, and a Cactus only turns on auto nitrogen.
        switch (GameData.selectedWeapon.type)
        {
            case WeaponType.Bat:
                GameData.selectedProp.isNitrogen = true;
                GameData.selectedProp.nitrogenValue = GameData.selectedProp.nitrogenValue + 30;
                break;
            case WeaponType.Chain:
                GameData.selectedProp.isCoin = true;
                GameData.selectedProp.coinValue = GameData.selectedProp.coinValue + 20;
                break;
            case WeaponType.Cactus:
                GameData.selectedProp.isAutoNitrogen = true;
                break;
            default:
                break;
        }
        // The base nitrogen is added for every weapon type, after any Bat bonus.
        GameData.selectedProp.nitrogenValue = GameData.selectedProp.nitrogenValue + GameData.baseNitrogenValue;

        GameAnalytics.UsePropAnaytics("Weapon_" + GameData.selectedWeapon.type, GameData.selectedWeapon.buyCost.type, GameData.selectedWeapon.buyCost.value);

        // InitWeaponInfo runs only outside the guide scene, so only a normal level clears and
        // saves the first-start flag.
        if (GameData.isFirstTimeStart)
        {
            GameData.isFirstTimeStart = false;

            CommonUtil.SetDataBool("isFirstTimeStart", GameData.isFirstTimeStart);
        }
    }
}
