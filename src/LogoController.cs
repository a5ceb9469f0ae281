/*
 * Runs a splash screen while MenuScene loads in the background with activation held back. After 1
 * s a black overlay fades in, the second logo replaces the first at full black, and the overlay
 * fades out again. Activation of the loaded scene is allowed 0.7 s after the overlay clears. OnGUI
 * draws the current logo and then the overlay tinted by color.
 */
using UnityEngine;
using System.Collections;

public class LogoController : MonoBehaviour 
{

	public Texture logo_sp;
	public Texture logo_cp;
	public Texture black;

	private Texture nowLogo;

	void Start () 
	{
		nowLogo = logo_sp;

		color = Color.black;
		color.a = 0;

		Application.targetFrameRate = 60;
		progress = 0;
		StartCoroutine(loadScene());

		// Each call adds 0.03 alpha, so it takes 34 calls to go from 0 to at least 1 (1.02).
		InvokeRepeating("FadeOut",1,0.01f);
	}

	void FadeOut () 
	{
		color.a +=0.03f;
		if(color.a >=1) 
		{
			ChangeLogo();
			CancelInvoke("FadeOut");
			InvokeRepeating("FadeIn",0,0.01f);
		}
	}


	void FadeIn () 
	{
		color.a -=0.03f;
		if(color.a <=0) 
		{
		    CancelInvoke("FadeIn");
			Invoke("StartLoad",0.7f);
		}
	}

	void StartLoad()
	{
		if(async != null)
		{
			async.allowSceneActivation = true;
		}
	}

	private AsyncOperation async;

	void ChangeLogo()
	{
		nowLogo = logo_cp;
		isShowCP = true;
	}

	private int progress;

	IEnumerator loadScene()
	{
		async = Application.LoadLevelAsync("MenuScene");
		yield return async;
	}
	
	void Update () 
	{
		if(async != null)
		{
			if(progress == 0)
			{
				// Activation stays off while progress is 0, so the menu scene waits until
				// StartLoad sets allowSceneActivation to true.
				async.allowSceneActivation = false;
			}
			progress = (int)(async.progress *100);
		}

	}

	private bool isShowCP;
	private float fade;
	private Color color;

	void OnGUI () 
	{
		if(!isShowCP)
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),nowLogo,ScaleMode.ScaleAndCrop);
		else
		    GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),nowLogo,ScaleMode.ScaleToFit);

		GUI.color = color;
		GUI.DrawTexture(new Rect(-10,-10,Screen.width+10,Screen.height+10), black);
	}
}
