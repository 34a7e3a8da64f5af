// Plain Unity engine stand-in for this project: Screen, Application, PlayerPrefs, Debug, SystemInfo, QualitySettings, WWW, Android bridge, Social.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20, PS4 = 25, XboxOne = 27, tvOS = 31
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German,
		Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
		SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
	}

	public static class Screen
	{
		internal static int w = 1280, h = 720;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static bool fullScreen { get; set; }
		/// <summary>
		/// Fixed at 96 in this stub, while Unity reports the display's real dpi, or 0 when it
		/// cannot be read.
		/// </summary>
		public static float dpi { get { return 96f; } }
		public static void SetResolution(int width, int height, bool fullscreen) { w = width; h = height; fullScreen = fullscreen; }
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return EngineHost.Platform; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static bool isLoadingLevel { get { return EngineHost.pendingLevel >= 0; } }
		public static string dataPath { get { return EngineHost.DataPath; } }
		public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }
		public static string temporaryCachePath { get { return Path.GetTempPath().TrimEnd('/', '\\'); } }
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
		/// <summary>
		/// Always "1.0" in this stub, not the version set in the project's player settings as in
		/// Unity.
		/// </summary>
		public static string version { get { return "1.0"; } }
		/// <summary>
		/// Always English in this stub, while Unity reports the language of the user's operating
		/// system.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "Level0";
		public static int levelCount { get { return EngineHost.LevelNames.Length; } }

		// Takes effect at the end of the current frame (EngineHost.Step).
		public static void LoadLevel(int index) { EngineHost.pendingLevel = index; EngineHost.pendingLevelName = null; }
		public static void LoadLevel(string name)
		{
			int i = Array.IndexOf(EngineHost.LevelNames, name);
			if (i < 0 && !int.TryParse(name, out i)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			EngineHost.pendingLevel = i;
			EngineHost.pendingLevelName = name;
		}
		public static void Quit()
		{
			EngineHost.QuitRequested = true;
			EngineHost.Send("OnApplicationQuit", null);
		}
		/// <summary>
		/// The URL is only appended to EngineHost.OpenedURLs and nothing is opened, whereas Unity
		/// hands it to the operating system.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.OpenedURLs.Add(url); }
	}

	// Real preferences, written through to PlayerPrefs.json in Application.persistentDataPath.
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };
		static Store store;

		static string FilePath { get { return Path.Combine(EngineHost.PersistentDataPath, "PlayerPrefs.json"); } }
		static Store S { get { if (store == null) Load(); return store; } }

		internal static void Load()
		{
			string f = FilePath;
			store = File.Exists(f) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(f), options) : new Store();
		}
		public static void Save()
		{
			Directory.CreateDirectory(EngineHost.PersistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(S, options));
		}
		static void Remove(string key) { S.Ints.Remove(key); S.Floats.Remove(key); S.Strings.Remove(key); }

		/// <summary>
		/// Each setter, and also DeleteKey and DeleteAll, rewrites the whole file at once, while
		/// Unity keeps changes in memory until Save is called or the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { Remove(key); S.Ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Remove(key); S.Floats[key] = value; Save(); }
		public static void SetString(string key, string value) { Remove(key); S.Strings[key] = value ?? ""; Save(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return S.Ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { float v; return S.Floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return S.Strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static bool HasKey(string key) { return S.Ints.ContainsKey(key) || S.Floats.ContainsKey(key) || S.Strings.ContainsKey(key); }
		public static void DeleteKey(string key) { Remove(key); Save(); }
		public static void DeleteAll() { store = new Store(); Save(); }
	}

	// Writes to Console.Out only when EngineHost.Verbose.
	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		static void Write(string kind, object message) { if (EngineHost.Verbose) Console.WriteLine(kind + (message ?? "Null")); }
		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
		public static void LogException(Exception exception, Object context) { Write("Exception: ", exception); }
		/// <summary>
		/// DrawLine, DrawRay and Break do nothing in this stub; in Unity the first two draw in the
		/// Scene view and Break pauses the Editor.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
		public static void Break() { }
	}

	public static class SystemInfo
	{
		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceModel { get { return "PC"; } }
		public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}
		/// <summary>
		/// A fixed 4096 megabytes, like the fixed "PC" of deviceModel, where Unity reports the
		/// device's real memory and model.
		/// </summary>
		public static int systemMemorySize { get { return 4096; } }
	}

	public static class QualitySettings
	{
		static int level;
		/// <summary>
		/// A new array of the six default level names on each call, not the quality levels
		/// configured in the project as Unity returns.
		/// </summary>
		public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
	}

	// file:// urls read the file at once; there is no network.
	public class WWW : IDisposable
	{
		byte[] data;
		public WWW(string url)
		{
			this.url = url;
			if (!url.StartsWith("file://")) { error = "no network"; return; }
			string path;
			try { path = new Uri(url).LocalPath; } catch (UriFormatException) { path = url.Substring(7); }
			try { data = File.ReadAllBytes(path); }
			catch (Exception e) { error = "Couldn't open file " + path + ": " + e.Message; }
		}
		public string url { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public byte[] bytes { get { return data ?? new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
		public void Dispose() { }
	}

	public sealed class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	// No Java VM here: constructing any Java class fails as Unity does when the class is missing.
	public class AndroidJavaObject : IDisposable
	{
		internal AndroidJavaObject() { }
		public AndroidJavaObject(string className, params object[] args) { throw NotFound(className); }
		internal static Exception NotFound(string className) { return new AndroidJavaException("java.lang.ClassNotFoundException: " + className); }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public T Get<T>(string fieldName) { return default(T); }
		public void Set<T>(string fieldName, T val) { }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void SetStatic<T>(string fieldName, T val) { }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { throw NotFound(className); }
	}

	// Nobody is signed in: authentication answers false, nothing is reported.
	public static class Social
	{
		static ISocialPlatform active;
		public static ISocialPlatform Active { get { return active ?? (active = new Local()); } set { active = value; } }
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void ShowAchievementsUI();
	}

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
		bool hidden { get; }
		DateTime lastReportedDate { get; }
		void ReportProgress(Action<bool> callback);
	}

	public class LocalUser : ILocalUser
	{
		public string userName { get { return ""; } }
		public string id { get { return "0"; } }
		public bool authenticated { get { return false; } }
		public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
	}

	public class Local : ISocialPlatform
	{
		readonly LocalUser user = new LocalUser();
		public ILocalUser localUser { get { return user; } }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(false); }
		public void LoadAchievements(Action<IAchievement[]> callback) { if (callback != null) callback(new IAchievement[0]); }
		public void ShowAchievementsUI() { }
	}
}
