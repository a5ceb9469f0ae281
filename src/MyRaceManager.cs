/*
 * Mirrors the race manager in GameStaticData.raceManager each frame once RacePrepare.StartRace
 * sets startRecord: countdown, laps, standing, time less pauseTime, and the Ready, Started or
 * Finished state. It plays the countdown sound, moves the camera, checks for the finish by level
 * type, runs the knockout elimination timer, and writes the results into GameData.selectedLevel.
 */
using UnityEngine;

public class MyRaceManager : MonoBehaviour {

    public AudioClip startAudio;

    public int countDown, lapTotal, lapNow, standing, racerTotal;
    public float time;
    [HideInInspector]
    public RaceState raceState;
    public bool finishChecked;
    public float finishTime;
    public int finishStanding;
    public float pauseTime;

    public bool startRecord;
    bool isStarted;

    int lastCountDown = 4;
    /// <summary>
    /// Counts down each knockout round and is refilled from baseKnockoutTime in DoEliminate.
    /// </summary>
    float eliminateTime = GameData.baseKnockoutTime;
    /// <summary>
    /// The first expiry of the knockout timer only clears this flag and the level's copy; each
    /// later expiry eliminates the last racer.
    /// </summary>
    [HideInInspector]
    public bool isPrewarm = true;
    void Start()
    {
        GameStaticData.myRaceManager = this;
    }

    void Update()
    {
        if (!startRecord) return;
        // Until the player's details are known, the rest of the frame is skipped.
        if (GameStaticData.playerDetail == null)
        {
            GameStaticData.playerDetail = GameStaticData.player.GetComponent<MotorInput>().rr.RacerDetail;
            return;
        }

        countDown = GameStaticData.raceManager.CurrentCount;
        if (lastCountDown != countDown)
        {
            lastCountDown = countDown;
            // Counts 3, 2 and 1 move the camera to CountDownPos[count − 1], so 2 uses index 1; the
            // start sound plays only at 3 and only when effects are not paused.
            if (lastCountDown < 4 && lastCountDown > 0)
			{
				if(lastCountDown == 3 && GameData.isEffectPaused == false)
				{
					NGUITools.PlaySound(startAudio);
				}
                GameStaticData.motorCamera.SetCountDownCameraPos(CameraStartPos.CountDownPos[lastCountDown - 1]);
			}
        }

        lapTotal = GameStaticData.raceManager.RaceLaps;
        lapNow = GameStaticData.playerDetail.RacerLap;

        if (GameData.selectedLevel.levelType == LevelType.Knockout)
        {
            standing = EliminateRank.Instance().GetPlayerStand();
            racerTotal = EliminateRank.Instance().GetTotalPlayer();
        }
        else
        {
            standing = GameStaticData.playerDetail.RacerStanding;
        }

        time = GameStaticData.raceManager.TimeTotal - pauseTime;
        // Ready applies between the ready and started flags. On the first started frame the start
        // sprint and player audio are enabled, and Started never overwrites Finished.
        if (GameStaticData.raceManager.IsRaceReady && !GameStaticData.raceManager.IsRaceStarted)
        {
            raceState = RaceState.Ready;
        }
        if (GameStaticData.raceManager.IsRaceStarted && raceState != RaceState.Finished)
        {
            if (!isStarted)
            {
                isStarted = true;
                GameStaticData.inputPlayer.EnableStartSprint();
                GameStaticData.player.audio.enabled = true;
            }
            raceState = RaceState.Started;
        }
        
        // Runs only until FinishGame sets finishChecked and Finished.
        if (raceState != RaceState.Finished && !finishChecked)
        {
            switch (GameData.selectedLevel.levelType)
            {
                case LevelType.Classic:
                    if (GameStaticData.raceManager.IsRaceFinished)
                    {
                        finishStanding = standing;
                        FinishGame();
                    }
                    break;
                case LevelType.Knockout:
                    EliminateRank.Instance().Sort();
                    eliminateTime -= Time.deltaTime;
                    if(eliminateTime <= 0)
                    {
                        DoEliminate();
                    }
                    GameData.selectedLevel.CurrentCountDownTime = eliminateTime;
                    // If the player is the only racer left, the race ends with standing 1.
                    if (racerTotal == 1 && EliminateRank.Instance().GetPlayerStand() == 1)
                    {
                        finishStanding = 1;
                        GameStaticData.raceManager.IsRaceFinished = true;
                    }
                    if (GameStaticData.raceManager.IsRaceFinished)
                    {
                        FinishGame();
                    }
                    break;
                case LevelType.Fence:
                    if (GameStaticData.raceManager.IsRaceFinished)
                    {
                        finishStanding = standing;
                        FinishGame();
                    }
                    break;
            }

            
        }

        UpdateMenuValue();
    }

    void DoEliminate()
    {
        eliminateTime = GameData.baseKnockoutTime;
        if (isPrewarm)
        {
            isPrewarm = false;
            GameData.selectedLevel.isPrewarm = false;
        }
        else
        {
            EliminateRank.Instance().EliminateLast();
        }
        
    }

    /// <summary>
    /// finishStanding must already be set, because it becomes the recorded rank along with the
    /// current time.
    /// </summary>
    public void FinishGame()
    {
        finishChecked = true;
        finishTime = time;
        raceState = RaceState.Finished;

        GameData.selectedLevel.OverRank = finishStanding;
        GameData.selectedLevel.OverTime = finishTime;

        PlayExeMessage.instance.OverGame();
        GameStaticData.player.audio.mute = true;
    }

    void UpdateMenuValue()
    {
        GameData.selectedLevel.CountDownTime = countDown;
        GameData.selectedLevel.CurrentTime = time;
        GameData.selectedLevel.CurrentLap = lapNow;
        GameData.selectedLevel.CurrentPlayerCount = racerTotal;
        GameData.selectedLevel.CurrentRank = standing;
        // Wrong way is reported only when grounded or after falling to y −500 or below; in the air
        // it reads false.
        if (GameStaticData.playerControl.groundHit || GameStaticData.player.transform.position.y <= -500)
            GameData.selectedLevel.isWrongWay = GameStaticData.inputPlayer.isWrongWay;
        else
            GameData.selectedLevel.isWrongWay = false;
        
        GameData.selectedLevel.CurrentNitrogenCount = GameStaticData.playerControl.NitroPower;
        GameData.selectedLevel.CurrentSpeed = (int)GameStaticData.playerControl.speed;
    }

    /// <summary>
    /// Marks the player last among racerTotal and flags the race as finished; in a knockout level
    /// the next Update then calls FinishGame with that standing.
    /// </summary>
    public void PlayerWasEliminate()
    {
        finishStanding = racerTotal;
        GameStaticData.raceManager.IsRaceFinished = true;
    }
}
