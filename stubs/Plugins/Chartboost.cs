// Stand-in for the Chartboost ad SDK: shows no ad; it logs each interstitial asked for and counts them.
using UnityEngine;

namespace ChartboostSDK {
	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation("Default");

		private readonly string name;

		private CBLocation(string name) {
			this.name = name;
		}

		public override string ToString() {
			return name;
		}
	}

	public static class Chartboost {
		public static int interstitialsRequested;

		public static void showInterstitial(CBLocation location) {
			interstitialsRequested++;
			Debug.Log("Chartboost: interstitial requested at " + location);
		}
	}
}
