// Plain Unity engine stand-in for this project: the host API and player loop (one Step = one frame), and Time.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static int pendingLevel = -1;
		internal static string pendingLevelName;
		static string persistentPath = Path.Combine(Path.GetTempPath(), "game-persistent");

		public static float FrameDeltaTime = 1f / 60f;
		public static Action<int> LevelLoaded;
		public static Vector3 MousePosition;
		public static bool[] MouseButtons = new bool[3];
		public static List<Touch> Touches = new List<Touch>();
		public static string[] JoystickNames = new string[0];
		public static string TypedText = "";
		public static float ScrollWheel;
		public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
		public static string DataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
		public static string PersistentDataPath { get { return persistentPath; } set { persistentPath = value; PlayerPrefs.Load(); } }
		public static bool QuitRequested;
		public static List<string> OpenedURLs = new List<string>();
		public static List<Exception> Exceptions = new List<Exception>();
		public static bool Verbose;
		public static string[] LevelNames = new string[0];

		public static void SetKey(KeyCode key, bool held) { if (held) Input.held.Add(key); else Input.held.Remove(key); }
		public static void SetScreen(int width, int height) { Screen.w = width; Screen.h = height; }

		// Makes a GameObject a prefab-like asset: out of the scene (no messages, not found), kept across loads; Instantiate copies are live.
		public static void Prefab(GameObject go)
		{
			bool was = go.activeInHierarchy;
			go.asset = true;
			if (was) go.Deactivate();
		}

		public static void SendFocus(bool focus) { Send("OnApplicationFocus", focus); }
		public static void SendPause(bool paused) { Send("OnApplicationPause", paused); }
		internal static void Send(string method, object arg)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.gameObject.activeInHierarchy) Script.Call(b, method, arg);
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parentT == null) Object.DestroyNow(go, false);
			objects.Clear();
			behaviours.Clear();
			Coroutine.all.Clear();
			pendingDestroys.Clear();
			pendingLevel = -1;
			Camera.all.Clear();
			Time.Reset();
			Input.Reset();
			MousePosition = Vector3.zero;
			Array.Clear(MouseButtons, 0, MouseButtons.Length);
			Touches.Clear();
			JoystickNames = new string[0];
			TypedText = "";
			ScrollWheel = 0f;
			FrameDeltaTime = 1f / 60f;
			Screen.w = 1280;
			Screen.h = 720;
			Screen.fullScreen = false;
			Platform = RuntimePlatform.LinuxPlayer;
			Application.loadedLevel = 0;
			Application.loadedLevelName = LevelName(0);
			Application.runInBackground = false;
			Application.targetFrameRate = -1;
			QuitRequested = false;
			OpenedURLs.Clear();
			Exceptions.Clear();
			Random.InitState(12345);
			GUI.Reset();
			AudioListener.volume = 1f;
			AudioListener.pause = false;
			QualitySettings.SetQualityLevel(0);
			Social.Active = null;
		}

		public static void Step(int n) { for (int i = 0; i < n; i++) Step(); }
		public static void RunSeconds(float s) { Step(Math.Max(1, (int)Math.Ceiling(s / FrameDeltaTime - 1e-4))); }

		public static void Step()
		{
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			Time.NewFrame(FrameDeltaTime);
			Input.NewFrame();

			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && Runs(b)) { b.started = true; Script.Call(b, "Start"); }
			Time.fixedAccum += Time.deltaTime;
			while (Time.fixedDeltaTime > 0f && Time.fixedAccum >= Time.fixedDeltaTime)
			{
				Time.fixedAccum -= Time.fixedDeltaTime;
				Time.fixedTime += Time.fixedDeltaTime;
				Time.inFixed = true;
				Run("FixedUpdate");
				Time.inFixed = false;
			}
			Run("Update");
			foreach (Coroutine c in Coroutine.all.ToArray()) if (c.Ready) c.Resume();
			Run("LateUpdate");
			Event.current = Event.ForFrame();
			Run("OnGUI");
			Event.current = null;
			foreach (Coroutine c in Coroutine.all.ToArray()) if (!c.done && c.endOfFrame && c.waiting == null) c.Resume();

			// The new scene's Destroy calls from Awake are done before its first Start, as in Unity.
			if (pendingLevel >= 0) LoadPendingLevel();
			for (int guard = 0; guard < 100; guard++)
			{
				List<Object> due = new List<Object>();
				pendingDestroys.RemoveAll(p => { bool d = p.Value <= Time.time; if (d) due.Add(p.Key); return d; });
				if (due.Count == 0) break;
				foreach (Object o in due) Object.DestroyNow(o, true);
			}
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabledSelf && b.gameObject.activeInHierarchy; }

		static void Run(string method)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && Runs(b) && Script.Has(b, method)) Script.Call(b, method);
		}

		internal static string LevelName(int level) { return level >= 0 && level < LevelNames.Length ? LevelNames[level] : "Level" + level; }

		static void LoadPendingLevel()
		{
			int level = pendingLevel;
			string name = pendingLevelName ?? LevelName(level);
			pendingLevel = -1;
			pendingLevelName = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentT == null && !go.keepOnLoad && !go.asset) Object.DestroyNow(go, true);
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			Application.loadedLevel = level;
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0f;
			MonoBehaviour[] survivors = behaviours.ToArray();
			if (LevelLoaded != null) LevelLoaded(level);
			foreach (MonoBehaviour b in survivors)
				if (!b.destroyed && b.gameObject.activeInHierarchy) Script.Call(b, "OnLevelWasLoaded", level);
		}

		internal static void Report(Exception e, Object target, string method)
		{
			Console.Error.WriteLine(e.GetType().Name + " in " + (target != null ? target.GetType().Name : "?") + "." + method + ": " + e.Message + Environment.NewLine + e.StackTrace);
			Exceptions.Add(e);
			if (Exceptions.Count > 20) Exceptions.RemoveAt(0);
		}
	}

	public static class Time
	{
		internal static float scaledDelta, fixedAccum;
		internal static bool inFixed;
		static float scale = 1f;

		public static float deltaTime { get { return inFixed ? fixedDeltaTime : scaledDelta; } }
		/// <summary>
		/// The raw deltaTime in this stub, while Unity smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get; internal set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; private set; }
		/// <summary>
		/// Stored but never applied in NewFrame, whereas Unity caps each frame's deltaTime at this
		/// value.
		/// </summary>
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }

		internal static void NewFrame(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			scaledDelta = dt * scale;
			time += scaledDelta;
			unscaledTime += dt;
			// Advances by the simulated frame time in this stub, not by wall-clock time as in
			// Unity.
			realtimeSinceStartup += dt;
			timeSinceLevelLoad += scaledDelta;
		}

		internal static void Reset()
		{
			scaledDelta = fixedAccum = fixedTime = time = unscaledTime = realtimeSinceStartup = timeSinceLevelLoad = unscaledDeltaTime = 0f;
			frameCount = 0;
			scale = 1f;
			fixedDeltaTime = 0.02f;
			inFixed = false;
		}
	}
}
