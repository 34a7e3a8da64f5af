using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TeamUtility.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh world: engine reset, the game's static state back to its initial
/// values, one PlayerPrefs folder for the whole run, emptied per test.
/// </summary>
public abstract class GameTest
{
	static readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		EngineHost.PersistentDataPath = Prefs;
		EngineHost.Reset();
		EngineHost.LevelLoaded = null;
		PlayerPrefs.DeleteAll();
		if (Initial == null)
		{
			Initial = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(AWE).Assembly.GetTypes())
			{
				if (t.ContainsGenericParameters) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsLiteral && !f.IsInitOnly) Initial[f] = Copy(f.GetValue(null));
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> f in Initial)
		{
			f.Key.SetValue(null, Copy(f.Value));
		}
	}

	/// <summary>
	/// The game's static fields as the run began; every test starts from a copy of them.
	/// </summary>
	static Dictionary<FieldInfo, object> Initial;

	static object Copy(object v)
	{
		if (v is Array a)
		{
			Array c = (Array)a.Clone();
			if (a.Rank == 1) for (int i = 0; i < a.Length; i++) c.SetValue(Copy(a.GetValue(i)), i);
			return c;
		}
		if (v is IList list && v.GetType().IsGenericType)
		{
			IList c = (IList)Activator.CreateInstance(v.GetType());
			foreach (object o in list) c.Add(o);
			return c;
		}
		return v;
	}

	/// <summary>
	/// The pad navigator; its main-menu tile fields are wired to a collapsed button.
	/// </summary>
	protected static GamePadMode Gpm(Action<GamePadMode> setup)
	{
		AWE_guiProc_button none = Stage.Button("None");
		none.PercentWidth = 0f;
		return Stage.Add<GamePadMode>("GPM", g =>
		{
			g.NL = Stage.Image("NL").gameObject;
			g.cons = new GameObject("cons").AddComponent<GUIText>();
			g.AWEGPB_NewMulti = g.AWEGPB_LocalMulti = g.AWEGPB_NewQuick = g.AWEGPB_FakeLocalMulti = g.AWEGPB_FakeNetMulti = g.AWEGPB_AdditionalMenu = none;
			setup(g);
		});
	}

	protected static void Pad(PlayerID p, params string[] buttons)
	{
		Screens.Pad(p, buttons);
	}

	protected static void Stick(PlayerID p, float h, float v = 0f)
	{
		Screens.Stick(p, h, v);
	}

	/// <summary>
	/// A press of a few frames at three frames a fixed step, going down on a frame without one.
	/// </summary>
	protected static void PressBetweenFixedSteps(PlayerID p, string button)
	{
		EngineHost.FrameDeltaTime = Time.fixedDeltaTime / 3;
		for (float t = Time.fixedTime; t == Time.fixedTime; ) EngineHost.Step();
		InputManager.SetHostButton(p, button, true);
		EngineHost.Step(3);
		InputManager.SetHostButton(p, button, false);
		EngineHost.Step(3);
		EngineHost.FrameDeltaTime = Time.fixedDeltaTime;
	}

	protected static void NoErrors()
	{
		Assert.Empty(EngineHost.Exceptions);
	}
}
