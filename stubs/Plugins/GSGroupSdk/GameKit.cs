// Stand-in for the GS Group GameKit SDK: no service here, so Init answers false.
using System.Collections.Generic;

namespace GSGroupSdk
{
	public static class GameKit
	{
		/// <summary>"Init", "Login", "Shutdown" calls.</summary>
		public static List<string> Calls = new List<string>();

		public static bool Init(string folder, string appId, string appKey) { Calls.Add("Init"); return false; }
		public static void Login() { Calls.Add("Login"); }
		public static void Shutdown() { Calls.Add("Shutdown"); }
	}
}
