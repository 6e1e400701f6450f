// Stand-in for the Umeng analytics SDK (Umeng.Analytics, Umeng.GA): records what it is given,
// a Debug line each.
using UnityEngine;

namespace Umeng
{
	public class Analytics
	{
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
			Debug.Log("Umeng start " + appKey + " " + channelId);
		}

		public static void Event(string eventId)
		{
			Debug.Log("Umeng event " + eventId);
		}
	}

	public class GA : Analytics
	{
		public enum BonusSource { Source4 = 4, Source6 = 6, Source9 = 9, Source10 = 10 }

		// coins given as a reward
		public static void Bonus(double coin, BonusSource source)
		{
			Debug.Log("Umeng bonus " + coin + " " + source);
		}

		// items given as a reward
		public static void Bonus(string item, int amount, double price, BonusSource source)
		{
			Debug.Log("Umeng bonus " + item + " " + amount + " " + price + " " + source);
		}

		public static void Buy(string item, int amount, double price)
		{
			Debug.Log("Umeng buy " + item + " " + amount + " " + price);
		}

		public static void Use(string item, int amount, double price)
		{
			Debug.Log("Umeng use " + item + " " + amount + " " + price);
		}
	}
}
