using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Host helper: builds the objects of a screen the way the game's prefabs are made, gives unset
/// inspector fields blank placeholders, and presses buttons through the real pointer input.
/// A button is a GameObject with GUITexture, AWE_gui and AWE_guiProc_button; a label has GUIText
/// and AWE_guiProcText; an image has GUITexture, AWE_gui and AWE_guiProc_image.
/// </summary>
public static class Stage
{
	/// <summary>
	/// The scene core every screen has: the AWE object first (its Update reads the pointer before
	/// the other scripts) and the main camera.
	/// </summary>
	public static AWE Core()
	{
		AWE awe = Add<AWE>("AWE");
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		return awe;
	}

	/// <summary>
	/// Adds T on a new object; setup wires fields (array sizes, links) before the blank
	/// placeholders fill what is left and Awake runs.
	/// </summary>
	public static T Add<T>(string name, Action<T> setup = null, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent;
		T c = go.AddComponent<T>();
		if (setup != null) setup(c);
		Fill(c);
		go.SetActive(true);
		return c;
	}

	public static AWE_guiProc_button Button(string name, Transform parent = null)
	{
		GameObject go = Element(name, parent, typeof(GUITexture));
		AWE_guiProc_button b = go.AddComponent<AWE_guiProc_button>();
		b.Enabled = true;
		go.SetActive(true);
		return b;
	}

	public static AWE_guiProcText Label(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent;
		go.AddComponent<GUIText>();
		AWE_guiProcText t = go.AddComponent<AWE_guiProcText>();
		for (int i = 0; i < t.TextLANG.Length; i++) t.TextLANG[i] = name;
		go.SetActive(true);
		return t;
	}

	public static AWE_guiProc_image Image(string name, Transform parent = null)
	{
		GameObject go = Element(name, parent, typeof(GUITexture));
		AWE_guiProc_image im = go.AddComponent<AWE_guiProc_image>();
		go.SetActive(true);
		return im;
	}

	public static AWE_window Window(string name, bool visible, Transform parent = null)
	{
		return Add<AWE_window>(name, w => { w.isVisible = visible; w.isEnable = true; }, parent);
	}

	static GameObject Element(string name, Transform parent, Type look)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent;
		go.AddComponent(look);
		AWE_gui g = go.AddComponent<AWE_gui>();
		g.Visible = true;
		g.OriginalColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		return go;
	}

	/// <summary>
	/// Gives every unset public field of a GUI, object or asset type a blank placeholder (a button
	/// of width 0), and fills the empty slots of arrays sized by setup.
	/// </summary>
	public static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.FieldType.IsArray)
			{
				Array a = f.GetValue(c) as Array;
				if (a == null) continue;
				for (int i = 0; i < a.Length; i++)
				{
					if (IsUnset(a.GetValue(i)))
					{
						a.SetValue(Blank(f.FieldType.GetElementType(), f.Name + i), i);
					}
				}
			}
			else if (IsUnset(f.GetValue(c)))
			{
				object blank = Blank(f.FieldType, f.Name);
				if (blank != null) f.SetValue(c, blank);
			}
		}
	}

	static bool IsUnset(object v)
	{
		return v == null || (v is UnityEngine.Object && (UnityEngine.Object)v == null);
	}

	static object Blank(Type t, string name)
	{
		if (t == typeof(AWE_guiProc_button))
		{
			AWE_guiProc_button b = Button(name);
			b.PercentWidth = 0f;	// no art: the screen does not show it, a pointer or a pad can't reach it
			return b;
		}
		if (t == typeof(AWE_guiProcText)) return Label(name);
		if (t == typeof(AWE_guiProc_image)) return Image(name);
		if (t == typeof(AWE_gui)) return Image(name).GetComponent<AWE_gui>();
		if (t == typeof(GUITexture)) return Image(name).GetComponent<GUITexture>();
		if (t == typeof(GUIText)) return Label(name).GetComponent<GUIText>();
		if (t == typeof(AWE_window)) return Window(name, false);
		if (t == typeof(AWE_guiProcTextBar)) return Add<AWE_guiProcTextBar>(name, null);
		if (t == typeof(GameObject)) return new GameObject(name);
		if (t == typeof(Transform)) return new GameObject(name).transform;
		if (t == typeof(Texture) || t == typeof(Texture2D)) return new Texture2D(1, 1);
		if (t == typeof(Material)) return new Material(Shader.Find("Diffuse"));
		if (t == typeof(AudioClip)) return new AudioClip();
		if (t == typeof(Font)) return new Font();
		return null;
	}

	/// <summary>
	/// Presses and releases the pointer on a button's on-screen rectangle, a frame each, so AWE's
	/// hit test raises its RemoteAction, then runs the frame in which the scripts see its Action.
	/// </summary>
	public static void Click(AWE_guiProc_button b)
	{
		Rect r = b.GetComponent<GUITexture>().GetScreenRect();
		Tap(r.center);
	}

	public static void Tap(Vector2 pos)
	{
		EngineHost.MousePosition = pos;
		EngineHost.MouseButtons[0] = true;
		EngineHost.Step();
		EngineHost.MouseButtons[0] = false;
		EngineHost.Step();
		EngineHost.Step();
	}

	public static void Press(KeyCode key)
	{
		EngineHost.SetKey(key, true);
		EngineHost.Step();
		EngineHost.SetKey(key, false);
		EngineHost.Step();
		EngineHost.Step();
	}

	/// <summary>
	/// Runs frames until the condition holds or the seconds run out; true if it held.
	/// </summary>
	public static bool RunUntil(Func<bool> done, float seconds)
	{
		for (float t = 0f; t < seconds; t += EngineHost.FrameDeltaTime)
		{
			if (done()) return true;
			EngineHost.Step();
		}
		return done();
	}
}
