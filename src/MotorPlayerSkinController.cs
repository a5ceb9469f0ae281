/*
 * Owns the driver model on a motor. Reborn spawns the driver prefab under this transform at the
 * stored local pose and gives it the input's weapon. PlayAnimation forwards FSM states with the
 * left and right flags, and Update ends the Attack, Fly or Hurt state once the driver's animation
 * stops. Crash turns the driver into a detached ragdoll.
 */
using UnityEngine;

public class MotorPlayerSkinController : MonoBehaviour
{
    MotorInput input;
    public MotorPlayerSkin player;
    public GameObject playerPrefab;
    [HideInInspector]
    public bool attackLeft;
    [HideInInspector]
    public bool hurtLeft;
    public Vector3 driverPosition;
    public Vector3 driverScale;
    public Quaternion driverRotation;
    public Transform tempPlayer;
    
    void Start()
    {
        // Must be found before Reborn, which reads input.weapon.
        input = transform.root.GetComponent<MotorInput>();
        Reborn();
    }

    void Update()
    {
        if (player && player.animation.isPlaying == false)
        {
            if (input.fsm.currentState() == MotorFSM.State.Attack)
            {
                input.fsm.processEvent(MotorFSM.Event.END_ATTACK);
            }
            else if (input.fsm.currentState() == MotorFSM.State.Fly)
            {
                input.fsm.processEvent(MotorFSM.Event.END_FLY);
            }
            else if (input.fsm.currentState() == MotorFSM.State.Hurt)
            {
                input.fsm.processEvent(MotorFSM.Event.END_HURT);
            }
        }
    }

    public void PlayAnimation(MotorFSM.State nextState)
    {
        player.PlayAnimation(nextState, attackLeft, hurtLeft);
    }

    public void Crash()
    {
        // Unparenting keeps the ragdoll from following the motor.
        player.transform.parent = null;
        player.animation.enabled = false;
        player.EnableRagdoll(true);
        // In the guide scene the motor is pushed 50 units/s along world x, to the left when
        // hurtLeft is set. The ragdoll root always gets five times the motor's velocity, for
        // example (−250, 0, 0) after a left push.
        if(GameData.isInGuideScene)
        {
            if (hurtLeft)
            {
                transform.root.rigidbody.velocity = Vector3.left * 50;
            }
            else
            {
                transform.root.rigidbody.velocity = Vector3.right * 50;
            }
        }

        player.root.rigidbody.velocity = transform.root.rigidbody.velocity * 5;
    }

    public void Reborn()
    {
        if (player)
        {
            Destroy(player.gameObject);
        }
        // Once the race has finished, the old driver is only destroyed and nothing replaces it.
        if(GameStaticData.myRaceManager.raceState != RaceState.Finished)
        {
            Transform newPlayer = ((GameObject)Instantiate(playerPrefab)).transform;
            newPlayer.parent = transform;
            newPlayer.localPosition = driverPosition;
            newPlayer.localRotation = driverRotation;
            newPlayer.localScale = driverScale;
            player = newPlayer.GetComponent<MotorPlayerSkin>();
            player.SetWeapon(input.weapon);
        }

    }
}
