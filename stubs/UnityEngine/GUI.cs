// Plain Unity engine stand-in for this project: GUITexture, GUIText, IMGUI (GUI, GUISkin, GUIStyle, Event), Font, UI.Text.
using System;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
	public enum TextAlignment { Left = 0, Center = 1, Right = 2 }
	public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
	public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Used = 12, Ignore = 11 }

	public class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
		public Material material { get; set; }
		public int fontSize { get; set; }
		/// <summary>
		/// Fixed at true in this stub; in Unity it is true only for fonts imported as dynamic.
		/// </summary>
		public bool dynamic { get { return true; } }
	}

	public class GUIElement : Behaviour
	{
		public virtual Rect GetScreenRect() { return new Rect(); }
		public Rect GetScreenRect(Camera camera) { return GetScreenRect(); }
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
		public bool HitTest(Vector3 screenPosition, Camera camera) { return HitTest(screenPosition); }
	}

	// Sits at transform.position in viewport units; its rect is centred there, localScale times the screen, plus pixelInset.
	public sealed class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }

		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			Rect i = pixelInset;
			return new Rect(p.x * Screen.width - w / 2f + i.x, p.y * Screen.height - h / 2f + i.y, w + i.width, h + i.height);
		}
	}

	public sealed class GUIText : GUIElement
	{
		Material mat;
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public Material material { get { return mat ?? (mat = new Material(Shader.Find("GUI/Text Shader"))); } set { mat = value; } }
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
		public float lineSpacing { get; set; } = 1f;
		public float tabSize { get; set; } = 4f;
		public Vector2 pixelOffset { get; set; }
		public bool richText { get; set; } = true;

		// Approximate: half the font size per character, one font size per line.
		public override Rect GetScreenRect()
		{
			int size = fontSize > 0 ? fontSize : font != null && font.fontSize > 0 ? font.fontSize : 16;
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string l in lines) longest = Math.Max(longest, l.Length);
			float w = longest * size * 0.5f, h = lines.Length * size * lineSpacing;
			Vector3 p = transform.position;
			int a = (int)anchor;
			return new Rect(p.x * Screen.width + pixelOffset.x - w * (a % 3) * 0.5f, p.y * Screen.height + pixelOffset.y - h * (2 - a / 3) * 0.5f, w, h);
		}
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
		public Texture2D background { get; set; }
	}

	public class GUIStyle
	{
		public GUIStyle() { }
		/// <summary>
		/// Copies only these fields and the normal state, so hover, active and focused start as new
		/// defaults; Unity's copy constructor copies the whole style.
		/// </summary>
		public GUIStyle(GUIStyle other)
		{
			name = other.name; font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
			wordWrap = other.wordWrap; richText = other.richText;
			normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
		}
		public string name { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
		public bool richText { get; set; } = true;
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public GUIStyleState hover { get; set; } = new GUIStyleState();
		public GUIStyleState active { get; set; } = new GUIStyleState();
		public GUIStyleState focused { get; set; } = new GUIStyleState();
		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	public sealed class GUISkin : Object
	{
		public Font font { get; set; }
		public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
		public GUIStyle button { get; set; } = new GUIStyle { name = "button", alignment = TextAnchor.MiddleCenter };
		public GUIStyle label { get; set; } = new GUIStyle { name = "label", wordWrap = true };
		public GUIStyle textField { get; set; } = new GUIStyle { name = "textfield" };
		public GUIStyle textArea { get; set; } = new GUIStyle { name = "textarea", wordWrap = true };
		public GUIStyle toggle { get; set; } = new GUIStyle { name = "toggle" };
		public GUIStyle window { get; set; } = new GUIStyle { name = "window" };
	}

	// Only current inside OnGUI; the frame's first key (or mouse) press, else a Repaint.
	public sealed class Event
	{
		public static Event current { get; set; }
		public EventType type { get; set; }
		/// <summary>
		/// Follows type, so after Use() it reads Used; Unity's rawType keeps the original event
		/// type regardless of Use.
		/// </summary>
		public EventType rawType { get { return type; } }
		public KeyCode keyCode { get; set; }
		public char character { get; set; }
		public int button { get; set; }
		public int clickCount { get; set; }
		public Vector2 mousePosition { get; set; }
		public bool shift { get; set; }
		public bool control { get; set; }
		public bool alt { get; set; }
		public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
		public bool isMouse { get { return type <= EventType.MouseDrag; } }
		public void Use() { type = EventType.Used; }

		internal static Event ForFrame()
		{
			Event e = new Event { type = EventType.Repaint, mousePosition = new Vector2(EngineHost.MousePosition.x, Screen.height - EngineHost.MousePosition.y) };
			KeyCode k = Input.FirstDown();
			if (k != KeyCode.None && k < KeyCode.Mouse0)
			{
				e.type = EventType.KeyDown;
				e.keyCode = k;
				// The character is the key code cast to char, so with KeyCode.A at 97 a letter
				// always comes out lowercase and shift is not applied; Unity reports the character
				// actually typed.
				e.character = (int)k < 128 ? (char)k : '\0';
				e.shift = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
				e.control = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
				e.alt = Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt);
			}
			else
				for (int i = 0; i < 3; i++)
					if (Input.GetMouseButtonDown(i)) { e.type = EventType.MouseDown; e.button = i; e.clickCount = 1; break; }
			return e;
		}
	}

	// IMGUI: nothing is drawn; text controls return their text plus what the host typed into the focused one.
	public static class GUI
	{
		static GUISkin skinValue;
		static string nextName, focusedName;
		static bool focusSet;

		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static int depth { get; set; }
		public static bool enabled { get; set; } = true;
		public static bool changed { get; set; }
		public static GUISkin skin { get { return skinValue ?? (skinValue = new GUISkin()); } set { skinValue = value; } }

		internal static void Reset()
		{
			skinValue = null;
			nextName = focusedName = null;
			focusSet = false;
			color = backgroundColor = contentColor = Color.white;
			matrix = Matrix4x4.identity;
			depth = 0;
			enabled = true;
			changed = false;
		}

		/// <summary>
		/// Until FocusControl has been called, naming a control also focuses it, so the last named
		/// control ends up focused; in Unity, naming a control never moves focus.
		/// </summary>
		public static void SetNextControlName(string name) { nextName = name; if (!focusSet) focusedName = name; }
		public static string GetNameOfFocusedControl() { return focusedName ?? ""; }
		public static void FocusControl(string name) { focusedName = name; focusSet = true; }

		static string Edit(string text, int maxLength)
		{
			string name = nextName;
			nextName = null;
			text = text ?? "";
			string typed = EngineHost.TypedText;
			if (name != null && name == focusedName && !string.IsNullOrEmpty(typed))
			{
				EngineHost.TypedText = "";
				foreach (char c in typed)
				{
					if (c != '\b') text += c;
					else if (text.Length > 0) text = text.Substring(0, text.Length - 1);
				}
				changed = true;
			}
			return maxLength >= 0 && text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}

		public static string TextArea(Rect position, string text) { return Edit(text, -1); }
		public static string TextArea(Rect position, string text, int maxLength) { return Edit(text, maxLength); }
		public static string TextArea(Rect position, string text, GUIStyle style) { return Edit(text, -1); }
		public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) { return Edit(text, maxLength); }
		public static string TextField(Rect position, string text) { return Edit(text, -1); }
		public static string TextField(Rect position, string text, int maxLength) { return Edit(text, maxLength); }
		public static string TextField(Rect position, string text, GUIStyle style) { return Edit(text, -1); }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return Edit(text, maxLength); }

		public static void Label(Rect position, string text) { nextName = null; }
		public static void Label(Rect position, string text, GUIStyle style) { nextName = null; }
		public static void Label(Rect position, Texture image) { nextName = null; }
		public static void Box(Rect position, string text) { nextName = null; }
		public static void Box(Rect position, string text, GUIStyle style) { nextName = null; }
		public static void Box(Rect position, Texture image) { nextName = null; }
		/// <summary>
		/// Buttons never report a click in this stub, unlike Unity, which returns true when one is
		/// clicked; Toggle likewise returns the value it was given.
		/// </summary>
		public static bool Button(Rect position, string text) { nextName = null; return false; }
		public static bool Button(Rect position, string text, GUIStyle style) { nextName = null; return false; }
		public static bool Button(Rect position, Texture image) { nextName = null; return false; }
		public static bool Button(Rect position, Texture image, GUIStyle style) { nextName = null; return false; }
		public static bool Toggle(Rect position, bool value, string text) { nextName = null; return value; }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public int fontSize { get; set; } = 14;
		public Font font { get; set; }
		public TextAnchor alignment { get; set; }
	}
}
