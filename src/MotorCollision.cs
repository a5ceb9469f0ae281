/*
 * Handles one bike's physical contacts and triggers. Collisions play sounds chosen by speed, by
 * player or AI, and by the tag that was hit. Above speed 80, hitting an ObstacleCrash object
 * crashes the bike. While the player's box collider scrapes at speed, spark effects follow the
 * contact point. Triggers cover nitro cans, fly zones and weapon hits; a weapon hit may miss or be
 * taken by a shield, and otherwise crashes the bike, rewards a player attacker and, in knockout
 * levels, eliminates the victim.
 */
using UnityEngine;

/// <summary>
/// Motor collision.碰撞事件
/// </summary>
public class MotorCollision : MonoBehaviour {
	/// <summary>
	/// Both are fetched from this object in Start, so MotorControl and MotorInput must sit on the
	/// same object.
	/// </summary>
	private MotorControl motorControl;
	private MotorInput input;
	
	public GameObject glassEffect;
	public GameObject metalFireEffect;
	public AudioSource bodyAudioSource;
	public AudioSource playerAudioSource;

	public AudioClip nitroCanAudio;
	public AudioClip hardCrash;
	public AudioClip lowCrash;
	public AudioClip die;

	void Start()
	{
		motorControl = GetComponent<MotorControl>();
		input = GetComponent<MotorInput>();
	}
	
	void OnCollisionEnter (Collision other) 
	{	
		// Contacts are ignored while this bike is already crashed or the race is still prepared.
		if(input.isCrash || GameStaticData.myRaceManager.raceState == RaceState.Prepared)
			return;

		// At speed 80 or below every collision only plays the low crash sound.
		if(motorControl.speed>80)  //撞击音效
		{
			if(input.isPlayer)
			{
				// For the player, only ObstacleCrash causes a crash, with vibration if enabled, a
				// damage report and camera shake; the other listed tags only play a sound.
				if (other.gameObject.CompareTag ("ObstacleCrash")) 
				{
					bodyAudioSource.PlayOneShot(hardCrash);
					playerAudioSource.PlayOneShot(die);
					motorControl.input.Crash ();
					if(GameData.isShockOpened)
						Handheld.Vibrate();
					
					PlayExeMessage.instance.CollectDamage();
					GameStaticData.motorCamera.ShakeCamera();
				} 
				else if (other.gameObject.CompareTag ("Wall")) 
				{
					bodyAudioSource.PlayOneShot(lowCrash);
				} 
				else if (other.gameObject.CompareTag ("OBSTACLE")) 
				{
					bodyAudioSource.PlayOneShot(lowCrash);
				}
			}
			else
			{
				// An AI also crashes only on ObstacleCrash, without vibration, damage report or
				// shake.
				if (other.gameObject.CompareTag ("AI")) 
				{
					bodyAudioSource.PlayOneShot(lowCrash);
				} 
				else if (other.gameObject.CompareTag ("ObstacleCrash")) 
				{
					motorControl.input.Crash ();
					bodyAudioSource.PlayOneShot(hardCrash);
					playerAudioSource.PlayOneShot(die);
				} 
				else if (other.gameObject.CompareTag ("Wall")) 
				{
					bodyAudioSource.PlayOneShot(lowCrash);
				} 
				else if (other.gameObject.CompareTag ("OBSTACLE")) 
				{
					bodyAudioSource.PlayOneShot(lowCrash);
				}
				else if (other.gameObject.CompareTag ("Player")) 
				{
					bodyAudioSource.PlayOneShot(lowCrash);
				}
			}
		}
		else
		{
			bodyAudioSource.PlayOneShot(lowCrash);
		} 
	}
	
	void OnCollisionStay (Collision other) 
	{	
		// Sparks react only when the first contact is on one of this bike's box colliders.
		if(input.isPlayer && other.contacts.Length>0&&other.contacts[0].thisCollider.GetType() == typeof(BoxCollider))
		{
			
			if (rigidbody.velocity.magnitude > 10)   /* 火光特效  appear fireworks*/
			{   
				glassEffect.SetActive(true);
				glassEffect.transform.position = other.contacts[0].point;
				glassEffect.transform.eulerAngles = other.contacts[0].normal * -1;
				
				metalFireEffect.SetActive(true);
				metalFireEffect.transform.position = other.contacts[0].point;
				metalFireEffect.transform.eulerAngles = other.contacts[0].normal * -1;
			} 
			else   /* 火光消失  disappear fireworks*/
			{
				glassEffect.SetActive(false);
				metalFireEffect.SetActive(false);
			}
		}
	}

	void OnCollisionExit (Collision other) {
		if(input.isPlayer)
		{
			glassEffect.SetActive(false);
			metalFireEffect.SetActive(false);
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag ("NitroCan"))
		{
			if(!GameData.isEffectPaused)
				bodyAudioSource.PlayOneShot(nitroCanAudio);
		}
		else if(other.CompareTag("FlyTrigger"))
		{
			motorControl.input.fsm.processEvent(MotorFSM.Event.START_FLY,null);
		}
		else if (other.gameObject.CompareTag ("WeaponTrigger")) 
		{
			// A weapon trigger under this bike's own root object is skipped.
			if(other.gameObject.transform.root.gameObject.Equals(gameObject))
				return;
			
			// A hit lands only when Random.value is below CurrentMissRate, so a value of 0.3 lets
			// about 30% of hits through.
			if(Random.value >= GameData.selectedMotor.CurrentMissRate)
				return;
			
			// A shield takes the whole hit and is broken by it.
			if(motorControl.input.isShield)
			{
				motorControl.input.BreakShield();
				return;
			}
			
			motorControl.input.fsm.processEvent(MotorFSM.Event.CRASH,null);
			
			if(GameData.isInGuideScene)
			{
				motorControl.input.playerSkin.hurtLeft = other.gameObject.GetComponent<WeaponTrigger>().isLeft;
				motorControl.input.playerSkin.Crash();
			}


			bodyAudioSource.PlayOneShot(hardCrash);
			playerAudioSource.PlayOneShot(die);
			if(motorControl.input.isPlayer)
			{
				PlayExeMessage.instance.CollectDamage();
			}

			//attacker gain nitro
			MotorInput attackerInput = other.gameObject.transform.root.gameObject.GetComponent<MotorInput>();
			if(attackerInput && attackerInput.isPlayer)
			{
				PlayExeMessage.instance.CollectKnocked();
				attackerInput.control.NitroPower+=30;
				GameStaticData.motorCamera.LookAtCrash(transform.position,other.gameObject.GetComponent<WeaponTrigger>().isLeft);
			}

			// In knockout levels the victim is eliminated, except during prewarm.
			if(GameData.selectedLevel.levelType == LevelType.Knockout && !GameStaticData.myRaceManager.isPrewarm)
			{
			    EliminateRank.Instance().EliminateThis(motorControl.input,true);
			}
		}
	}

	void ResetTimeScale()
	{
		Time.timeScale = 1;
	}
}
