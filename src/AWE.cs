using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Per-scene core: reads the pointer into the Input_* arrays, hit-tests the visible buttons of
/// UI_btn_list and raises their RemoteDowned/RemoteAction, updates every button, runs slow motion,
/// volume, language refresh, achievements and screen switching. Its state is static; the scene
/// object only holds the achievement texts.
/// </summary>
public class AWE : MonoBehaviour
{
	public const int RM_MENU = 1;

	/// <summary>
	/// 0 ru, 1 en, 2 de, 3 fr, 4 es, 5 it, 6 cn; saved as "language".
	/// </summary>
	public static int LANG = 1;

	/// <summary>
	/// Screen shown: 0 logos, 1 menu, 2 map, 3 match, 4 credits; NewRenderMode is the one asked for.
	/// </summary>
	public static int RenderMode;
	public static int NewRenderMode;

	public static bool isQuitting;
	public static bool ResolutionChanged;

	public static bool Freemium;
	public static bool CanBuyForReal;
	public static bool Multiplayer = true;
	public static float wait_time_ = -1f;

	public static List<AWE_guiProc_button> UI_btn_list = new List<AWE_guiProc_button>();

	public static bool[] Input_Down = new bool[2];
	public static bool[] Input_Downed = new bool[2];
	public static bool[] Input_Up = new bool[2];
	public static bool[] Input_OnGui = new bool[2];
	public static bool[] Input_Moving = new bool[2];
	public static bool[] Input_click = new bool[2];
	public static Vector2[] Input_Frame_delta = new Vector2[2];
	public static float Input_Target_Zoom;
	public static float Input_Current_Zoom;

	public static float SlowMo = 1f;
	private static float SlowMoTarget = 1f;
	private static float SlowMoSpeed = 100f;

	public static float Volume = 1f;
	public static float WasSound = 1f;

	public const float PI = 3.14159265f;
	public const float PI2 = PI * 2f;

	public static bool[] AchivesGained = new bool[15];
	public static bool[] AchivesShowed = new bool[15];
	public static Action<bool> ReportProgressCB = ReportProgressDone;

	public string[] AchivesNames_LANG0 = AchivesNames;
	public string[] AchivesNames_LANG1 = AchivesNames;
	public string[] AchivesNames_LANG2 = AchivesNames;
	public string[] AchivesNames_LANG3 = AchivesNames;
	public string[] AchivesNames_LANG4 = AchivesNames;
	public string[] AchivesNames_LANG5 = AchivesNames;
	public string[] AchivesNames_LANG6 = AchivesNames;
	public string[] AchivesDescribeShort_LANG0 = AchivesDescribe;
	public string[] AchivesDescribeShort_LANG1 = AchivesDescribe;
	public string[] AchivesDescribeShort_LANG2 = AchivesDescribe;
	public string[] AchivesDescribeShort_LANG3 = AchivesDescribe;
	public string[] AchivesDescribeShort_LANG4 = AchivesDescribe;
	public string[] AchivesDescribeShort_LANG5 = AchivesDescribe;
	public string[] AchivesDescribeShort_LANG6 = AchivesDescribe;

	private static string[] AchivesNames = {"Cowboy", "Cow goals", "Bomber", "Meteorite", "Portal master", "Three in a row", "Five in a row", "Ten in a row", "Sieve", "Champion", "Collector", "Flawless", "Online streak", "Veteran", "All achievements"};
	private static string[] AchivesDescribe = {"50 cows~in the UFO", "5 goals~by cows", "250 players~hit by bombs", "250 players~hit by meteors", "10 portal~balls", "3 wins~in a row", "5 wins~in a row", "10 wins~in a row", "10 goals~in one match", "Win~a cup", "Open all~abilities", "Win without~conceding", "5 online~wins", "Many wins", "Gain all~achievements"};

	/// <summary>
	/// Shows the name of a gained achievement for a few seconds, when set.
	/// </summary>
	public AWE_guiProcText AchivePopup;
	private static float AchivePopupTime;

