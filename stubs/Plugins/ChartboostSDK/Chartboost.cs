// Stand-in for the Chartboost SDK: interstitial requests are recorded, no ad is ever shown.
using System.Collections.Generic;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		/// <summary>Locations of the interstitials asked for.</summary>
		public static List<string> Calls = new List<string>();

		public static void showInterstitial(CBLocation location) { Calls.Add(location.ToString()); }
	}
}
