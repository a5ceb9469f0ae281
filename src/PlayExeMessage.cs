/*
 * Routes in-race commands between the UI, menus, sound and gameplay. UI buttons and input call its
 * public methods, which either raise static events that race objects subscribe to, or bump
 * counters on GameData.selectedLevel and pass them to a RaceInfoShow panel. Pause, resume and the
 * knocked or damage overlays go through MenuRootController, so ShowMenu and BackMenu calls are
 * meant to pair up. Leaving a race goes through BackMain and then the BackToMenu coroutine. The
 * private flags set by RestartGame, BackLevel or NextLevel pick which menu that coroutine opens,
 * and it clears them at its end.
 */
using UnityEngine;
using System.Collections;

public class PlayExeMessage : MonoBehaviour
{
    /// <summary>
    /// Each parameterless event below is raised only by its matching public method, after a null
    /// check, so raising one with no subscribers does nothing; being static, handlers stay
    /// registered after this component is destroyed unless they remove themselves.
    /// </summary>
    public delegate void OnPauseGame();
    public static event OnPauseGame doPauseGame;

    public delegate void OnResumeGame();
    public static event OnResumeGame doResumeGame;

    public delegate void OnResetGame();
    public static event OnResetGame doResetGame;

    public delegate void OnStartGame();
    public static event OnStartGame doStartGame;

    public delegate void OnChangeCamera();
    public static event OnChangeCamera doChangeCamera;

    public delegate void OnStartBrakeMotor();
    public static event OnStartBrakeMotor doStartBrakeMotor;

    public delegate void OnEndBrakeMotor();
    public static event OnEndBrakeMotor doEndBrakeMotor;

    public delegate void OnStartSpeedMotor();
    public static event OnStartSpeedMotor doStartSpeedMotor;

    public delegate void OnEndSpeedMotor();
    public static event OnEndSpeedMotor doEndSpeedMotor;

    public delegate void OnUseMissile();
    public static event OnUseMissile doUseMissile;

    public delegate void OnUseWeapon();
    public static event OnUseWeapon doUseWeapon;

    public delegate void OnCloseAll();
    public static event OnCloseAll doCloseAll;
    /// <summary>
    /// Assigned in Start, so until the first Start of this component it is null or still points at
    /// an earlier instance.
    /// </summary>
    public static PlayExeMessage instance;

    public GarageManager garageManager;
    public GameObject motorCamera;

    public RaceInfoShow raceInfoShow;
    /// <summary>
    /// Used instead of raceInfoShow only when GameData.isButtonMode is set outside the guide scene;
    /// in the guide scene raceInfoShow is used even in button mode.
    /// </summary>
    public RaceInfoShow buttonRaceInfoShow;
    public AllMissionsController missionController;
    public SeasonShowController seasonController;


    public GameObject guideBoard;
    public GuideLevel guideLevel;

    /// <summary>
    /// Shows "x" plus the knocked count and is rewritten on every CollectKnocked call.
    /// </summary>
    public UILabel knockedLabel;

    /// <summary>
    /// Set by RestartGame, BackLevel and NextLevel just before BackMain, read by BackToMenu and
    /// reset there; if several were set, the restart branch wins, then back level, then next level.
    /// </summary>
    private bool isRestart;
    private bool isBackLevel;
    private bool isNextLevel;

    void Start()
    {
        instance = this;
        // Clears the dialog flag so the Escape and application-pause checks below are active from
        // this component's start.
        GameData.isShowDialog = false;
    }

