// Stand-in for the racing kit's EleckTek.PauseController, written from its callers: the game sets
// activatePause when it pauses, resumes or leaves a race (LMenuCallback) and reads it to fade
// sounds and hold the reset blink (MotorControl, MyRaceAudio, MotorInput). It holds the flag and
// does nothing else; it leaves Time.timeScale alone.
using UnityEngine;

namespace EleckTek
{
	public class PauseController : MonoBehaviour
	{
		public bool activatePause;
	}
}
