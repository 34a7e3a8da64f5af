// Stand-in for the Ogury Presage SDK: no ad is ever found; the handler hears so on a later update, never inside AdToServe.
using System.Collections.Generic;
using UnityEngine;

public class WPresage : MonoBehaviour
{
	public interface IADHandler
	{
		void OnAdNotFound();
		void OnAdFound();
		void OnAdClosed();
	}

	/// <summary>"Initialize" and "AdToServe placement" calls.</summary>
	public static List<string> Calls = new List<string>();
	static List<IADHandler> notFound = new List<IADHandler>();
	static WPresage host;

	public static void Initialize() { Calls.Add("Initialize"); }

	public static void AdToServe(string placement, IADHandler handler)
	{
		Calls.Add("AdToServe " + placement);
		if (host == null)
		{
			notFound.Clear();
			host = new GameObject("WPresage").AddComponent<WPresage>();
			DontDestroyOnLoad(host.gameObject);
		}
		notFound.Add(handler);
	}

	void Update()
	{
		IADHandler[] pending = notFound.ToArray();
		notFound.Clear();
		foreach (IADHandler h in pending) h.OnAdNotFound();
	}
}
