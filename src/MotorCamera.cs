/*
 * Works as a chase camera for the player's bike. While the race is prepared it sweeps between the
 * two transforms of a start position. After that it either eases toward a guide-scene camera or
 * follows the player, easing height, distance and pitch toward the selected CameraPos preset.
 * ApplyEffect then drives saturation, field of view, wind, glass, radial blur and shake from the
 * bike's state. Crash focus and shake end through Invoke timers, and crash focus also changes
 * Time.timeScale.
 */
using UnityEngine;


/// <summary>
/// A preset view: height above the target, distance behind it, and pitch in degrees.
/// </summary>
[System.Serializable]
public class CameraPos{
	public float height;
	public float distance;
	public float angle;
}

public class MotorCamera : MonoBehaviour {
	
	Transform target;
	MotorControl carScript;
	/// <summary>
	/// Index into cameraPos, saved in PlayerPrefs under "cameraPos" and cycled by ChangeCamera.
	/// </summary>
	int cameraPosIndex;
	float yVelocity;
	/// <summary>
	/// Yaw offset added to the target's heading: 0 normally, or 127 degrees to either side to look
	/// back.
	/// </summary>
	float backAngle = 0;
	public CameraPos[] cameraPos;
	private float distance = 5;
	private float haight = 5;
	private float Angle = 20;
	
	private bool isshakeCamera;
	private float shakePercentage = 3;
	

	private bool lookAtCrash;
	private bool hurtLeft;

	public GameObject windEffect;
	public CC_RadialBlur nitroBlur;
	public GameObject crashParticle;
	public GlassBroken glassBrokenEffect;
	public SimpleLuminance luminance;
	public SimpleLuminance luminaceInHelp;

	private Camera helpSceneCamera;

	void Start () 
	{
		GameStaticData.motorCamera = this ;
		// The saved index is used as is, so it must stay below cameraPos.Length.
		cameraPosIndex = PlayerPrefs.GetInt("cameraPos",0);
		distance = cameraPos[cameraPosIndex].distance;
		Angle = cameraPos[cameraPosIndex].angle;
		haight = cameraPos[cameraPosIndex].height;
		windEffect.SetActive(false);
		switch(EquipmentRate.GetEPR())
		{
		case EquipmentRate.EPR.Low:
		case EquipmentRate.EPR.Mid:
			break;
		case EquipmentRate.EPR.Hight:
			break;
		}
	}
	
	private StartPos pos;
	public void SetCountDownCameraPos(StartPos pos)
	{
		 // Restarting t at 0 makes the sweep begin again at posFrom.
		 t = 0;
		this.pos = pos;
	}
		
	private float t;	
	void LateUpdate () 
	{
		if(GameStaticData.myRaceManager.raceState == RaceState.Prepared)
		{
			// With no start position given, the default one is taken and this frame is skipped.
			if(pos == null)
			{
				pos = DefaultStartPos.defaultStartPos;
				return;
			}

		    transform.position = Vector3.Lerp(pos.posFrom.position,pos.posTo.position,t);
			transform.rotation = Quaternion.Lerp(pos.posFrom.rotation,pos.posTo.rotation,t);

			// t rises by 0.004 each frame, so posTo is reached after 250 frames, about 4.2 s at 60
			// fps; Lerp clamps t, so the camera then holds at posTo.
			t+=0.004f ;
		}
		else
		{
			// The target is fetched on the first frame after preparation; the camera does not move
			// on that frame.
			if(!target)
			{
				target = GameStaticData.player.transform;
				carScript = GameStaticData.playerControl;
			}
			else
			{
				if(helpSceneCamera != null)
				{
					transform.position = Vector3.Lerp(transform.position,helpSceneCamera.transform.position,0.05f);
					transform.eulerAngles = Vector3.Lerp(transform.eulerAngles,helpSceneCamera.transform.eulerAngles,0.05f);
					camera.fieldOfView = Mathf.Lerp(camera.fieldOfView,helpSceneCamera.fieldOfView,0.05f);
				}
				else
				{
					// Each frame closes 10% of the gap to the preset; e.g. a distance of 5 heading
					// to 8 becomes 5.3, then 5.57.
					distance = Mathf.Lerp(distance ,cameraPos[cameraPosIndex].distance,0.1f);
					Angle = Mathf.Lerp(Angle ,cameraPos[cameraPosIndex].angle,0.1f);
					haight = Mathf.Lerp(haight,cameraPos[cameraPosIndex].height,0.1f);
					
					// Gear 0 above speed 2, or crash focus, swings the camera to look back;
					// hurtLeft picks the side.
					if((carScript.currentGear == 0 && carScript.speed > 2)||lookAtCrash)  
					{
						backAngle = hurtLeft?-127:127;
					}
					else
					{
						backAngle = 0;
					}
					
					float yAngle ;
					// During a roll the current and target yaw are the same, so the camera holds
					// its heading.
					if(carScript.roll)
					{
						// The smooth time is 0.05 s during crash focus instead of 0.3 s, so the
						// swing toward a crash is much quicker.
						yAngle =Mathf.SmoothDampAngle(transform.eulerAngles.y,transform.eulerAngles.y, ref yVelocity, lookAtCrash?0.05f:0.3f );
					}
					else
					{
						yAngle =Mathf.SmoothDampAngle(transform.eulerAngles.y,target.eulerAngles.y+backAngle, ref yVelocity, lookAtCrash?0.05f:0.3f );
					}
					
					Vector3 position = target.position;//控制相机看向位置
					position += Quaternion.Euler(Angle, yAngle, 0)*new Vector3(0,0,-distance);
					transform.eulerAngles = new Vector3(Angle,yAngle,0);
					
					// The camera sits distance units behind along its own backward axis and haight
					// units up; e.g. pitch 0, yaw 0, distance 5 and height 2 put it 5 behind and 2
					// above the target.
					Vector3 dis= transform.rotation * -Vector3.forward;//控制相机远近
					transform.position = target.position + new Vector3(0, haight, 0)  + dis * distance;
					if(lookAtCrash)
					{
						camera.fieldOfView = 60;
					}
					
					ApplyEffect();
				}
			}
		}
	}
	
