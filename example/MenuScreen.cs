/*
 * Builds the main menu and credits scenes from plain objects, then plays the menu through. Menu
 * places the camera, adds a TV and two background images, then adds A_MainMenuProc; inside its
 * setup callback it creates each window and stores the buttons and labels in the controller's
 * fields. Cast gives AWE_cast its credit lines and 16 label objects. MenuBtn, MenuText and Hidden
 * handle placement, per-language text and hidden starts. PlayMenu clicks through with Stage.Click,
 * calling MenuShows after each step to print what is on screen.
 */
using System;
using UnityEngine;

/// <summary>
/// The main menu (level 1) and the credits (level 4) as their scripts use them: A_MainMenuProc with
/// its windows (a window's buttons are its children), the TV and the camera; AWE_cast with its 16
/// lines. Buttons sit on a grid, so none shown together overlap.
/// </summary>
public static partial class Screens
{
	/// <summary>
	/// The credits scene needs only the cast object; nothing from Menu is built for it.
	/// </summary>
	static partial void BuildCredits()
	{
		Cast();
	}

	public static A_MainMenuProc Menu()
	{
		Camera.main.transform.position = new Vector3(1.0452f, 0.3982f, 1.129f);
		Camera.main.gameObject.AddComponent<CameraAlign>();
		GameObject tv = new GameObject("TV");
		tv.AddComponent<Renderer>();
		tv.AddComponent<A_menu_tv_screen>();
		Stage.Image("UI_BG_exitopt");
		Stage.Image("FulScren_Wind");

		return Stage.Add<A_MainMenuProc>("MainMenu", m =>
		{
			m.serverAd = m.gameObject.AddComponent<HeroCraft.SDK.Components.BanersCmp>();
			// Each assignment stores the window in its field and takes its transform in one
			// expression. w then serves as the parent, so everything that follows is a child of
			// that window until w is reassigned.
			Transform w = (m.LogoAndPlay = Stage.Window("LogoAndPlay", true)).transform;
			Stage.Image("Logo", w);
			m.Play = MenuBtn("Play", w, 0f, -0.6f);
			// These follow MapBtn's sign convention: negative h is left and positive v is top.
			// OptionsButton and EveryPlayButton take the bottom corners, while BackButton and
			// ExitButton take the top ones.
			m.OptionsButton = MenuBtn("OptionsButton", null, -1f, -0.9f);
			m.ExitButton = MenuBtn("ExitButton", null, 1f, 0.9f);
			m.BackButton = Hidden(MenuBtn("BackButton", null, -1f, 0.9f));
			m.BackButton.ShortCut = KeyCode.Escape;
			m.EveryPlayButton = MenuBtn("EveryPlayButton", null, 1f, -0.9f);

			w = (m.ExitWindow = Stage.Window("ExitWindow", false)).transform;
			MenuText("ExitAsk", w, "Quit the game?");
			m.ExitYes = MenuBtn("ExitYes", w, -0.25f, 0f);
			m.ExitNo = MenuBtn("ExitNo", w, 0.25f, 0f);

			w = (m.ModeSelection = Stage.Window("ModeSelection", false)).transform;
			m.PlayTournament = MenuBtn("PlayTournament", w, -0.5f, -0.6f);
			m.PlayQuick = MenuBtn("PlayQuick", w, 0f, -0.6f);
			m.PlayMulty = MenuBtn("PlayMulty", w, 0.5f, -0.6f);
			m.MultiplayerLabel = MenuText("MultiplayerLabel", w, "Online");
			m.LockHint_1_locker = Stage.Image("LockHint_1_locker", w).GetComponent<AWE_gui>();
			m.LockHint_2_locker = Stage.Image("LockHint_2_locker", w).GetComponent<AWE_gui>();
			m.LockHint_1 = Hidden(Stage.Image("LockHint_1", w)).GetComponent<AWE_gui>();
			m.LockHint_2 = Hidden(Stage.Image("LockHint_2", w)).GetComponent<AWE_gui>();
			m.LockHint_1_lockerLabel = Hidden(MenuText("LockHint_1_lockerLabel", w, "Win level 5 to open quick match")).gameObject;
			m.LockHint_2_lockerLabel = Hidden(MenuText("LockHint_2_lockerLabel", w, "Win the first cup to play online")).gameObject;
			m.FREEMUL_Unlock = Hidden(MenuBtn("FREEMUL_Unlock", w, 0.5f, -0.9f));
			m.FREEMUL_CountBG = Hidden(Stage.Image("FREEMUL_CountBG", w));
			m.FREEMUL_count = Hidden(MenuText("FREEMUL_count", w, ""));
			m.FREEMUL_describePrice = Hidden(MenuText("FREEMUL_describePrice", w, "Unlock for"));

			w = (m.SocWin = Stage.Window("SocWin", false)).transform;
			m.VKButton = MenuBtn("VKButton", w, -0.25f, -0.9f);
			m.TwitterButton = MenuBtn("TwitterButton", w, 0f, -0.9f);
			m.FacebookButton = MenuBtn("FacebookButton", w, 0.25f, -0.9f);
			m.MoreGamesButton = MenuBtn("MoreGamesButton", w, 0.75f, -0.9f);
			w = (m.NewsBtn = Stage.Window("NewsBtn", false)).transform;
			m.NewsActiveButton = MenuBtn("NewsActiveButton", w, 1f, 0.6f);
			// The active and inactive news buttons share one cell, (1, 0.6), in NewsBtn.
			m.NewsInactiveButton = MenuBtn("NewsInactiveButton", w, 1f, 0.6f);
			m.NewsQuantity = Stage.Image("NewsQuantity", w);
			m.NewsQuantityDigit = MenuText("NewsQuantityDigit", w, "");
			w = (m.BuyMoneyStars = Stage.Window("BuyMoneyStars", false)).transform;
			MenuText("BuyStarsLabel", w, "Not enough money: buy stars");

			w = (m.Options = Stage.Window("Options", false)).transform;
			// The fields Lang0 to Lang6 are reached by name through reflection. If any of them is
			// missing, GetField returns null and SetValue throws. With i from 0 to 6 the buttons
			// run from h = -0.75 to 0.75 in steps of 0.25.
			for (int i = 0; i < 7; i++) typeof(A_MainMenuProc).GetField("Lang" + i).SetValue(m, MenuBtn("Lang" + i, w, -0.75f + 0.25f * i, 0.6f));
			m._Opt_Mute = MenuBtn("_Opt_Mute", w, -0.75f, 0.3f);
			m.Vol = new AWE_guiProc_button[7];
			for (int i = 0; i < 7; i++) m.Vol[i] = MenuBtn("Vol" + i, w, -0.5f + 0.25f * i, 0.3f);
			m.Credits = MenuBtn("Credits", w, -0.75f, 0f);
			m.GPGSSign = MenuBtn("GPGSSign", w, -0.5f, 0f);
			m.RestorPurchase = MenuBtn("RestorPurchase", w, -0.25f, 0f);
			m.Restorelabel = MenuText("Restorelabel", w, "Restore purchases");
			m.GameCenter = MenuBtn("GameCenter", w, 0f, 0f);
			m.GameCenterIcon = Stage.Image("GameCenterIcon", w);
			m.GameCenterLabel = MenuText("GameCenterLabel", w, "Game Center");
			// The Options transform is passed as Stage.Window's third argument. w is then rebound
			// to OptionsPC, so _Opt_Windowed and the resolution buttons become OptionsPC's
			// children.
			w = (m.OptionsPC = Stage.Window("OptionsPC", true, w)).transform;
			m._Opt_Windowed = MenuBtn("_Opt_Windowed", w, -0.75f, -0.3f);
			for (int i = 0; i < 5; i++)
			{
				m.Reso[i] = MenuBtn("Reso" + i, w, -0.5f + 0.25f * i, -0.3f);
				// Each label reads "width x height", built from the same index i in the two
				// resolution arrays.
				m.Reso_Label[i] = MenuText("Reso_Label" + i, w, AWE_trueGlobal.Reso_Width[i] + "x" + AWE_trueGlobal.Reso_Height[i]);
			}
		});
	}

