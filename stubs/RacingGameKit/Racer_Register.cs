// Stand-in for the racing kit's RacingGameKit.Racer_Register, written from its callers: the
// component on each racer bike (MotorInput.rr) through which the game reads that racer's state.
// Race_Manager writes it every frame.
using UnityEngine;

namespace RacingGameKit
{
	public class Racer_Register : MonoBehaviour
	{
		public Racer_Detail RacerDetail = new Racer_Detail();
		/// <summary>The distance point nearest the racer (MotorInput respawns a crashed bike there).</summary>
		public Transform ClosestDP;
		public bool IsRacerStarted;
		public bool IsRacerFinished;

		public int RacerStanding { get { return RacerDetail.RacerStanding; } }

		// Race_Manager's bookkeeping: whole laps done (-1 while behind the start line), the position
		// along the lap, and the finishing order (0 until finished).
		internal int lapsDone;
		internal float lapPosition;
		internal int finishOrder;
	}
}
