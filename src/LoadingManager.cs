/*
 * Activates scene content spread over frames. On the first Update it sets the game state to
 * LoadDynamicScene and starts a chain of coroutines. The chain activates each plugin one per
 * frame, then racePrepare, then waits one frame. It then tells PlayExeMessage that preparation is
 * done and activates ActivePerFrame.Objs one per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingManager : MonoBehaviour {


	public GameObject[] plugins;
	public GameObject racePrepare;

	void Start () {
	}

	private bool haveStartLoad;
	
	// Update is called once per frame
	void Update () {
		if(!haveStartLoad)
		{
			haveStartLoad = true;
			GameState.state = GameState.GameStateEnum.LoadDynamicScene;
			StartCoroutine(LoadPlugins());
		}
	}

	IEnumerator LoadPlugins()
	{
		foreach (GameObject obj in plugins)
		{
			obj.SetActive(true);
			yield return 0;
		}
		StartCoroutine(LoadRacePrepare());
	}

	IEnumerator LoadRacePrepare()
	{
		racePrepare.SetActive(true);
		yield return 0;
		PrepareFinish();
	}

	IEnumerator LoadActivePerFrame()
	{
		foreach (GameObject obj in ActivePerFrame.Objs)
		{
			obj.SetActive(true);
			yield return 0;
		}
	}

	private void PrepareFinish()
	{
		PlayExeMessage.instance.PrepareFinish();
		StartCoroutine(LoadActivePerFrame());
	}
}