	public static AWE_cast Cast()
	{
		return Stage.Add<AWE_cast>("Cast", c =>
		{
			// Splitting on '|' gives 19 entries, and each "||" yields an empty string between
			// groups. Both fields hold this same array instance.
			c.Credits = c.Credits_nolinks = ("_Credits||_Game design|The design team||_Programming|The code team||_Art|The art team||" +
				"_Music and sound|The sound team||_Testing|Our testers||_Thank you|for playing!").Split('|');
			for (int i = 0; i < 16; i++) Stage.Label("Line" + i, c.transform);
		});
	}

	static AWE_guiProc_button MenuBtn(string name, Transform parent, float h, float v)
	{
		AWE_guiProc_button b = Stage.Button(name, parent);
		// Width and height are both set to 7% of the screen, against 4% for map buttons.
		b.PercentWidth = b.PercentHeight = 0.07f;
		b.alignHorizontal = h;
		b.alignVertical = v;
		return b;
	}

	static AWE_guiProcText MenuText(string name, Transform parent, string text)
	{
		AWE_guiProcText t = Stage.Label(name, parent);
		// Every language slot gets the same text, so the label reads the same whichever language
		// is chosen. An empty string passes through unchanged.
		for (int i = 0; i < t.TextLANG.Length; i++) t.TextLANG[i] = text;
		return t;
	}

