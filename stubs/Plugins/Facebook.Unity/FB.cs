// Stand-in for the Facebook SDK for Unity: initializes, but nobody is logged in, so nothing is published.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
	}

	public interface IShareResult : IResult { }

	public static class FB
	{
		/// <summary>Share requests, "FeedShare link".</summary>
		public static List<string> Calls = new List<string>();

		public static bool IsInitialized { get; private set; }

		public static void Init() { IsInitialized = true; }

		public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
		{
			Calls.Add("FeedShare " + link);
			if (callback != null) callback(new ShareResult());
		}

		class ShareResult : IShareResult
		{
			public string Error { get { return "Not logged in"; } }
			public bool Cancelled { get { return true; } }
		}
	}
}