    void Update()
    {
        // Escape pauses only while no dialog is shown and the current menu is one of the two play
        // screens; in pause, over or other menus it does nothing here.
        if (!GameData.isShowDialog && Input.GetKeyDown(KeyCode.Escape))
        {
            if (MenuRootController.instance.currentType() == MenuType.PLAY || MenuRootController.instance.currentType() == MenuType.BUTTON_PLAY)
            {
                PauseGame();
            }
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Only the going-to-background case (pauseStatus true) is handled, with the same dialog
        // and play-screen checks as Escape, so the player returns to the pause menu rather than
        // live play.
        if (pauseStatus && !GameData.isShowDialog) 
        {
            if (MenuRootController.instance.currentType() == MenuType.PLAY || MenuRootController.instance.currentType() == MenuType.BUTTON_PLAY)
            {
                PauseGame();
            }
        }
    }

    public void PrepareFinish()
    {
        StartGame();
    }

    public void StartGame()
    {
        // Clearing first leaves the countdown as the only menu; doStartGame then lets subscribers
        // begin the race.
        MenuRootController.instance.ClearMenu();
        MenuRootController.instance.ShowMenu(MenuType.COUNT_DOWN);

        if (doStartGame != null)
        {
            doStartGame();
        }
    }

    public void PauseGame()
    {
        // Shows the pause menu over the play screen; ResumeGame's BackMenu removes it.
        // OnlyPauseGame is public so callers can halt gameplay through the event without the menu
        // or music change.
        MenuRootController.instance.ShowMenu(MenuType.PAUSE);
        SoundManager.instance.PauseGameBackGroundMusic();
        OnlyPauseGame();
    }

    public void OnlyPauseGame()
    {
        if (doPauseGame != null)
        {
            doPauseGame();
        }
    }

    public void ChangeCamera()
    {
        if (doChangeCamera != null)
        {
            doChangeCamera();
        }
    }

    public void ResumeGame()
    {
        // BackMenu removes the pause menu, then the current type is forced to BUTTON_PLAY or PLAY
        // by input mode; in the guide scene the type is left as BackMenu set it.
        MenuRootController.instance.BackMenu();

        if (!GameData.isInGuideScene)
        {
            if (GameData.isButtonMode)
            {
                MenuRootController.instance.ChangeCurrentType(MenuType.BUTTON_PLAY);
            }
            else
            {
                MenuRootController.instance.ChangeCurrentType(MenuType.PLAY);
            }
        }

        SoundManager.instance.ResumeGameBackGroundMusic();
        // As with OnlyPauseGame, this raises only the resume event, with no menu or music change.
        OnlyResumGame();

    }

    public void OnlyResumGame()
    {
        if (doResumeGame != null)
        {
            doResumeGame();
        }
    }

    public void ResetGame()
    {
        if (doResetGame != null)
        {
            doResetGame();
        }
    }

    public void OverGame()
    {
        // In the guide scene the finish guide replaces the over menu, and the background music is
        // not stopped.
        if (GameData.isInGuideScene)
        {
            GuideExeMessage.instance.ShowGuide(GuideType.FINISH);
        }
        else
        {
            SoundManager.instance.StopGameBackGroundMusic();
            MenuRootController.instance.ShowMenu(MenuType.OVER);
        }
    }

    public void RestartGame()
    {
        // Flag must be set before BackMain, because BackToMenu reads it to restart the guide or
        // open the prop or garage menu.
        isRestart = true;
        BackMain();
    }

    #region 搜集信息

    public void CollectRoller()
    {
        // The counter is incremented before the panel reads it, so going from 2 to 3 rolls shows
        // x3.
        GameData.selectedLevel.RollerCount++;
        if (GameData.isInGuideScene)
        {
            raceInfoShow.ShowCollectRoller();
        }
        else if (GameData.isButtonMode)
        {
            buttonRaceInfoShow.ShowCollectRoller();
        }
        else
        {
            raceInfoShow.ShowCollectRoller();
        }

        SoundManager.instance.PlayStuntVoices();

    }

    public void CollectSpiral()
    {
        GameData.selectedLevel.SpiralCount++;
        if (GameData.isInGuideScene)
        {
            raceInfoShow.ShowCollectSpiral();
        }
        else if (GameData.isButtonMode)
        {
            buttonRaceInfoShow.ShowCollectSpiral();
        }
        else
        {
            raceInfoShow.ShowCollectSpiral();
        }

        SoundManager.instance.PlayStuntVoices();

    }

    public void CollectKnocked()
    {
        GameData.selectedLevel.KnockedCount++;

        if (GameData.isInGuideScene)
        {
            raceInfoShow.ShowCollectKnocked();
        }
        else if (GameData.isButtonMode)
        {
            buttonRaceInfoShow.ShowCollectKnocked();
        }
        else
        {
            raceInfoShow.ShowCollectKnocked();
        }

        // The knocked overlay is shown only from a play screen, so a second knock while it is up
        // does not show it again; the label and sound still update.
        if (MenuRootController.instance.currentType() == MenuType.PLAY || MenuRootController.instance.currentType() == MenuType.BUTTON_PLAY)
        {
            MenuRootController.instance.ShowMenu(MenuType.KNOCKED);
        }

        knockedLabel.text = "x" + GameData.selectedLevel.KnockedCount;

        SoundManager.instance.PlayStuntVoices();

    }

    public void RecoverKnocked()
    {
        // Returns from the overlay only if KNOCKED is still the current menu, so a recovery after
        // another menu has taken over leaves the menus alone.
        if (MenuRootController.instance.currentType() == MenuType.KNOCKED)
        {
            MenuRootController.instance.BackMenu();
        }
    }

    public void CollectDamage()
    {
        GameData.selectedLevel.DamageCount++;

        if (GameData.isInGuideScene)
        {
            raceInfoShow.ShowCollectDamage();
        }
        else if (GameData.isButtonMode)
        {
            buttonRaceInfoShow.ShowCollectDamage();
        }
        else
        {
            raceInfoShow.ShowCollectDamage();
        }

        // Same rule as the knocked overlay: DAMAGE is shown only from a play screen, and
        // RecoverDamage goes back only if DAMAGE is still current.
        if (MenuRootController.instance.currentType() == MenuType.PLAY || MenuRootController.instance.currentType() == MenuType.BUTTON_PLAY)
        {
            MenuRootController.instance.ShowMenu(MenuType.DAMAGE);
        }
        SoundManager.instance.PlayDamageVoices();

    }

    public void RecoverDamage()
    {
        if (MenuRootController.instance.currentType() == MenuType.DAMAGE)
        {
            MenuRootController.instance.BackMenu();
        }
    }

    public void CollectGetCoin()
    {
        GameData.selectedLevel.GetCoinCount++;

        if (GameData.isInGuideScene)
        {
            raceInfoShow.ShowCollectGetCoin();
        }
        else if (GameData.isButtonMode)
        {
            buttonRaceInfoShow.ShowCollectGetCoin();
        }
        else
        {
            raceInfoShow.ShowCollectGetCoin();
        }

        SoundManager.instance.PlayEatGold();
    }

    /// <summary>
    /// Only forwards to the panel for the current mode; no counter is changed here.
    /// </summary>
    public void EliminatePlayer(int rankCount, bool isKilled)
    {
        if (GameData.isInGuideScene)
        {
            raceInfoShow.ShowEliminateTip(rankCount, isKilled);
        }
        else if (GameData.isButtonMode)
        {
            buttonRaceInfoShow.ShowEliminateTip(rankCount, isKilled);
        }
        else
        {
            raceInfoShow.ShowEliminateTip(rankCount, isKilled);
        }
    }

    #endregion

    #region 操作控制

    public void StartBrakeMotor()
    {
        if (doStartBrakeMotor != null)
        {
            doStartBrakeMotor();
        }
    }

    public void EndBrakeMotor()
    {
        if (doEndBrakeMotor != null)
        {
            doEndBrakeMotor();
        }
    }

    public void StartSpeedMotor()
    {
        if (doStartSpeedMotor != null)
        {
            doStartSpeedMotor();
        }
    }

    public void EndSpeedMotor()
    {
        if (doEndSpeedMotor != null)
        {
            doEndSpeedMotor();
        }
    }

    public void StartTurnRight()
    {
        // Steering is held as GameData flags instead of events; each stays set until its End call,
        // and both can be true at once if both inputs are held.
        GameData.isTurnRight = true;
    }

    public void StartTurnLeft()
    {
        GameData.isTurnLeft = true;
    }

    public void EndTurnRight()
    {
        GameData.isTurnRight = false;
    }

    public void EndTurnLeft()
    {
        GameData.isTurnLeft = false;
    }

    public void UseMissile()
    {
        if (doUseMissile != null)
        {
            doUseMissile();
        }

        // The missile sound plays even when no handler is subscribed.
        SoundManager.instance.PlayUseMissileVoices();
    }

    public void UseWeapon()
    {
        if (doUseWeapon != null)
        {
            doUseWeapon();
        }
    }

    #endregion

    #region 跳转操作

    public void BackLevel()
    {
        isBackLevel = true;
        BackMain();
    }

    public void NextLevel()
    {
        isNextLevel = true;
        BackMain();
    }

    public void BackMain()
    {
        // Ambient light goes back to white and isStartToPlay is cleared, which makes
        // RaceInfoShow's Update and InitRaceInfo return early; the loading menu becomes the only
        // menu while the coroutine runs.
        RenderSettings.ambientLight = Color.white;

        GameData.isStartToPlay = false;

        MenuRootController.instance.ClearMenu();
        MenuRootController.instance.ShowMenu(MenuType.BACK_LOAD);

        SoundManager.instance.StopGameBackGroundMusic();
        StartCoroutine(BackToMenu());
    }

    IEnumerator BackToMenu()
    {

        // doCloseAll lets race objects shut down first; each yield return 0 waits one frame before
        // the mission update and the menu change.
        if (doCloseAll != null)
        {
            doCloseAll();
        }

        yield return 0;
        missionController.UpdateAllMissions();

        yield return 0;
        // Goes back from the BACK_LOAD menu shown by BackMain, then reactivates the garage, motor
        // camera and menu audio.
        MenuRootController.instance.BackMenu();

        garageManager.gameObject.SetActive(true);

        motorCamera.SetActive(true);

        SoundManager.instance.OpenListener();
        SoundManager.instance.ResumeMenuBackGroundMusic();

        // Leaving the guide scene: a restart reruns the guide; otherwise the first-time menu guide
        // is shown once and its flag is saved as false so it is not shown again; otherwise only
        // the dialog root is shown.
        if (GameData.isInGuideScene)
        {
            GameData.isInGuideScene = false;
            if (isRestart)
            {
                guideLevel.StartGuide();
            }
            else if (GameData.isNeedMenuGuide)
            {
                GameData.isShowMenuGuide = true;
                GuideExeMessage.instance.ShowGuide(GuideType.CLICK_WEAPON);

                GameData.isNeedMenuGuide = false;
                CommonUtil.SetDataBool("isNeedMenuGuide", false);
            }
            else
            {
                
                DialogRootController.instance.Show(true);
                
            }
        }
        else
        {
            // Outside the guide, the pending upgrade guide takes priority over every other menu
            // choice and is saved as done.
            if (GameData.isNeedUpdateGuide)
            {
                GameData.isShowMenuGuide = true;
                GuideExeMessage.instance.ShowGuide(GuideType.CLICK_UPDATE_MOTOR);

                GameData.isNeedUpdateGuide = false;
                CommonUtil.SetDataBool("isNeedUpdateGuide", false);
            }
            else
            {

                if (isRestart)
                {
                    // A restart opens the prop menu when the selected motor's entry in
                    // GameData.motorDatas is unlocked, and the garage when it is locked.
                    if (GameData.motorDatas[GameData.selectedMotor.motorIndex].isLock)
                    {
                        MenuRootController.instance.ShowMenu(MenuType.GARAGE);
                    }
                    else
                    {
                        MenuRootController.instance.ShowMenu(MenuType.PROP);
                    }
                }
                else if (isBackLevel)
                {
                    MenuRootController.instance.ShowMenu(MenuType.LEVEL);

                }
                else if (isNextLevel)
                {
                    MenuRootController.instance.ShowMenu(MenuType.LEVEL);

                    // The level list is shown and then the season controller advances; level info
                    // is shown only if the selected season is not locked and no animation is
                    // playing.
                    seasonController.ToNextLevel();

                    if (!seasonController.isSelectedSeasonLock() && !GameData.isPlayAnimation)
                    {
                        MenuRootController.instance.ShowMenu(MenuType.LEVEL_INFO);
                    }
                }


                // The mission menu is shown after the level menus when at least one mission is
                // done; the promo gets Random.value, a number from 0 to 1, only when the level was
                // failed.
                if (missionController.DoneCount() > 0)
                {
                    MenuRootController.instance.ShowMenu(MenuType.MISSION);
                }

                if (GameData.selectedLevel != null && GameData.selectedLevel.isFail)
                {
                    MotorPromo.instance.ShowPromo(Random.value);
                }

                DialogRootController.instance.Show(true);
                
            }

            // Reported for every non-guide exit, including the path where the upgrade guide was
            // shown.
            GameAnalytics.LevelAnalytics(GameData.selectedLevel.seasonIndex, GameData.selectedLevel.levelIndex, true, GameData.selectedLevel.isFail);
        }

        // Resetting the flags makes the next BackMain without a flag, such as a plain quit, take
        // the default route.
        isRestart = false;
        isBackLevel = false;
        isNextLevel = false;
        yield return 0;

    }

    #endregion

    #region 其他控制

    public void ErrorWay()
    {
        // The same panel rule as the collect methods: the button panel only in button mode outside
        // the guide scene.
        if (GameData.isButtonMode && !GameData.isInGuideScene)
        {
            buttonRaceInfoShow.ShowErrorWayTip();
        }
        else
        {
            raceInfoShow.ShowErrorWayTip();
        }
    }

    #endregion

}