	void ApplyEffect()
	{
		// Saturation eases to 0.25 while crashed and to 1.5 during nitro. Otherwise it eases back
		// to 1, and the effect is disabled once saturation is between 0.9 and 1.1.
		if(carScript.input.isCrash && luminance)
		{
			luminance.enabled = true;
			luminance.saturation = Mathf.Lerp(luminance.saturation,0.25f,0.1f);
		}
		else if(luminance)
		{
			if(carScript.isNowNitro)
			{
				luminance.enabled = true;
				luminance.saturation = Mathf.Lerp(luminance.saturation,1.5f,0.1f);
			}
			else
			{
				luminance.saturation = Mathf.Lerp(luminance.saturation,1.0f,0.1f);

				if(luminance.saturation>0.9f && luminance.saturation < 1.1f)
				{
					luminance.enabled = false;
				}
			}
		}
		// At full nitro torque the field of view eases toward 110 with forced nitro and 100
		// without. Otherwise it targets speed/10 + 70, clamped to 70–90; e.g. speed 150 gives 85
		// and speed 250 gives 90.
		if(carScript.curTorque == carScript.nitroTorque)
		{
			camera.fieldOfView = Mathf.Lerp(camera.fieldOfView ,carScript.input.forceNitro?110:100 ,0.1f);
			windEffect.SetActive(true);
		}
		else
		{
			camera.fieldOfView = Mathf.Lerp(camera.fieldOfView,Mathf.Clamp(carScript.speed/10f + 70, 70, 90),0.1f);
			
			if(carScript.speed> 100)
			{
				windEffect.SetActive(true);
			}
			else
			{
				windEffect.SetActive(false);
			}
		}
		if(carScript.input.isCrash)
		{
			glassBrokenEffect.enabled = true;
		}
		else
		{
			glassBrokenEffect.enabled = false;
		}
		if(nitroBlur)
		{
			if(carScript.input.forceNitro)
			{
				nitroBlur.enabled = true;
				nitroBlur.amount = Mathf.Lerp(nitroBlur.amount,0.07f,0.1f);
			}
			else if(nitroBlur.enabled)
			{
				nitroBlur.amount = Mathf.Lerp(nitroBlur.amount,0.0f,0.1f);
				
				// Once forced nitro ends, the blur eases toward 0 and is switched off below 0.01.
				if(nitroBlur.amount<0.01f)
				{
					nitroBlur.enabled = false;
				}
			}
		}
		
		if(isshakeCamera)
		{
			// The offset is at most ±0.3 in x and y (3 × 0.1). LateUpdate sets the position afresh
			// in follow mode, so the offsets do not pile up.
			float _x = Random.Range(-shakePercentage,shakePercentage);
			float _y = Random.Range(-shakePercentage,shakePercentage);
			Vector3 shake = new Vector3(_x,_y,0) * 0.1f;
			
			transform.localPosition += shake;
		}
	}

	/// <summary>
	/// Cycles through the presets, wrapping to 0, and saves the choice; LateUpdate then eases
	/// toward the new preset.
	/// </summary>
	public void ChangeCamera()
	{
		cameraPosIndex +=1;
		if(cameraPosIndex>=cameraPos.Length)
		{
			cameraPosIndex =0 ;
		}
		PlayerPrefs.SetInt("cameraPos",cameraPosIndex);
	}

	public void ShakeCamera()
	{
		isshakeCamera = true;
		// Shaking lasts 0.75 s of scaled time from this call.
		Invoke("ResetShakeCamera",0.75f);
	}
	
	private void ResetShakeCamera()
	{
		isshakeCamera = false;
	}

	public void ChangeHelpSceneCamera(Camera camera)
	{
		helpSceneCamera = camera;
	}

	public void DisableHelpSceneCamera()
	{
		helpSceneCamera = null;
	}

	public void LookAtCrash(Vector3 point,bool hurtLeft)
	{
		this.hurtLeft = hurtLeft;
		crashParticle.transform.position = point;
		crashParticle.SetActive(true);
		Invoke("DisableCrashParticle",0.25f);
	
		lookAtCrash = true;
		// Invoke delays run on scaled time, so at 0.3 the 0.3 s delay lasts about 1 real second.
		// CancelLookAt then runs 0.6 for 0.6 s before returning to 1.
		Time.timeScale = 0.3f;
		Invoke("CancelLookAt",0.3f);
	}
	
	void CancelLookAt()
	{
		PlayExeMessage.instance.RecoverKnocked();
		lookAtCrash = false;
		Time.timeScale = 0.6f;
		Invoke("ResetTimeScale",0.6f);
	   }

	void ResetTimeScale()
	{
	Time.timeScale = 1;
	}
		
	void DisableCrashParticle()
	{
		crashParticle.SetActive(false);
	}
}
