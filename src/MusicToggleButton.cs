/*
 * Mirrors the music-pause flag into a toggle every frame, and a click flips that flag and saves
 * it.
 */
using UnityEngine;

public class MusicToggleButton : MonoBehaviour {

	public UIToggle toggle;
	
	void Update () {
		toggle.value = !GameData.isMusicPaused;
	}
	
	void OnClick () 
	{		
		GameData.isMusicPaused = GameData.isMusicPaused ? false : true;
        CommonUtil.SetDataBool("isMusicPaused", GameData.isMusicPaused);
		// Menu music is only paused or resumed here while no game is running.
		if(!GameData.isStartToPlay)
		{
			if(GameData.isMusicPaused)
			{
				SoundManager.instance.PauseMenuBackGroundMusic ();
			}
            else
            {
				SoundManager.instance.ResumeMenuBackGroundMusic ();
			}
		}
	}
}
