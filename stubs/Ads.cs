// Stand-ins for the four ad networks' Unity plug-ins (AdMob, Unity Ads, Heyzap, StartApp): no
// network. A network is ready once the scripts have asked it to start and to load or fetch an ad
// (Unity Ads: to initialise). Showing a ready ad, or showing or removing an AdMob banner, prints
// one line; an interstitial shown is gone until the next load or fetch. Tests may set readiness.
using System;

namespace admob {

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize (-1, -2);

		public AdSize (int width, int height) {}
	}

	public enum AdPosition { TOP_CENTER, TOP_LEFT, MIDDLE_LEFT }

	public class Admob {
		static readonly Admob instance = new Admob ();
		public static bool initialised, interstitialReady;

		public static Admob Instance () { return instance; }

		public void initAdmob (string bannerId, string interstitialId) { initialised = true; }

		public void loadInterstitial () { interstitialReady |= initialised; }

		public bool isInterstitialReady () { return interstitialReady; }

		public void showInterstitial ()
		{
			if (interstitialReady)
				Console.WriteLine ("[AdMob] interstitial shown");
			interstitialReady = false;
		}

		public void showBannerRelative (AdSize size, AdPosition position, int marginY, string name) { Print ("banner " + name + " shown at " + position); }

		public void removeBanner (string name) { Print ("banner " + name + " removed"); }

		public void showNativeBannerRelative (AdSize size, AdPosition position, int marginY, string unitId, string name) { Print ("native banner " + name + " shown at " + position); }

		public void removeNativeBanner (string name) { Print ("native banner " + name + " removed"); }

		static void Print (string what)
		{
			if (initialised)
				Console.WriteLine ("[AdMob] " + what);
		}
	}
}

namespace UnityEngine.Advertisements {

	public static class Advertisement {
		public static bool ready;

		public static void Initialize (string gameId) { ready = true; }

		public static bool IsReady () { return ready; }

		public static void Show ()
		{
			if (ready)
				Console.WriteLine ("[Unity Ads] video shown");
		}
	}
}

namespace Heyzap {

	public static class HeyzapAds {
		public const int FLAG_NO_OPTIONS = 0;
		public static bool started;

		public static void Start (string publisherId, int options) { started = true; }
	}

	public static class HZInterstitialAd {
		public static bool available;

		public static void Fetch () { available |= HeyzapAds.started; }

		public static void fetch () { Fetch (); }

		public static bool IsAvailable () { return available; }

		public static void show ()
		{
			if (available)
				Console.WriteLine ("[Heyzap] interstitial shown");
			available = false;
		}
	}
}

namespace StartApp {

	public static class StartAppWrapper {
		public static bool initialised, ready;

		public static void init () { initialised = true; }

		public static void loadAd () { ready |= initialised; }

		public static void showAd ()
		{
			if (ready)
				Console.WriteLine ("[StartApp] ad shown");
			ready = false;
		}
	}
}
