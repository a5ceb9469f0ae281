/*
 * Shows a sign in the world for the current lap by toggling four child objects. Lap 1 shows lap
 * with num2, lap 2 shows lap with num3, and the final lap shows only end. Every other case hides
 * all four. The whole object is disabled in knockout levels.
 */
using UnityEngine;

public class LapDisplay : MonoBehaviour {
	
	public GameObject lap;
	public GameObject num2;
	public GameObject num3;
	public GameObject end;

	void Start () 
	{
	    if(GameData.selectedLevel.levelType == LevelType.Knockout)
			gameObject.SetActive(false);
	}
	
	void Update () 
	{

		if(Time.frameCount%5 != 0)
		    return; // avoid lap flash

		if(GameStaticData.myRaceManager.raceState == RaceState.Started)
		{
		    // Everything hides when the camera is over 250 units away or the player is within 500
		    // of the total race distance; e.g. RaceLength 2000 and lapTotal 3 give 6000, so the
		    // sign hides from distance 5500 to 6500.
		    if(Vector3.Distance(transform.position, Camera.main.transform.position) > 250f ||
		       Mathf.Abs( GameStaticData.raceManager.RaceLength*GameStaticData.myRaceManager.lapTotal - GameStaticData.playerDetail.RacerDistance ) < 500  )
		    {
				lap.SetActive(false);
				num2.SetActive(false);
				num3.SetActive(false);
				end.SetActive(false);
		    }
		    else
			{
				// The final-lap check comes before the switch, so with lapTotal 2 the player sees
				// end on lap 2, not num3.
				if(GameStaticData.myRaceManager.lapNow == GameStaticData.myRaceManager.lapTotal)
				{
					lap.SetActive(false);
					num2.SetActive(false);
					num3.SetActive(false);
					end.SetActive(true);
					return;
				}

				switch(GameStaticData.myRaceManager.lapNow)
				{
				case 1:
					lap.SetActive(true);
					num2.SetActive(true);
					num3.SetActive(false);
					end.SetActive(false);
					break;
				case 2:
					lap.SetActive(true);
					num2.SetActive(false);
					num3.SetActive(true);
					end.SetActive(false);
					break;
				default:
					lap.SetActive(false);
					end.SetActive(false);
					num2.SetActive(false);
					num3.SetActive(false);
					break;
				}
			}
		}
		else
		{
			lap.SetActive(false);
			num2.SetActive(false);
			num3.SetActive(false);
			end.SetActive(false);
		}
	}
}
