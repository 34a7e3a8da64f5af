// Stand-in for the Everyplay replay SDK: keeps the recording state and records the calls; nothing is recorded or shown.
using System.Collections.Generic;

public static class Everyplay
{
	/// <summary>Every call by name, e.g. "StartRecording", "ShowSharingModal".</summary>
	public static List<string> Calls = new List<string>();
	public static Dictionary<string, object> Metadata = new Dictionary<string, object>();
	static bool recording;

	public static bool SettingsIsValid { get { return true; } }

	public static bool IsSupported() { return true; }
	public static bool IsRecordingSupported() { return true; }
	public static bool IsRecording() { return recording; }

	public static void Initialize() { Calls.Add("Initialize"); }
	public static void Show() { Calls.Add("Show"); }
	public static void SetLowMemoryDevice(bool low) { }
	public static void StartRecording() { recording = true; Calls.Add("StartRecording"); }
	public static void PauseRecording() { Calls.Add("PauseRecording"); }
	public static void ResumeRecording() { Calls.Add("ResumeRecording"); }
	public static void StopRecording() { recording = false; Calls.Add("StopRecording"); }
	public static void SetMetadata(string key, object value) { Metadata[key] = value; }
	public static void ShowSharingModal() { Calls.Add("ShowSharingModal"); }
}