	private static bool KeysLoaded, ProfileLoaded;
	private static int LastWidth, LastHeight;
	private static Vector3[] PressPos = new Vector3[2];
	private static Vector3[] LastPos = new Vector3[2];
	private static AWE_guiProc_button[] PressedButton = new AWE_guiProc_button[2];

	void Awake()
	{
		UI_btn_list.Clear();
		StartCoroutine(UpdateButtons());
		RenderMode = NewRenderMode = Application.loadedLevel;
		SlowMo = SlowMoTarget = 1f;
		Time.timeScale = 1f;

		if (!KeysLoaded)
		{
			KeysLoaded = true;
			LOAD_KEYS();
		}
		// The menu reads the profile once its remote config has set FreemiumOptions; a screen
		// reached without the menu reads it here.
		if (Application.loadedLevel > RM_MENU) LOAD_PROFILE();
	}

	/// <summary>
	/// Reads the profile once per run, after the build flag and the remote config have set
	/// FreemiumOptions, which decides what LOAD grants.
	/// </summary>
	public static void LOAD_PROFILE()
	{
		if (!ProfileLoaded)
		{
			ProfileLoaded = true;
			A_menu_map.LOAD();
		}
	}

	/// <summary>
	/// Reads, once per run of the game from its first screen, the keys that src saves outside the
	/// profile.
	/// </summary>
	static void LOAD_KEYS()
	{
		LOAD_int("language", ref LANG);
		for (int i = 0; i < AchivesGained.Length; i++)
		{
			AchivesGained[i] = PlayerPrefs.GetInt("aG" + i, 0) == 1;
			AchivesShowed[i] = PlayerPrefs.GetInt("aS" + i, 0) == 1;
		}
		LOAD_float("HCwait_time", ref wait_time_);
		LOAD_int("ResSel", ref AWE_trueGlobal.ResolSelected);
		LOAD_int("RecordStars", ref AWE_trueGlobal.RecordStars);
		AWE_trueGlobal.FBFirstLogin = PlayerPrefs.GetInt("FirstLogin", 0) == 1;
		LOAD_int("N69J6TLR", ref AWE_trueGlobal.MultiplayerMatchPlayed);
		AWE_trueGlobal.MultiplayerUnlocked = PlayerPrefs.GetInt("Njj6JMU", 0) == 1;
	}

	void Update()
	{
		ResolutionChanged = Screen.width != LastWidth || Screen.height != LastHeight;
		LastWidth = Screen.width;
		LastHeight = Screen.height;

		SlowMo = Mathf.MoveTowards(SlowMo, SlowMoTarget, SlowMoSpeed * Time.unscaledDeltaTime);
		Time.timeScale = SlowMo;

		foreach (AWE_guiProc_button b in FindObjectsOfType<AWE_guiProc_button>())
		{
			if (!UI_btn_list.Contains(b))
			{
				UI_btn_list.Add(b);
			}
		}

		ReadPointers();

		if (AchivePopup != null && AchivePopupTime > 0f)
		{
			AchivePopupTime -= Time.unscaledDeltaTime;
			AchivePopup.SetVisible(AchivePopupTime > 0f);
		}
	}

	/// <summary>
	/// Buttons turn their remote flags into Action and Downed at the end of each frame, so a flag
	/// raised during a frame (by a tap, a pad or a script) holds through the next frame's
	/// FixedUpdate, Update and LateUpdate.
	/// </summary>
	IEnumerator UpdateButtons()
	{
		while (true)
		{
			yield return new WaitForEndOfFrame();
			for (int i = 0; i < UI_btn_list.Count; i++)
			{
				if (UI_btn_list[i] != null)
				{
					UI_btn_list[i].MyUpdate();
				}
			}
		}
	}

