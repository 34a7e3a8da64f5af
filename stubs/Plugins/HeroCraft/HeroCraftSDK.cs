// Stand-in for the HeroCraft SDK: remote config from sdk.properties, analytics, banners, profiles and billing; nobody is logged in, nothing is bought.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace HeroCraft.SDK
{
	public static class Core
	{
		/// <summary>SDK calls that reach no service here, e.g. "SubmitScores 1 120", "ServerArticles.Show".</summary>
		public static List<string> Calls = new List<string>();

		public static bool Initialized() { return true; }
	}

	public class SNUser
	{
		public string name, id, avatarUrl;
	}

	public class Scores
	{
		public int Position, Score;
		public string Name;
		public bool User;
	}

	public static class ProfileManager
	{
		public enum SocialNetworkProfiler { FACEBOOK, FB = FACEBOOK }
		public enum FriendListFilter { ONLY_WITH_APP }
		public enum SocialNetwork { VK, TWITTER, FB }
		public delegate void NetworkResultCallback(int result, int network);

		static List<string> profiles = new List<string>();
		internal static NetworkResultCallback login, logout;
		internal static Action<int, int, int, int> submitScore;
		internal static Action<int, Scores[]> getScores;
		static Action<Dictionary<string, string>> productsInfo;
		static Action<int, int> purchase;

		public static bool profileNameExists(string name) { return profiles.Contains(name); }
		public static void createProfile(string name) { profiles.Add(name); }

		public static void registerLoginCallback(NetworkResultCallback cb) { login = cb; }
		public static void registerLogoutCallback(NetworkResultCallback cb) { logout = cb; }
		public static void registerFriendListCallback(Action<SNUser[]> cb) { }
		public static void registerGetDataCallback(Action<Dictionary<string, byte[]>> cb) { }
		public static void registerSubmitScoreCallBack(Action<int, int, int, int> cb) { submitScore = cb; }
		public static void registerGetScoresCallBack(Action<int, Scores[]> cb) { getScores = cb; }
		public static void registerProductInfoCallBack(Action<Dictionary<string, string>> cb) { productsInfo = cb; }
		/// <summary>The callback gets (result, product): result 0 is a completed purchase of that product id.</summary>
		public static void registerPurchaseCallback(Action<int, int> cb) { purchase = cb; }

		// The store is unavailable here: product info cannot be fetched, and the SDK says so with null.
		public static void requestProductsInfo(int[] products) { if (productsInfo != null) productsInfo(null); }

		/// <summary>Host (tests only): the store answers with these products (id -> price).</summary>
		public static void HostProductsInfo(Dictionary<string, string> products) { if (productsInfo != null) productsInfo(products); }

		/// <summary>Host (tests only): a purchase of the product completes.</summary>
		public static void HostCompletePurchase(int product) { if (purchase != null) purchase(0, product); }

		// The network's page opens in the browser.
		public static void openExternalNetworkURL(SocialNetwork network) { Application.OpenURL(new[] { "https://vk.com/", "https://twitter.com/", "https://www.facebook.com/" }[(int)network]); }
		public static void GetData(SocialNetworkProfiler network, SNUser user, string[] keys) { Core.Calls.Add("GetData " + string.Join(",", keys)); }
		public static void SubmitData(SocialNetworkProfiler network, string key, byte[] data, bool a, bool b) { Core.Calls.Add("SubmitData " + key); }
		public static void Invite(SocialNetworkProfiler network, string text, bool a, bool b) { Core.Calls.Add("Invite " + text); }
	}

	public static class Natives
	{
		// Nothing is ever published here, so the publish callback is never called.
		public static void profileRegisterNetworkPublishCallBack(ProfileManager.NetworkResultCallback cb) { }
		public static int profileGetSocialNetworkCount() { return 0; }
		public static void profileActiveProfileGetInfo(ProfileManager.SocialNetworkProfiler network) { }
		public static void profileGetFriendList(ProfileManager.SocialNetworkProfiler network, ProfileManager.FriendListFilter filter, bool a, bool b, int count) { }

		// Nobody can log in here: the login callback reports a failure (result 1).
		public static void profileSocialNetworkLogin(ProfileManager.SocialNetworkProfiler network, bool a, bool b)
		{
			Core.Calls.Add("profileSocialNetworkLogin " + network);
			if (ProfileManager.login != null) ProfileManager.login(1, (int)network);
		}

		public static void profileSocialNetworkLogout(ProfileManager.SocialNetworkProfiler network, bool a, bool b)
		{
			Core.Calls.Add("profileSocialNetworkLogout " + network);
			if (ProfileManager.logout != null) ProfileManager.logout(0, (int)network);
		}

		public static void openMoreGamesURL() { Application.OpenURL("http://www.game.example/games"); }

		public static Texture2D LoadTexture(byte[] data, bool a, bool b)
		{
			Texture2D t = new Texture2D(2, 2);
			t.LoadImage(data);
			return t;
		}

		// Leaderboards need a logged-in player, so both answer with an error (1).
		public static void GetScores(int board, ProfileManager.SocialNetworkProfiler network, int a, int b, int c, int d, bool e, bool f)
		{
			Core.Calls.Add("GetScores " + board);
			if (ProfileManager.getScores != null) ProfileManager.getScores(1, new Scores[0]);
		}

		public static void SubmitScores(int board, int value)
		{
			Core.Calls.Add("SubmitScores " + board + " " + value);
			if (ProfileManager.submitScore != null) ProfileManager.submitScore(1, 0, 0, 0);
		}
		public static void ShowPopUp(string text) { Core.Calls.Add("ShowPopUp " + text); }
	}

	public static class ServerArticles
	{
		// The news service is there and has no articles.
		public static bool isSupported() { return true; }
		public static void init(int channel, Action<int, int> cb) { cb(channel, 0); }
		public static void Show() { Core.Calls.Add("ServerArticles.Show"); }
		public static int getQuantity(bool all) { return 0; }
	}
}

