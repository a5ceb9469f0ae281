/*
 * Routes game commands raised as static delegates on PlayExeMessage to the race objects held in
 * GameStaticData. These commands cover pausing, resuming, resetting, switching the camera, brake
 * and nitro input, weapons, and a full shutdown of the scene. The handlers are added in OnEnable
 * and removed in OnDisable, so commands reach this object only while it is enabled. Pausing
 * records the time, and resuming adds the length of the pause to the race manager's pause total.
 */
using UnityEngine;

public class LMenuCallback : MonoBehaviour {

	void OnEnable()
	{
		// Each subscription here has a matching removal in OnDisable, so the static events never
		// call a disabled or destroyed instance.
		PlayExeMessage.doChangeCamera += OnChangeCamera;
		PlayExeMessage.doStartGame += OnStartGame;
		PlayExeMessage.doPauseGame += OnPauseGame;
		PlayExeMessage.doResumeGame += OnResumeGame;
		PlayExeMessage.doResetGame += OnResetGame;
		PlayExeMessage.doStartBrakeMotor += OnStartBrakeMotor;
		PlayExeMessage.doEndBrakeMotor += OnEndBrakeMotor;
		PlayExeMessage.doStartSpeedMotor += OnStartSpeedMotor;
		PlayExeMessage.doEndSpeedMotor += OnEndSpeedMotor;
		PlayExeMessage.doUseWeapon += OnUseWeapon;
		PlayExeMessage.doUseMissile += OnUseMissile;
		PlayExeMessage.doCloseAll += OnCloseAll;
	}
	
	void OnDisable()
	{
		PlayExeMessage.doChangeCamera-=OnChangeCamera;
		PlayExeMessage.doStartGame -= OnStartGame;
		PlayExeMessage.doPauseGame -= OnPauseGame;
		PlayExeMessage.doResumeGame -= OnResumeGame;
		PlayExeMessage.doResetGame -= OnResetGame;
		PlayExeMessage.doStartBrakeMotor -= OnStartBrakeMotor;
		PlayExeMessage.doEndBrakeMotor -= OnEndBrakeMotor;
		PlayExeMessage.doStartSpeedMotor -= OnStartSpeedMotor;
		PlayExeMessage.doEndSpeedMotor -= OnEndSpeedMotor;
		PlayExeMessage.doUseWeapon-= OnUseWeapon;
		PlayExeMessage.doUseMissile -= OnUseMissile;
		PlayExeMessage.doCloseAll -= OnCloseAll;
	}
	
	void Start () {
	}
		
	void OnStartGame()
	{
		GameStaticData.racePrepare.StartRace();
	}
	
	/// <summary>
	/// Holds Time.time from the last pause; OnResumeGame reads it to measure the pause.
	/// </summary>
	private float savedTime;
	
	void OnPauseGame()
	{
		GameStaticData.pauseController.activatePause = true;
		savedTime = Time.time; 	
	}
	
	void OnResumeGame()
	{
		// After an attack guide in the guide scene, turning stays frozen and the time scale
		// returns to 1 one second after resuming.
		if(GameData.isInGuideScene)
		{
			if(HelpTrigger.lastType == GuideType.ATTACK)
			{
				HelpTrigger.freezeTurn = true;
				Invoke("DisableFreezeTurn",1);
				Invoke("ResetTimeScale",1);
			}
		}

		GameStaticData.pauseController.activatePause = false;
		// Example: pausing at 12.0 s and resuming at 20.5 s adds 8.5 s to pauseTime.
		GameStaticData.myRaceManager.pauseTime+= Time.time - savedTime;

		if(GameData.isInGuideScene)
			GameStaticData.motorCamera.luminaceInHelp.enabled = false;

		IsEnableAudio.ResumeCheck();
	}

	void DisableFreezeTurn()
	{
		HelpTrigger.freezeTurn = false;
	}

	void ResetTimeScale()
	{
		Time.timeScale = 1;
	}

	void OnResetGame()
	{
		// A racer that is currently crashed is left alone; only a racer still riding is reset and
		// gets its reset sprint.
		if(!GameStaticData.inputPlayer.isCrash)
		{
			GameStaticData.inputPlayer.Reset(false);
			GameStaticData.inputPlayer.EnableResetSprint();
		}
	}
	
	void OnChangeCamera()
	{
		GameStaticData.motorCamera.ChangeCamera();
	}
	
	void OnStartBrakeMotor()
	{
		GameStaticData.inputPlayer.Brake = true;
	}
	
	void OnEndBrakeMotor()
	{
		GameStaticData.inputPlayer.Brake = false;
	}
	
	void OnStartSpeedMotor()
	{
		GameStaticData.inputPlayer.Nitro = true;
	}
	
	void OnEndSpeedMotor()
	{
		GameStaticData.inputPlayer.Nitro = false;
	}
	
	void OnUseWeapon()
	{
		GameStaticData.inputPlayer.fsm.processEvent(MotorFSM.Event.ATTACK, null);
	}
	
	void OnUseMissile()
	{
		GameStaticData.inputPlayer.ShootMissile();
	}

	void OnCloseAll()
	{
		GameStaticData.gameDestoryController.activatePause = true;
		GameStaticData.motorCamera.gameObject.SetActive(false);
		GameStaticData.miniMapCamera.camera.enabled = false;

		// FindObjectsOfType returns only active lights, and each one found has its whole game
		// object switched off.
		Light[] lights = GameObject.FindObjectsOfType<Light>();
		for(var i = 0; i < lights.Length; i ++ )
		{
			lights[i].gameObject.SetActive(false);
		}

		// Both the AI list and the elimination ranking's racers are emptied, so no racer stays
		// registered after the close.
		GameStaticData.ais.Clear();
	    EliminateRank.Instance().racers.Clear();
	}
}
