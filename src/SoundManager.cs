/*
 * Plays every sound in the game through the single instance it publishes. Effect and voice methods
 * return early while GameData.isEffectPaused is set; otherwise they pass a clip to
 * NGUITools.PlaySound, and voice methods pick a random clip from their array. Music play methods
 * check GameData.isMusicPaused, while pause and stop do not. In-game music runs as a playlist:
 * Update adds frame time to gameMusicTime and switches clips when that reaches the clip's length.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	
	public static SoundManager instance;
	
	public AudioListener audioListner;

	public AudioSource MenuBackGroundMusic;

	public AudioClip[] GameMusics;
	public AudioSource GameBackGroundMusic;

	public AudioClip ButtonClick;
	public AudioClip CountDown;
	public AudioClip CountDownGO;
	public AudioClip ScorllView;
	public AudioClip StartRace;
	public AudioClip UpGrade;
	public AudioClip BuySuccess;
	public AudioClip GameFail;
	public AudioClip GameWin;
	public AudioClip CountDownElimination;
	public AudioClip CountDownEliminationOver;
	public AudioClip Elimination;
	public AudioClip EatGold;
	public AudioClip ButtonBack;

	public AudioClip[] GameWinVoices;
	public AudioClip[] GameFailVoices;
	public AudioClip[] KnockedVoices;
	public AudioClip[] DamageVoices;
	public AudioClip[] StuntVoices;
	public AudioClip[] StartSprintVoices;
	public AudioClip[] UseMissileVoices;
	
	void Start ()
	{
		isGameMusicPaused = true;

		// instance stays null until this Start runs, so callers that reach it earlier get a
		// NullReferenceException.
		instance = this;
	}
	
	void Update ()
	{
		// Time is counted only while GameData.isStartToPlay is set and isGameMusicPaused is clear,
		// so pausing also freezes the playlist clock.
		if (GameData.isStartToPlay && !isGameMusicPaused) {
			gameMusicTime += Time.deltaTime;
			
			// With a 120-second clip, the switch happens on the first frame where the summed
			// deltaTime reaches 120.
			if (gameMusicTime >= gameMusicLength) {
				ChangeGameBackGroundMusic ();
			}
		}
	}
	
	#region InGame
	
	public void PlayGameWinVoices ()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		// Random.Range with int bounds never returns the upper bound, so every index from 0 to
		// Length - 1 can play; each voice array needs at least one clip.
		NGUITools.PlaySound (GameWinVoices [UnityEngine.Random.Range (0, GameWinVoices.Length)]);
	}
	
	public void PlayGameFailVoices ()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		NGUITools.PlaySound (GameFailVoices [UnityEngine.Random.Range (0, GameFailVoices.Length)]);
	}
	
	public void PlayKnockedVoices ()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		NGUITools.PlaySound (KnockedVoices [UnityEngine.Random.Range (0, KnockedVoices.Length)]);
	}

	public void PlayDamageVoices ()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		NGUITools.PlaySound (DamageVoices [UnityEngine.Random.Range (0, DamageVoices.Length)]);
	}
	
	public void PlayStuntVoices ()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		NGUITools.PlaySound (StuntVoices [UnityEngine.Random.Range (0, StuntVoices.Length)]);
	}
	
	public void PlayStartSprintVoices ()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		NGUITools.PlaySound (StartSprintVoices [UnityEngine.Random.Range (0, StartSprintVoices.Length)]);
	}
	
	public void PlayUseMissileVoices ()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		NGUITools.PlaySound (UseMissileVoices [UnityEngine.Random.Range (0, UseMissileVoices.Length)]);
	}
	
	#endregion
	
	#region Effect
	public void PlayButtonClickEffect ()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		NGUITools.PlaySound (ButtonClick);
	}
	
	public void PlayButtonBack ()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		NGUITools.PlaySound (ButtonBack);
	}
	
	public void PlayCountDown ()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		NGUITools.PlaySound (CountDown);
	}
	
	public void PlayCountDownGO ()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		NGUITools.PlaySound (CountDownGO);
	}
	
	public void PlayScorllView ()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		NGUITools.PlaySound (ScorllView);
	}
	
	public float PlayStartRace ()
	{
		if (GameData.isEffectPaused) {
			// The clip length is returned even when effects are muted, so callers get the same
			// duration either way.
			return StartRace.length;
		}

		NGUITools.PlaySound (StartRace);
		
		return StartRace.length;
	}
	
	public void PlayUpGrade()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		NGUITools.PlaySound (UpGrade);
	}
	
	public void PlayBuySuccess ()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		NGUITools.PlaySound (BuySuccess);
	}
	
	public void PlayGameFail ()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		NGUITools.PlaySound (GameFail);
	}
	
	public void PlayGameWin ()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		NGUITools.PlaySound (GameWin);
	}
	
	public void PlayCountDownElimination ()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		NGUITools.PlaySound (CountDownElimination);
	}
	
	public void PlayCountDownEliminationOver ()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		NGUITools.PlaySound (CountDownEliminationOver);
	}
	
	public void PlayElimination ()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		NGUITools.PlaySound (Elimination);
	}
	
	public void PlayEatGold ()
	{
		if (GameData.isEffectPaused) {
			return;
		}

		NGUITools.PlaySound (EatGold);
	}
	
	#endregion
	
	#region Music
	
	public void PlayMenuBackGroundMusic ()
	{
		if (GameData.isMusicPaused) {
			return;
		}

		MenuBackGroundMusic.Play ();
	}
	
	public void PauseMenuBackGroundMusic ()
	{
		MenuBackGroundMusic.Pause ();
	}
	
	public void StopMenuBackGroundMusic ()
	{
		MenuBackGroundMusic.Stop ();
	}
	
	public void ResumeMenuBackGroundMusic ()
	{
		if (GameData.isMusicPaused) {
			return;
		}
		MenuBackGroundMusic.Play ();
	}
	
	public void PlayGameBackGroundMusic ()
	{
		if (GameData.isMusicPaused) {
			return;
		}

		// Clearing isGameMusicPaused lets Update start counting toward the clip end.
		isGameMusicPaused = false;
		
		// The first in-game track is random; later tracks follow in array order from it.
		gameMusicIndex = UnityEngine.Random.Range (0, GameMusics.Length);
		GameBackGroundMusic.clip = GameMusics [gameMusicIndex];
		GameBackGroundMusic.Play ();
		
		gameMusicTime = 0f;
		gameMusicLength = GameMusics [gameMusicIndex].length;
	}
	
	void ChangeGameBackGroundMusic ()
	{
		gameMusicIndex++;
		
		// Wraps after the last clip: with three clips, index 2 moves to 0.
		if (gameMusicIndex > GameMusics.Length - 1) {
			gameMusicIndex = 0;
		}
		
		GameBackGroundMusic.clip = GameMusics [gameMusicIndex];
		GameBackGroundMusic.Play ();
		
		gameMusicTime = 0f;
		gameMusicLength = GameMusics [gameMusicIndex].length;
	}
	
	public void PauseGameBackGroundMusic ()
	{
		isGameMusicPaused = true;
		GameBackGroundMusic.Pause ();
	}
	
	public void StopGameBackGroundMusic ()
	{
		isGameMusicPaused = true;
		
		// Zeroing the clock makes a later ResumeGameBackGroundMusic start a new random track.
		gameMusicTime = 0f;
		GameBackGroundMusic.Stop ();
	}
	
	public void ResumeGameBackGroundMusic ()
	{
		if (GameData.isMusicPaused) {
			return;
		}
		
		isGameMusicPaused = false;
		
		// A positive gameMusicTime means a track was started, so the current clip is played. Zero,
		// as after Stop or before any start, begins a fresh random track.
		if (gameMusicTime > 0) {
			GameBackGroundMusic.Play ();			
		} else {
			PlayGameBackGroundMusic ();
		}
	}
	
	#endregion
	
	#region Listener
	
	public void OpenListener ()
	{
		audioListner.enabled = true;
	}
	
	public void CloseListener ()
	{
		audioListner.enabled = false;
	}
	
	#endregion
	
	/// <summary>
	/// These hold the index into GameMusics of the current track, that clip's length in seconds,
	/// and the seconds Update has counted toward it.
	/// </summary>
	private int gameMusicIndex;
	private float gameMusicLength;
	private float gameMusicTime;
	
	/// <summary>
	/// Starts true and is set true again in Start, so Update counts nothing until game music is
	/// played.
	/// </summary>
	private bool isGameMusicPaused = true;
}
