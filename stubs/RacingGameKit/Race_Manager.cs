// Stand-in for the racing kit's RacingGameKit.Race_Manager, written from its callers: RacePrepare
// sets the prefabs, RaceLaps and RacePlayers before it starts and calls StartRace; MyRaceManager
// reads the countdown, the race flags and the clock; MotorInput reads DistanceTransformContainer;
// the game sets IsRaceFinished itself for knockout and the tutorial finish.
// When it starts it spawns HumanRacerPrefab and the first RacePlayers-1 AIRacerPrefab entries
// (copies, made active, where the prefabs stand). Each frame it tracks every racer along the closed
// loop through the ordered children of DistanceTransformContainer (lap 1 starts at the first child).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RacingGameKit
{
	public class Race_Manager : MonoBehaviour
	{
		public GameObject HumanRacerPrefab;
		public GameObject[] AIRacerPrefab = new GameObject[0];
		public int RacePlayers = 1;
		public int RaceLaps = 1;
		/// <summary>Length of one lap: the kit measures the closed loop of distance points when it starts.</summary>
		public float RaceLength;
		public GameObject DistanceTransformContainer;

		/// <summary>3, 2, 1, 0 one second apart after StartRace; the race starts at 0.</summary>
		public int CurrentCount = 3;
		public bool IsRaceReady;
		public bool IsRaceStarted;
		public bool IsRaceFinished;
		/// <summary>Race time: runs on scaled time from the start until IsRaceFinished.</summary>
		public float TimeTotal;

		private List<Racer_Register> racers = new List<Racer_Register>();
		private Racer_Register human;
		private Transform[] points = new Transform[0];
		private float[] pointAt = new float[0];
		private float countTimer;
		private int finishedCount;

		void Start()
		{
			ReadTrack();
			Spawn(HumanRacerPrefab, true);
			for (int i = 0; i < RacePlayers - 1 && i < AIRacerPrefab.Length; i++)
				Spawn(AIRacerPrefab[i], false);
			Track();
		}

		/// <summary>Starts the countdown.</summary>
		public void StartRace()
		{
			if (IsRaceReady) return;
			IsRaceReady = true;
			CurrentCount = 3;
			countTimer = 0f;
		}

		void Update()
		{
			if (IsRaceReady && !IsRaceStarted)
			{
				countTimer += Time.deltaTime;
				while (countTimer >= 0.9999f && CurrentCount > 0)
				{
					countTimer -= 1f;
					CurrentCount--;
				}
				if (CurrentCount == 0)
				{
					IsRaceStarted = true;
					foreach (Racer_Register r in racers)
						if (r != null) r.IsRacerStarted = true;
				}
			}
			else if (IsRaceStarted && !IsRaceFinished)
			{
				TimeTotal += Time.deltaTime;
			}
			Track();
		}

		private void ReadTrack()
		{
			if (DistanceTransformContainer == null) return;
			List<Transform> list = new List<Transform>();
			foreach (Transform t in DistanceTransformContainer.transform) list.Add(t);
			points = list.ToArray();
			pointAt = new float[points.Length];
			if (points.Length < 2) return;
			float length = 0f;
			for (int i = 0; i < points.Length; i++)
			{
				pointAt[i] = length;
				length += Vector3.Distance(points[i].position, points[(i + 1) % points.Length].position);
			}
			RaceLength = length;
		}

		private void Spawn(GameObject prefab, bool isHuman)
		{
			if (prefab == null) return;
			GameObject racer = (GameObject)Instantiate(prefab);
			Racer_Register rr = racer.GetComponent<Racer_Register>();
			if (rr == null) rr = racer.AddComponent<Racer_Register>();
			// A copy shares the prefab's detail object, so each racer gets its own.
			rr.RacerDetail = new Racer_Detail();
			racers.Add(rr);
			if (isHuman) human = rr;
			racer.SetActive(true);
		}

		/// <summary>Updates distance left, lap, closest point, finish and standing of every racer.</summary>
		private void Track()
		{
			racers.RemoveAll(r => r == null);
			float total = RaceLaps * RaceLength;
			foreach (Racer_Register r in racers)
			{
				if (r.IsRacerFinished) continue;
				float s = Locate(r.transform.position, out r.ClosestDP);
				if (!IsRaceStarted)
				{
					// On the grid: a racer in the second half of the loop stands behind the start line.
					r.lapsDone = s > RaceLength / 2f ? -1 : 0;
				}
				else if (s - r.lapPosition < -RaceLength / 2f)
				{
					r.lapsDone++;
				}
				else if (s - r.lapPosition > RaceLength / 2f)
				{
					r.lapsDone--;
				}
				r.lapPosition = s;

				float progress = r.lapsDone * RaceLength + s;
				r.RacerDetail.RacerDistance = total - progress;
				r.RacerDetail.RacerLap = Mathf.Clamp(r.lapsDone + 1, 1, Mathf.Max(RaceLaps, 1));
				if (IsRaceStarted && RaceLength > 0f && progress >= total)
				{
					r.IsRacerFinished = true;
					r.finishOrder = ++finishedCount;
					r.RacerDetail.RacerDistance = 0f;
					r.RacerDetail.RacerLap = RaceLaps;
					if (r == human) IsRaceFinished = true;
				}
			}

			int standing = 1;
			foreach (Racer_Register r in racers.OrderBy(r => r.IsRacerFinished ? r.finishOrder : int.MaxValue)
				.ThenBy(r => r.RacerDetail.RacerDistance))
				r.RacerDetail.RacerStanding = standing++;
		}

		/// <summary>Position of a point along the lap (0 at the first distance point) and the nearest distance point.</summary>
		private float Locate(Vector3 position, out Transform closest)
		{
			closest = null;
			float closestDistance = float.MaxValue;
			for (int i = 0; i < points.Length; i++)
			{
				float d = (points[i].position - position).sqrMagnitude;
				if (d < closestDistance)
				{
					closestDistance = d;
					closest = points[i];
				}
			}
			if (points.Length < 2) return 0f;

			float best = float.MaxValue;
			float along = 0f;
			for (int i = 0; i < points.Length; i++)
			{
				Vector3 a = points[i].position;
				Vector3 ab = points[(i + 1) % points.Length].position - a;
				float length2 = ab.sqrMagnitude;
				float t = length2 > 0f ? Mathf.Clamp01(Vector3.Dot(position - a, ab) / length2) : 0f;
				float d = (a + ab * t - position).sqrMagnitude;
				if (d < best)
				{
					best = d;
					along = pointAt[i] + t * Mathf.Sqrt(length2);
				}
			}
			return along >= RaceLength ? along - RaceLength : along;
		}
	}
}
