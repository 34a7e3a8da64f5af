// Stand-in for the TalriNix SDK (the renamed HeroCraft SDK): analytics and publishing; nobody is logged in, nothing is published.
using System.Collections.Generic;

namespace TalriNix.SDK
{
	public class SNUser
	{
		public string name, id, avatarUrl;
	}

	public static class Natives
	{
		/// <summary>Publish requests, "profileSocialNetworkPublish FACEBOOK text".</summary>
		public static List<string> Calls = new List<string>();

		public static void profileSocialNetworkPublish(ProfileManager.ProfileManager.SocialNetworkProfiler network, string url, string title, string caption, string text, string imageUrl, bool a, bool b)
		{
			Calls.Add("profileSocialNetworkPublish " + network + " " + text);
		}
	}
}

namespace TalriNix.SDK.ProfileManager
{
	public static class ProfileManager
	{
		public enum SocialNetworkProfiler { FACEBOOK }
	}
}

namespace TalriNix.SDK.ForwardClasses
{
	public static class Analytics
	{
		/// <summary>Events tracked: "name" or "name param".</summary>
		public static List<string> Events = new List<string>();

		public static void Track(string name, string param = null) { Events.Add(param == null ? name : name + " " + param); }
	}
}

namespace TalriNix.SDK.Utils { }
