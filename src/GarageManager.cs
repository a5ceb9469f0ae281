/*
 * Second startup stage. Once Update sees isLoadDataFinished, it starts loadGarage a single time.
 * loadGarage activates children two levels deep, waits a frame, shows the motor at
 * GameData.motorShowIndex and raises isLoadGarageFinished for MenuUIManager.
 */
using UnityEngine;
using System.Collections;

public class GarageManager : MonoBehaviour
{
	public MenuRootController menuController;

	public MotorShowController showController;
	
	void Start ()
	{
		isLoadGarageFinished = false;
		isStartLoadGarage = false;
	}
	
	void Update ()
	{
		if (GameDataManager.isLoadDataFinished && !isStartLoadGarage) {
			isStartLoadGarage = true;
			StartCoroutine (loadGarage ());
		}
		
		// This check runs every frame, so entering MenuType.START_LOAD deactivates the garage,
		// which also stops its Update.
		if (menuController.currentType () == MenuType.START_LOAD) {
			gameObject.SetActive (false);
		}
	}
	
	IEnumerator loadGarage ()
	{
		//SetActive(true)
		foreach (Transform outChild in transform) {
			outChild.gameObject.SetActive (true);
			foreach (Transform inChild in outChild) {
				inChild.gameObject.SetActive (true);
			}
		}
		
		yield return 0;
		
		showController.ShowByIndex (GameData.motorShowIndex);

		isLoadGarageFinished = true;
		
		yield return 0;
	}

	public static bool isLoadGarageFinished;
	bool isStartLoadGarage;
}
