/*
 * Controls a rider model's animation, weapon props and ragdoll. PlayAnimation maps each MotorFSM
 * state to a clip and sends Attack to ShowWeapon. ShowWeapon shows the left or right prop of the
 * weapon stored by SetWeapon and plays its attack clip. Two editor context-menu commands fill the
 * inspector data: one gathers child rigidbodies and solid colliders for the ragdoll, and the other
 * finds the weapon props by name. EnableRagdoll switches those bodies between animation and
 * physics.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one left/right pair of scene objects per weapon kind; ShowWeapon picks a pair by
/// WeaponType.
/// </summary>
[System.Serializable]
public class WeaponObjects
{
    public GameObject leftFoot;
    public GameObject rightFoot;
    public GameObject leftBat;
    public GameObject rightBat;
    public GameObject leftChain;
    public GameObject rightChain;
    public GameObject leftCactus;
    public GameObject rightCactus;
}

/// <summary>
/// Clips are looked up by name in the Animation component, so each one must also be added there.
/// </summary>
[System.Serializable]
public class MotorAnimations
{
	public AnimationClip stand;
	public AnimationClip drive;
	public AnimationClip driveHighSpeed;
	public AnimationClip AttackBootsLeft;
	public AnimationClip AttackBootsRight;
	public AnimationClip AttackBatLeft;
	public AnimationClip AttackBatRight;
	public AnimationClip AttackChainLeft;
	public AnimationClip AttackChainRight;
	public AnimationClip AttackCactusLeft;
	public AnimationClip AttackCactusRight;
	public AnimationClip hurtLeft;
	public AnimationClip hurtRight;
	public AnimationClip fly1;
	public AnimationClip fly2;
}

public class MotorPlayerSkin : MonoBehaviour {
	public MotorAnimations motorAnimations;
	public Transform root;
	/// <summary>
	/// EnableRagdoll reads this array and ragdollColliders at the same index, so the collider list
	/// needs at least as many entries, in matching order.
	/// </summary>
	public Rigidbody[] ragdollRigdbodys;
	public List<Collider> ragdollColliders;
    [HideInInspector]
    public bool isEnableRagdoll;
    [HideInInspector]
    public WeaponType weaponType;
    public WeaponObjects weaponObjects;
	// Use this for initialization
	void Start () {
		// animation[name] returns null for a clip the component lacks, so a missing clip throws
		// here. Boots attacks play at 1.5x speed and the other weapons at half speed.
		animation[motorAnimations.AttackBootsLeft.name].speed = 1.5f;
		animation[motorAnimations.AttackBootsRight.name].speed = 1.5f;
		animation[motorAnimations.AttackBatLeft.name].speed = 0.5f;
		animation[motorAnimations.AttackBatRight.name].speed = 0.5f;
		animation[motorAnimations.AttackCactusLeft.name].speed = 0.5f;
		animation[motorAnimations.AttackCactusRight.name].speed = 0.5f;
		animation[motorAnimations.AttackChainLeft.name].speed = 0.5f;
		animation[motorAnimations.AttackChainRight.name].speed = 0.5f;
	}

    /// <summary>
    /// Only stores the type; it takes effect at the next ShowWeapon call.
    /// </summary>
    public void SetWeapon(WeaponType type)
    {
        weaponType = type;
    }


	/// <summary>
	/// Run from the inspector. Trigger colliders are skipped so they keep their own state, and only
	/// solid colliders join the ragdoll.
	/// </summary>
	[ContextMenu("SetRagdoll")]
	void SetRagdoll()
	{
		ragdollRigdbodys = GetComponentsInChildren<Rigidbody>();
		ragdollColliders = new List<Collider>();
		Collider[] colliders = GetComponentsInChildren<Collider>();
		foreach (Collider col in colliders) {
			if (col.isTrigger == false) {
				ragdollColliders.Add(col);	
			}
		}
		// Starts with physics off, so the animation controls the pose until EnableRagdoll(true) is
		// called.
		EnableRagdoll(false);
	}

	/// <summary>
	/// true turns colliders on and makes the bodies non-kinematic so physics moves them; false
	/// hands them back to the animation.
	/// </summary>
	public void EnableRagdoll(bool enable)
	{
		for (int i = 0; i < ragdollRigdbodys.Length; i++) {
			ragdollColliders[i].enabled = enable;
			ragdollRigdbodys[i].isKinematic = !enable;
		}
	}


    //weapon
    public void ShowWeapon(bool show,bool left)
    {
        // Acts only for Boots, Bat, Chain and Cactus. Hiding a prop never plays or stops a clip.
        switch (weaponType)
        {
            case WeaponType.Boots:
                if (left)
                {
                    weaponObjects.leftFoot.SetActive(show);
                    if (show)
                    {
                        animation.Play(motorAnimations.AttackBootsLeft.name);
                    }
                }
                else
                {
                    weaponObjects.rightFoot.SetActive(show);
                    if (show)
                    {
                        animation.Play(motorAnimations.AttackBootsRight.name);
                    }
                }
                break;
            case WeaponType.Bat:
                if (left)
                {
                    weaponObjects.leftBat.SetActive(show);
                    if (show)
                    {
                        animation.Play(motorAnimations.AttackBatLeft.name);
                    }
                }
                else
                {
                    weaponObjects.rightBat.SetActive(show);
                    if (show)
                    {
                        animation.Play(motorAnimations.AttackBatRight.name);
                    }
                }
                break;
            case WeaponType.Chain:
                if (left)
                {
                    weaponObjects.leftChain.SetActive(show);
                    if (show)
                    {
                        animation.Play(motorAnimations.AttackChainLeft.name);
                    }
                }
                else
                {
                    weaponObjects.rightChain.SetActive(show);
                    if (show)
                    {
                        animation.Play(motorAnimations.AttackChainRight.name);
                    }
                }
                break;
            case WeaponType.Cactus:
                if (left)
                {
                    weaponObjects.leftCactus.SetActive(show);
                    if (show)
                    {
                        animation.Play(motorAnimations.AttackCactusLeft.name);
                    }
                }
                else
                {
                    weaponObjects.rightCactus.SetActive(show);
                    if (show)
                    {
                        animation.Play(motorAnimations.AttackCactusRight.name);
                    }
                }
                break;
        }
    }


    /// <summary>
    /// GameObject.Find returns only active objects, so this must run while all eight props are
    /// active. It then hides them, so a second run would find none and throw on SetActive.
    /// </summary>
    [ContextMenu("Set all weapon")]
    void SetAllWeapon()
    {
        weaponObjects = new WeaponObjects();
        weaponObjects.leftFoot = GameObject.Find("LeftFoot");
        weaponObjects.rightFoot = GameObject.Find("RightFoot");

        weaponObjects.leftBat = GameObject.Find("LeftBat");
        weaponObjects.rightBat = GameObject.Find("RightBat");

        weaponObjects.leftChain = GameObject.Find("LeftChain");
        weaponObjects.rightChain = GameObject.Find("RightChain");


        weaponObjects.leftCactus = GameObject.Find("LeftCactus");
        weaponObjects.rightCactus = GameObject.Find("RightCactus");

        weaponObjects.leftFoot.SetActive(false);
        weaponObjects.rightFoot.SetActive(false);

        weaponObjects.leftBat.SetActive(false);
        weaponObjects.rightBat.SetActive(false);

        weaponObjects.leftChain.SetActive(false);
        weaponObjects.rightChain.SetActive(false);

        weaponObjects.leftCactus.SetActive(false);
        weaponObjects.rightCactus.SetActive(false);
    }

	/// <summary>
	/// Drive, high-speed and stand clips cross-fade over 0.5 s, while fly and hurt clips start at
	/// once with Play.
	/// </summary>
	public void PlayAnimation(MotorFSM.State nextState,bool attackLeft,bool hurtLeft)
	{
		switch (nextState) {
			case MotorFSM.State.Attack:
            ShowWeapon(true, attackLeft);
				break;
			case MotorFSM.State.Drive:
				animation.CrossFade(motorAnimations.drive.name,0.5f);
				break;
			case MotorFSM.State.Drive_HighSpeed:
				animation.CrossFade(motorAnimations.driveHighSpeed.name,0.5f);
				break;
			case MotorFSM.State.Fly:
				animation.Play(motorAnimations.fly1.name);
				break;
			case MotorFSM.State.Hurt:
				if(hurtLeft)
				{
					animation.Play(motorAnimations.hurtLeft.name);
				}
				else
				{
                    animation.Play(motorAnimations.hurtRight.name);
				}
				break;
			case MotorFSM.State.Stand:
				animation.CrossFade(motorAnimations.stand.name,0.5f);
				break;
			default:
            // Reached for any state without a mapped clip; no animation change happens.
            Debug.LogError("don't have this animation");
				break;
		}
	}

}
