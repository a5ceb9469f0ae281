/*
 * Last startup stage. After isLoadGarageFinished, loadUI runs once: it hides the loading root,
 * shows the menu, shows dialogs with false, sets isLoadUIFinished and starts menu music.
 */
using UnityEngine;
using System.Collections;

public class MenuUIManager : MonoBehaviour
{
	public MenuRootController menuRoot;
	public DialogRootController dialogRoot;
	
	public GameObject loadRoot;
	
	void Start ()
	{
		isStartLoadUI = false;
		isLoadUIFinished = false;
	}
	
	void Update ()
	{
		if (GarageManager.isLoadGarageFinished && !isStartLoadUI) {
			isStartLoadUI = true;
			StartCoroutine (loadUI ());
		}

	}
	
	IEnumerator loadUI ()
	{
		// The direct children are switched on for one frame and then off again, so their
		// components run Awake and OnEnable before the menu is shown.
		menuRoot.gameObject.SetActive (true);
		
		foreach (Transform outChild in menuRoot.transform) {
			outChild.gameObject.SetActive (true);
		}
		
		dialogRoot.gameObject.SetActive (true);
		
		foreach (Transform outChild in dialogRoot.transform) {
			outChild.gameObject.SetActive (true);
		}
		
		yield return 0;
		
		foreach (Transform outChild in menuRoot.transform) {
			outChild.gameObject.SetActive (false);
		}
		
		foreach (Transform outChild in dialogRoot.transform) {
			outChild.gameObject.SetActive (false);
		}
		
		yield return 0;
		
		loadRoot.SetActive (false);
		
		menuRoot.Show ();
		
		dialogRoot.Show (false);

		isLoadUIFinished = true;
		
		// SoundManager.instance is set in SoundManager.Start, which must have run by now or this
		// call throws.
		SoundManager.instance.PlayMenuBackGroundMusic ();
		
		yield return 0;
	}

	bool isStartLoadUI;

	public static bool isLoadUIFinished = false;
}
