// Stand-in for the Fyber ads SDK: starts, but no ad is ever available.
using System;

namespace FyberPlugin
{
	public class Fyber
	{
		public static Fyber With(string appId) { return new Fyber(); }
		public Fyber WithSecurityToken(string securityToken) { return this; }
		public void Start() { }
	}

	public static class FyberLogger
	{
		public static void EnableLogging(bool enable) { }
	}

	// No ad is ever available, so neither event is ever raised and handlers are not kept.
	public static class FyberCallback
	{
		public static event Action<Ad> AdAvailable { add { } remove { } }
		public static event Action<AdResult> AdFinished { add { } remove { } }
	}

	public class InterstitialRequester
	{
		/// <summary>Interstitial requests made.</summary>
		public static int Requests;

		public static InterstitialRequester Create() { return new InterstitialRequester(); }
		public void Request() { Requests++; }
	}

	public class RewardedVideoRequester
	{
		/// <summary>Rewarded video requests made.</summary>
		public static int Requests;

		public static RewardedVideoRequester Create() { return new RewardedVideoRequester(); }
		public void Request() { Requests++; }
	}

	public class Ad
	{
		public void Start() { }
	}

	public class AdResult
	{
		public string Message;
	}
}

namespace FyberLitJson { }
