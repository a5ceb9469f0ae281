/*
 * Drives an AI rider by setting the inherited Horizontal, Vertical, Brake and Nitro inputs each
 * frame. In the guide scene, before the race starts, or once this racer finishes, it only brakes.
 * Otherwise Update runs its checks in a fixed order: pick an attribute set from the distance to
 * the player, steer at the current waypoint, set brake and nitro from that steering, let obstacle
 * avoidance override steering on frames it fires, reset a stuck rider, and roll for attacks.
 */
using UnityEngine;

public class MotorInputAi : MotorInput
{
    float resetTime = 2;
    float resetTimer = 0;
    Vector3 lastPosition;
    [HideInInspector]
    public AIMotorAttributeAll motorAttributeAll;
    
    //避让射线
    Ray leftRay;
    Ray rightRay;
    Ray forwardRay;
    public LayerMask obstacleLayer;
    //攻击性
    float attackNear = 0.4f;
    float attackMid = 0.1f;
    float attackFar = 0.05f;
    /// <summary>
    /// Lies between 0.1 and 1.1 and sets this rider's own attack-check period in CheckAttack.
    /// </summary>
    float randomOffset;

    void Start()
    {
        base.Start();
        isPlayer = false;
        ApplyAttribute(motorAttributeAll.afterPlayerAttribute);
        GameStaticData.ais.Add(gameObject);
        randomOffset = Random.value + 0.1f;
    }

    void OnEnable()
    {
        base.OnEnable();
    }

    void OnDisable()
    {
        base.OnDisable();
    }

    void Update()
    {
        base.Update();

        if(GameData.isInGuideScene)
        {
            Brake = true;
            Nitro = false;
            Vertical = 0;
            Horizontal = 0;
            return;
        }

        if (GameStaticData.myRaceManager.raceState != RaceState.Started || rr.IsRacerFinished)
        {
            Brake = true;
            Nitro = false;
            Vertical = 0;
            Horizontal = 0;
            // Drops any pending ResetAfterTime call so it cannot fire while the race is not
            // running.
            if (IsInvoking("ResetAfterTime")) CancelInvoke("ResetAfterTime");
            return;
        }
        CheckPlayerPos();
        NavigateTowardsWaypoint();
        CheckBrakeAndShift();
        CheckAvoid();
        CheckReset();
        CheckAttack();
    }

    void CheckAvoid()
    {
        // Runs every third frame. On those frames its ±1 replaces the waypoint steering, and later
        // frames lerp away from it.
        if (Time.frameCount % 3 != 0) return;
        leftRay = new Ray(transform.position, Quaternion.Euler(0,-40,0)*transform.forward);
        rightRay = new Ray(transform.position, Quaternion.Euler(0, 40, 0) * transform.forward);
        forwardRay = new Ray(transform.position, transform.forward);
        RaycastHit hit;
        // A sphere of radius 1.6 swept 15 units ahead detects a blocking obstacle. Only then are
        // the ±40° side rays cast up to 30 units, and a miss counts as 100.
        if (Physics.SphereCast(forwardRay, 1.6f, out hit, 15, obstacleLayer))
        {
            float leftDis = 100;
            float rightDis = 100;
            RaycastHit leftHit;
            if (Physics.Raycast(leftRay, out leftHit,30,obstacleLayer))
            {
                leftDis = leftHit.distance;
            }
            RaycastHit rightHit;
            if (Physics.Raycast(rightRay, out rightHit, 30, obstacleLayer))
            {
                rightDis = rightHit.distance;
            }
            // Steers −1 when the left ray has more room and +1 otherwise, ties included; for
            // example, a left hit at 12 and a right miss (100) gives +1.
            if (leftDis > rightDis)
            {
                Horizontal = -1;
            }
            else
            {
                Horizontal = 1;
            }
        }
        
    }

