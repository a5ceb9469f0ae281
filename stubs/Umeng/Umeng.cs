// Stand-in for the Umeng analytics and feedback SDK (Umeng.Analytics, Umeng.GA): each call writes
// one log line with its name and arguments; nothing is sent.
using UnityEngine;

namespace Umeng
{
	public class Analytics
	{
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Write("Analytics.StartWithAppKeyAndChannelId", appKey, channelId); }
		public static void SetLogEnabled(bool value) { Write("Analytics.SetLogEnabled", value); }
		public static void Event(string eventId) { Write("Analytics.Event", eventId); }
		public static void PageBegin(string pageName) { Write("Analytics.PageBegin", pageName); }
		public static void PageEnd(string pageName) { Write("Analytics.PageEnd", pageName); }
		public static void FeedBackStart() { Write("Analytics.FeedBackStart"); }

		internal static void Write(string call, params object[] args)
		{
			Debug.Log("Umeng." + call + "(" + string.Join(", ", args) + ")");
		}
	}

	public class GA : Analytics
	{
		public enum BonusSource { Task, Spree, Level, Login }
		public enum PaySource { 移动 }

		public static void StartLevel(string level) { Write("GA.StartLevel", level); }
		public static void FinishLevel(string level) { Write("GA.FinishLevel", level); }
		public static void FailLevel(string level) { Write("GA.FailLevel", level); }
		public static void Bonus(double coin, BonusSource source) { Write("GA.Bonus", coin, source); }
		public static void Bonus(string item, int amount, double price, BonusSource source) { Write("GA.Bonus", item, amount, price, source); }
		public static void Buy(string item, int amount, double price) { Write("GA.Buy", item, amount, price); }
		public static void Use(string item, int amount, double price) { Write("GA.Use", item, amount, price); }
		public static void Pay(double cash, PaySource source, string item, int amount, double price) { Write("GA.Pay", cash, source, item, amount, price); }
	}
}