namespace HeroCraft.SDK.Tools
{
	public static class Strings
	{
		/// <summary>The shipped sdk.properties (key=value lines); a test may change an entry and put it back.</summary>
		public static Dictionary<string, string> Properties = Load();
		/// <summary>The locale last activated.</summary>
		public static string Localization;

		static Dictionary<string, string> Load()
		{
			Dictionary<string, string> d = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "HeroCraft", "sdk.properties")))
			{
				int eq = line.IndexOf('=');
				if (eq > 0 && !line.StartsWith("#")) d[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
			return d;
		}

		public static string getProperty(string key)
		{
			string v;
			return Properties.TryGetValue(key, out v) ? v : "";
		}

		public static void activateLocalization(string locale) { Localization = locale; }
	}
}

namespace HeroCraft.SDK.ForwardClasses
{
	public static class Analytics
	{
		/// <summary>Events tracked: "name" or "name param".</summary>
		public static List<string> Events = new List<string>();

		public static void Track(string name, string param = null) { Events.Add(param == null ? name : name + " " + param); }
	}
}

namespace HeroCraft.SDK.Components
{
	public class CoreCmp
	{
		public static bool SDKDraw;
	}

	/// <summary>A banner: nothing is drawn here, it only keeps whether it was shown.</summary>
	public class Banner
	{
		public static List<string> Calls = new List<string>();
		public BanersCmp.BanersType type;
		bool shown;

		public void Show() { shown = true; Calls.Add("Show " + type); }
		public void Hide() { shown = false; Calls.Add("Hide " + type); }
		public bool IsShowen() { return shown; }
	}

	public class BanersCmp : MonoBehaviour
	{
		public enum BanersType { REGULAR, FULLSCREEN }

		public Banner GetBanner(BanersType type) { return new Banner { type = type }; }
	}
}

namespace HeroCraft.SDK.GameKit { }