    void CheckPlayerPos()
    {
        // RacerDistance is the distance left, so positive means this rider is behind the player.
        // With a 30-unit band each way, 45 behind gives the trailing set and 10 behind the near set.
        float dis = rr.RacerDetail.RacerDistance - GameStaticData.playerDetail.RacerDistance;
        if (dis > 30)
        {
            ApplyAttribute(motorAttributeAll.afterPlayerAttribute);
        }
        else if (dis < -30)
        {
            ApplyAttribute(motorAttributeAll.beforePlayerAttribute);
        }
        else
        {
            ApplyAttribute(motorAttributeAll.nearPlayerAttribute);
        }
    }

    /// <summary>
    /// Copies one attribute set's torques, steer limit and attack weights into the control; it runs
    /// every racing frame, so the settings follow the rider's place relative to the player.
    /// </summary>
    void ApplyAttribute(AIMotorAttribute attribute)
    {
        control.torque = attribute.speedTorque;
        control.nitroTorque = attribute.nitroTorque;
        control.brakeTorque = attribute.brakeTorque;
        control.maxSteerAngle = attribute.maxSteerAngle;
        attackFar = attribute.attackFar;
        attackMid = attribute.attackMid;
        attackNear = attribute.attackNear;
    }

    void NavigateTowardsWaypoint()
    {
        Transform waypointToHit = ((GameObject)waypoints[currentWaypoint]).transform;
        Vector3 localWaypoint = transform.InverseTransformPoint(waypointToHit.position.x, transform.position.y, waypointToHit.position.z);
        // x over magnitude is the sine of the bearing to the waypoint, scaled by 5, and the Lerp
        // moves 20% of the way per frame; a waypoint 30° to the right gives a target of 2.5, so
        // from 0 Horizontal becomes 0.5.
        Horizontal = Mathf.Lerp(Horizontal, localWaypoint.x / localWaypoint.magnitude * 5, 0.2f);
        Vertical = 1;
    }

    void CheckBrakeAndShift()
    {
        // Brakes only when sharp steering meets speed: |Horizontal| × speed above 40 and speed of
        // at least 20; for example, 0.8 at 60 gives 48, so it brakes.
        if (Mathf.Abs(Horizontal) * rigidbody.velocity.magnitude > 40)
        {
            if (rigidbody.velocity.magnitude < 20.0f)
            {
                Brake = false;
            }
            else
            {
                Brake = true;
            }
        }
        else
        {
            Brake = false;
        }

        // While braking, Nitro keeps its previous value; otherwise nitro is on only for steering
        // gentler than 0.7.
        if (Brake == false)
        {
            if (Mathf.Abs(Horizontal) < 0.7f)
            {
                Nitro = true;
            }
            else
            {
                Nitro = false;
            }
        }
    }

    void CheckReset()
    {
        if (rigidbody.velocity.magnitude < 3)
        {
            resetTimer += Time.deltaTime;
            if (resetTimer > resetTime)
            {
                resetTimer = 0;
                Reset(false);
            }
        }
        else
        {
            resetTimer = 0;
        }
    }

    void CheckAttack()
    {
        // The period is int(randomOffset × 100), between 10 and 110 frames, so riders check at
        // different rates; 0.35 gives every 35th frame.
        if (Time.frameCount % (int)(randomOffset * 100) != 0) return;
        float distanceToPlayer = Vector3.Distance(transform.position, GameStaticData.player.transform.position);
        float attackWeight = 1;
        // Beyond 50 units no attack is tried. Closer in, the weight is the near one under 5, mid
        // under 20 and far otherwise, and it is the chance of firing ATTACK; 0.1 at 12 units is a
        // 10% chance per check.
        if (distanceToPlayer < 50)
        {
            if (distanceToPlayer < 5)
            {
                attackWeight = attackNear;
            }
            else if (distanceToPlayer < 20)
            {
                attackWeight = attackMid;
            }
            else
            {
                attackWeight = attackFar;
            }

            if (Random.value < attackWeight)
            {
                fsm.processEvent(MotorFSM.Event.ATTACK);
            }
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;

        Gizmos.color = Color.yellow;
        Gizmos.DrawRay(forwardRay.origin, forwardRay.direction * 15);
        Gizmos.DrawRay(leftRay.origin, leftRay.direction * 30);
        Gizmos.DrawRay(rightRay.origin, rightRay.direction * 30);
    }
}