	/// <summary>
	/// Pointer 0 is the mouse or the first touch, pointer 1 the second touch; a press and release
	/// on the same visible button gives it RemoteAction, holding gives RemoteDowned.
	/// </summary>
	void ReadPointers()
	{
		for (int i = 0; i < 2; i++)
		{
			bool down = false, held = false, up = false;
			Vector3 pos = LastPos[i];

			if (Input.touchCount > i)
			{
				Touch t = Input.GetTouch(i);
				pos = t.position;
				down = t.phase == TouchPhase.Began;
				up = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
				held = !up;
			}
			else if (i == 0 && Input.touchCount == 0)
			{
				pos = Input.mousePosition;
				down = Input.GetMouseButtonDown(0);
				up = Input.GetMouseButtonUp(0);
				held = Input.GetMouseButton(0);
			}
			else if (Input_Downed[i])
			{
				up = true;
			}

			if (down)
			{
				PressPos[i] = pos;
				LastPos[i] = pos;
				Input_Moving[i] = false;
			}

			Input_Frame_delta[i] = held || up ? (Vector2)(pos - LastPos[i]) : Vector2.zero;
			if (held && (pos - PressPos[i]).magnitude > Screen.height * 0.02f)
			{
				Input_Moving[i] = true;
			}
			LastPos[i] = pos;

			// The pointer stays over the GUI in the frame after a release, when the buttons'
			// Action is read.
			bool released = Input_Up[i];
			Input_Down[i] = down;
			Input_Downed[i] = held;
			Input_Up[i] = up;
			Input_click[i] = up && !Input_Moving[i];

			AWE_guiProc_button over = null;
			Input_OnGui[i] = false;
			if (held || up || released)
			{
				for (int b = UI_btn_list.Count - 1; b >= 0; b--)
				{
					AWE_guiProc_button btn = UI_btn_list[b];
					if (btn != null && btn.gameObject.activeInHierarchy && btn.GetComponent<AWE_gui>().Visible && btn.GetComponent<GUITexture>().HitTest(pos))
					{
						Input_OnGui[i] = true;
						if (btn.Enabled)
						{
							over = btn;
							break;
						}
					}
				}
			}

			if (down)
			{
				PressedButton[i] = over;
			}
			if (over != null && over == PressedButton[i])
			{
				if (up)
				{
					over.RemoteAction = true;
				}
				else
				{
					over.RemoteDowned = true;
				}
			}
			if (up)
			{
				PressedButton[i] = null;
			}
		}

		if (Input.touchCount == 2 && Input.GetTouch(1).phase == TouchPhase.Moved)
		{
			Vector2 a = Input.GetTouch(0).position, b = Input.GetTouch(1).position;
			float before = ((a - Input.GetTouch(0).deltaPosition) - (b - Input.GetTouch(1).deltaPosition)).magnitude;
			Input_Target_Zoom += ((a - b).magnitude - before) / Screen.height;
		}
		Input_Target_Zoom += Input.GetAxis("Mouse ScrollWheel");
	}

	void OnApplicationQuit()
	{
		isQuitting = true;
	}

	public static void log_out(string text)
	{
		Debug.Log(text);
	}

	/// <summary>
	/// Asks for another screen; the level loads at the end of the frame, so repeated calls in one
	/// frame load it once.
	/// </summary>
	public static void SetRenderMode(int mode)
	{
		// A request for the screen already shown leaves a pending switch to another in place.
		if (NewRenderMode != mode && RenderMode != mode)
		{
			NewRenderMode = mode;
			Application.LoadLevel(mode);
		}
	}

	public static void ReloadScene()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	public static void Refresh_Labels_UI()
	{
		foreach (AWE_guiProcText t in FindObjectsOfType<AWE_guiProcText>())
		{
			t.Refreh_Text_Lang();
		}
	}

	public static void SetSlowMo(float target, float speed)
	{
		SlowMoTarget = target;
		SlowMoSpeed = speed;
		if (speed >= 100f)
		{
			SlowMo = target;
			Time.timeScale = SlowMo;
		}
	}

