/*
 * Sets the inherited inputs for the human rider. Start publishes the player's objects in
 * GameStaticData and applies the chosen props: starting nitro, the shield effect, and a doubled
 * nitro maximum for reserve. Each frame it brakes once the race is finished and idles during the
 * ready phase. Otherwise it updates the reset prompt, performs a pending reset, then steers from
 * buttons or tilt through steerCurve.
 */
using UnityEngine;

public class MotorInputPlayer : MotorInput
{
    float accelerationSensive;
    float resetTimer = 0;
    public GameObject missile;
    public Transform[] missileStartPoint;
    public AnimationCurve steerCurve;
    float forceResetTimer = 0;
    float forceResetTime = 2.0f;
    
    void Start()
    {
        base.Start();
        isPlayer = true;
        GameStaticData.player = gameObject;
        GameStaticData.playerControl = control;
        GameStaticData.playerDetail = rr.RacerDetail;
        GameStaticData.inputPlayer = this;

        control.NitroPower = GameData.selectedProp.nitrogenValue;
        
        isShield = GameData.selectedProp.isShield;
        isReserve = GameData.selectedProp.isReserve;

        if (isReserve)
            control.nitroPowerMax *= 2;

        if (isShield)
            shieldEffect.SetActive(true);
    }

    void OnEnable()
    {
        base.OnEnable();
    }

    void FixedUpdate()
    {
        base.FixedUpdate();
        if (GameData.selectedProp.isAutoNitrogen)
        {
            // Adds 0.1 per physics step, which is 5 per second at Unity's default 0.02 s step.
            control.NitroPower += 0.1f;
        }
    }

    void Update()
    {
        base.Update();

        if (GameStaticData.myRaceManager.raceState == RaceState.Finished)
        {
            Brake = true;
            Horizontal = 0;
            Vertical = 0;
            Nitro = false;
            return;
        }
        else if (GameStaticData.myRaceManager.raceState == RaceState.Ready)
        {
            Horizontal = 0;
            Vertical = 0;
            Nitro = false;
            Brake = false;
            return;
        }

        // CheckShowReset runs first so that CheckReset sees this frame's isResetGame flag.
        CheckShowReset();
        CheckReset();  
        
        if (HelpTrigger.freezeTurn)
        {
            Horizontal = 0;
        }
        else if (GameData.isButtonMode && !GameData.isInGuideScene)
        {
            // Button steering gives −1, 0 or +1 (both buttons cancel out), evaluated on steerCurve
            // and scaled by 0.5 plus sensitivity; tilt steering uses the accelerometer x with a
            // scale of 3 plus sensitivity.
            accelerationSensive = 0.5f + GameData.sensitivityValue;

            float buttonInput = 0;
            buttonInput += GameData.isTurnLeft ? -1 : 0;
            buttonInput += GameData.isTurnRight ? +1 : 0;

            Horizontal = steerCurve.Evaluate(buttonInput) * accelerationSensive;
        }
        else
        {
            accelerationSensive = 3 + GameData.sensitivityValue;
            Horizontal = steerCurve.Evaluate(Input.acceleration.x) * accelerationSensive;
        }
            


        // Vertical is −1 while Brake is set and +1 otherwise.
        if (Brake == true)
        {
            Vertical = -1f;
        }
        else
        {
            Vertical = 1f;
        }
        
    }

    void CheckReset()
    {
        // The flag must stay set for over 2 seconds before Reset(false) runs, and after that both
        // timers restart.
        if (GameData.selectedLevel.isResetGame)
        {
            forceResetTimer += Time.deltaTime;
            if (forceResetTimer > forceResetTime)
            {
                Reset(false);
                forceResetTimer = 0;
                resetTimer = 0;
            }
        }
        else
        {
            forceResetTimer = 0;
        }
    }

    void CheckShowReset()
    {
        // The prompt flag is cleared while airborne, resetting or crashed, set at once when going
        // the wrong way, and otherwise set after more than a second below speed 2; the early
        // returns leave resetTimer unchanged.
        if (!control.groundHit)
        {
            GameData.selectedLevel.isResetGame = false;
            return;
        }
        if (isResetState)
        {
            GameData.selectedLevel.isResetGame = false;
            return;
        }
        if (isCrash)
        {
            GameData.selectedLevel.isResetGame = false;
            return;
        }
        if (isWrongWay)
        {
            GameData.selectedLevel.isResetGame = true;
            return;
        }

        if (rigidbody.velocity.magnitude < 2)
        {
            resetTimer += Time.deltaTime;
            if (resetTimer > 1.0f)
            {
                GameData.selectedLevel.isResetGame = true;
            }
        }
        else
        {
            GameData.selectedLevel.isResetGame = false;
            resetTimer = 0;
        }
    }

    public void ShootMissile()
    {
        GameObject mis = (GameObject)Object.Instantiate(missile, missileStartPoint[0].position, missileStartPoint[0].rotation);
        // Only the first start point is used, and the missile receives this rider's waypoint list
        // and current index.
        mis.GetComponent<MissleParent>().SetWayPoints(waypoints, currentWaypoint);
    }

    

    
}
