// Stand-ins for the ad networks (AdMob, AdColony, StartApp), with no network: an ad is ready once it is loaded or
// configured, and used up when it is shown; showing writes a line.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public Builder AddTestDevice(string deviceId) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class InterstitialAd {
		string unitId;
		bool loaded;
		public InterstitialAd(string unitId) { this.unitId = unitId; }
		public void LoadAd(AdRequest request) => loaded = true;
		public bool IsLoaded() => loaded;
		public void Destroy() => loaded = false;

		public void Show() {
			if (loaded) Console.WriteLine("AdMob interstitial " + unitId + " shown");
			loaded = false;
		}
	}
}

namespace StartApp {
	public static class StartAppWrapper {
		static bool loaded;
		public static void loadAd() => loaded = true;

		/// <summary>Shows the back ad and takes the press when one is loaded.</summary>
		public static bool onBackPressed(string gameObjectName) {
			if (!loaded) return false;
			loaded = false;
			Console.WriteLine("StartApp back ad shown");
			return true;
		}
	}
}

public enum ADCVideoZoneType { None, Interstitial, Rewarded }

public static class AdColony {
	static HashSet<string> ready = new HashSet<string>();

	public static void Configure(string appVersion, string appId, params string[] zoneIds) => ready.UnionWith(zoneIds);
	public static bool IsVideoAvailable(string zoneId) => ready.Contains(zoneId);

	public static void ShowVideoAd(string zoneId) {
		if (ready.Remove(zoneId)) Console.WriteLine("AdColony video " + zoneId + " shown");
	}
}
