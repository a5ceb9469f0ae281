/*
 * Plays the countdown and start sounds driven by MyRaceManager's state and count, then keeps
 * random background tracks playing; both sources fade toward silence during pause and back to full
 * volume otherwise.
 */
using UnityEngine;

public class MyRaceAudio : MonoBehaviour {

    public AudioClip countDown1;
    public AudioClip countDown2;
    public AudioClip countDown3;
    public AudioClip start;
    public AudioClip[] backgroundMusic;

    int nowCountDown;
    public AudioSource background;
    public AudioSource countDown;
    void Start()
    {
        // Holds the last count voiced: 4 lets the first count play, and −1 marks the start sound
        // as played so it happens only once.
        nowCountDown = 4;
    }

    void Update()
    {
        if (GameStaticData.pauseController.activatePause == true)
        {
            // Each frame closes 5% of the remaining gap to the target volume.
            countDown.volume = Mathf.Lerp(countDown.volume, 0, 0.05f);
            background.volume = Mathf.Lerp(background.volume, 0, 0.05f);
        }
        else if (GameStaticData.pauseController.activatePause == false)
        {
            countDown.volume = Mathf.Lerp(countDown.volume, 1, 0.05f);
            background.volume = Mathf.Lerp(background.volume, 1, 0.05f);
        }

        if (GameStaticData.myRaceManager.raceState == RaceState.Started && nowCountDown != -1)
        {
            nowCountDown = -1;
            countDown.PlayOneShot(start);
            Invoke("PlayBackgroundMusic", 0.3f);
        }
        else if (GameStaticData.myRaceManager.raceState == RaceState.Ready && nowCountDown != GameStaticData.myRaceManager.countDown && GameStaticData.myRaceManager.countDown != 0)
        {
            // Count 0 and repeated values are skipped; values other than 1 to 3 are stored but
            // play nothing.
            nowCountDown = GameStaticData.myRaceManager.countDown;
            switch (nowCountDown)
            {
                case 3:
                    countDown.PlayOneShot(countDown3);
                    break;
                case 2:
                    countDown.PlayOneShot(countDown2);
                    break;
                case 1:
                    countDown.PlayOneShot(countDown1);
                    break;
                default:
                    break;
            }
        }
    }

    void PlayBackgroundMusic()
    {
        int i = Random.Range(0, backgroundMusic.Length);
        background.clip = backgroundMusic[i];
        background.Play();
        // Picks any track, with repeats allowed, and schedules the next one for one second after
        // this one ends.
        Invoke("PlayBackgroundMusic", backgroundMusic[i].length + 1);
    }
}