	/// <summary>
	/// Starts an element hidden, as the scene keeps it until the menu shows it.
	/// </summary>
	static T Hidden<T>(T c) where T : Component
	{
		AWE_gui g = c.GetComponent<AWE_gui>();
		// An element with an AWE_gui only has Visible cleared; RestoreVisiblity stays as it was.
		if (g != null) g.Visible = false;
		else c.gameObject.SetActive(false);
		return c;
	}

	/// <summary>
	/// After the splash: Play, then Quick match; on a fresh profile quick match is locked, so the
	/// player reads the hint and takes the campaign.
	/// </summary>
	static partial void PlayMenu()
	{
		A_MainMenuProc m = UnityEngine.Object.FindObjectOfType<A_MainMenuProc>();
		EngineHost.RunSeconds(1f);
		MenuShows("the main menu shows");
		Stage.Click(m.Play);
		MenuShows("after Play it shows");
		Stage.Click(m.PlayQuick);
		MenuShows("after Quick match it shows");
		// If Quick left the menu loaded, it was locked; the tournament button is pressed after a
		// second instead.
		if (Application.loadedLevel == AWE.RM_MENU)
		{
			EngineHost.RunSeconds(1f);
			Stage.Click(m.PlayTournament);
		}
		// Level 2 is the map scene, so this reports whether the menu handed over to it.
		Console.WriteLine(Application.loadedLevel == 2 ? "the game asked for the map, mode " + AWE_trueGlobal.MapMenuMode : "the menu stayed");
	}

	static void MenuShows(string when)
	{
		string s = "";
		foreach (AWE_gui g in UnityEngine.Object.FindObjectsOfType<AWE_gui>())
		{
			AWE_guiProc_button b = g.GetComponent<AWE_guiProc_button>();
			// Disabled buttons are still listed, marked "(off)". The order follows
			// FindObjectsOfType, not the build order.
			if (g.Visible) s += g.name + (b != null && !b.Enabled ? "(off) " : " ");
		}
		foreach (AWE_guiProcText t in UnityEngine.Object.FindObjectsOfType<AWE_guiProcText>())
		{
			// Only parented labels with non-empty text are quoted, which skips placeholders such
			// as FREEMUL_count.
			if (t.transform.parent != null && t.GetComponent<GUIText>().text != "") s += "\"" + t.GetComponent<GUIText>().text + "\" ";
		}
		Console.WriteLine(when + ": " + s);
	}
}
