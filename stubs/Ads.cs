// Stand-in for the Admob, Heyzap and Unity Ads plug-ins: each ad shown prints a line; none is ready unless a test says so.
using System;

namespace admob
{
	public enum AdSize { Banner, MediumRectangle }

	public enum AdPosition { TOP_LEFT, BOTTOM_LEFT }

	public class Admob
	{
		static Admob instance = new();

		public bool interstitialReady;

		public static Admob Instance() => instance;

		public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName) => Console.WriteLine("Admob banner " + size + " " + position);

		public bool isInterstitialReady() => interstitialReady;

		/// <summary>
		/// Requests nothing, unlike the Admob plug-in, which loads an ad; readiness changes only
		/// through interstitialReady.
		/// </summary>
		public void loadInterstitial()
		{
		}

		public void showInterstitial()
		{
			interstitialReady = false;
			Console.WriteLine("Admob interstitial");
		}
	}
}

namespace Heyzap
{
	public static class HZInterstitialAd
	{
		public static bool available;

		public static bool IsAvailable() => available;

		public static void fetch()
		{
		}

		public static void show()
		{
			available = false;
			Console.WriteLine("Heyzap interstitial");
		}
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool ready;

		public static bool IsReady() => ready;

		public static void Show()
		{
			ready = false;
			Console.WriteLine("Unity Ads video");
		}
	}
}