	public static void CamShakeOnce(float power)
	{
		CameraAlign.CamShk += power * 10f;
	}

	public static void SetGlobalVolume(float vol)
	{
		Volume = vol;
		AudioListener.volume = vol;
	}

	public static void GainAhive(int i)
	{
		AchivesGained[i] = true;
		AchivesShowed[i] = true;
		SAVE_int("aG" + i, 1);
		SAVE_int("aS" + i, 1);
		Social.ReportProgress(AWE_trueGlobal.AchIdGC[i], 100.0d, ReportProgressCB);

		AWE awe = FindObjectOfType<AWE>();
		if (awe != null && awe.AchivePopup != null)
		{
			string[][] names = {awe.AchivesNames_LANG0, awe.AchivesNames_LANG1, awe.AchivesNames_LANG2, awe.AchivesNames_LANG3, awe.AchivesNames_LANG4, awe.AchivesNames_LANG5, awe.AchivesNames_LANG6};
			awe.AchivePopup.TextLANG[LANG] = names[LANG][i];
			awe.AchivePopup.SetVisible(true);
			awe.AchivePopup.Refreh_Text_Lang();
			AchivePopupTime = 3f;
		}
	}

	static void ReportProgressDone(bool success)
	{
		log_out("Achievement reported: " + success);
	}

	public static Vector2 WorldToScreenPos(Vector3 pos)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(pos);
		return new Vector2(p.x, Screen.height - p.y);
	}

	public static float RADsin(float a)
	{
		return Mathf.Sin(a);
	}

	public static float RADcos(float a)
	{
		return Mathf.Cos(a);
	}

	public static float GetAngle2D(float x1, float y1, float x2, float y2)
	{
		return Mathf.Atan2(x1 - x2, y1 - y2);
	}

	public static float FindDistance2D(Vector2 a, Vector2 b)
	{
		return (a - b).magnitude;
	}

	/// <summary>
	/// Squared distances: callers compare them with squared radii.
	/// </summary>
	public static float FindDistance2D_opt(Vector2 a, Vector2 b)
	{
		return (a - b).sqrMagnitude;
	}

	public static float FindDistance3D_opt(Vector3 a, Vector3 b)
	{
		return (a - b).sqrMagnitude;
	}

	/// <summary>
	/// Moves v toward target by speed per second and lands exactly on it.
	/// </summary>
	public static void Fade(ref float v, float target, float speed)
	{
		float step = speed * Time.deltaTime;
		if (Mathf.Abs(target - v) <= step)
		{
			v = target;
		}
		else
		{
			v += v < target ? step : -step;
		}
	}

	public static void Flow(ref float v, float target, float a, float b)
	{
		v = (v * a + target * (b - a)) / b;
	}

	public static void AngularFlow_RAD(ref float v, float target, float a, float b)
	{
		while (target - v > PI) target -= PI2;
		while (target - v < -PI) target += PI2;
		Flow(ref v, target, a, b);
	}

	public static bool In(int v, int[] list)
	{
		return Array.IndexOf(list, v) >= 0;
	}

	public static void SAVE_int(string key, int v)
	{
		PlayerPrefs.SetInt(key, v);
	}

	public static void SAVE_float(string key, float v)
	{
		PlayerPrefs.SetFloat(key, v);
	}

	public static void SAVE_string(string key, string v)
	{
		PlayerPrefs.SetString(key, v);
	}

	public static void LOAD_int(string key, ref int v)
	{
		if (PlayerPrefs.HasKey(key)) v = PlayerPrefs.GetInt(key);
	}

	public static void LOAD_float(string key, ref float v)
	{
		if (PlayerPrefs.HasKey(key)) v = PlayerPrefs.GetFloat(key);
	}

	public static void LOAD_string(string key, ref string v)
	{
		if (PlayerPrefs.HasKey(key)) v = PlayerPrefs.GetString(key);
	}
}
