// Stand-in for the racing kit's RacingGameKit.Racer_Detail, written from its callers: the race
// state of one racer, kept up to date by Race_Manager. MyRaceManager, MotorInput(Ai/Player) and
// LapDisplay read it.
namespace RacingGameKit
{
	public class Racer_Detail
	{
		/// <summary>Distance LEFT to the end of the race (RaceLaps laps of RaceLength); 0 once finished.</summary>
		public float RacerDistance;
		/// <summary>The lap being ridden, from 1 up to RaceLaps.</summary>
		public int RacerLap = 1;
		/// <summary>Rank among the racers, 1 first: finishers in finishing order, then least distance left.</summary>
		public int RacerStanding;
	}
}
