/*
 * Boots the save data once. A coroutine keeps the UI object across scene loads, verifies the save
 * key, initialises RewardDate and runs every GameData loader. It then raises isLoadDataFinished,
 * which GarageManager polls.
 */
using UnityEngine;
using System.Collections;

public class GameDataManager : MonoBehaviour
{
	public GameObject UI;

	void Start ()
	{
		isLoadDataFinished = false;
		// All loading happens before the coroutine's first yield, so the flag is already true when
		// StartCoroutine returns.
		StartCoroutine (loadData ());
	}
	
	IEnumerator loadData ()
	{
		GameObject.DontDestroyOnLoad (UI);
		
		//VerifiCation KEY
		GameData.VerificationData ();
		
		//Load RewardDate
		RewardDate.sharedInstance ().InitDate ();
		
		//Load LevelData
		GameData.LoadLevelData ();

		//Load MotorData
		GameData.LoadMotorData ();

		//Load MissionData
		GameData.LoadMissionData ();

		//Load WeaponData
		GameData.LoadWeaponData ();

		GameData.LoadPropData();
		
		GameData.LoadStoreData ();

		GameData.LoadSetData ();

		isLoadDataFinished = true;
		
		yield return 0;
	}

	public static bool isLoadDataFinished = false;
}
