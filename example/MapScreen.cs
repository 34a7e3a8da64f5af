using System;
using UnityEngine;

/// <summary>
/// The map screen: four planets on a rotor (PlanetRotor) with the 60 stage markers (A_MapPoints),
/// the map controller (A_menu_map) with its HUD, the slot row (AbilsPanel), the ability list
/// (AbilsWindow), the wardrobe (Garderobe_Window), the store (Store_Window), the achievements
/// (AchiveWindow), the rule buttons of quick and online play (SelectMatchMode) and the dialogs.
/// Buttons sit on a grid of 16 columns by 10 rows, kept off the screen centre where the blank
/// placeholders lie and off the spots the map moves its coin and star buttons to.
/// </summary>
public static partial class Screens
{
	static partial void BuildMap() { Map(); MapSocial(); if (AWE_trueGlobal.MapMenuMode == 2) Online(); }

	/// <summary>
	/// Loads the map as the main menu does (MapMenuMode = mode, then level 2), the host building it;
	/// returns the map controller.
	/// </summary>
	public static A_menu_map LoadMap(int mode)
	{
		AWE_trueGlobal.MapMenuMode = mode;
		EngineHost.LevelLoaded = Build;
		Application.LoadLevel(2);
		EngineHost.Step();
		return UnityEngine.Object.FindObjectOfType<A_menu_map>();
	}

	public static A_menu_map Map()
	{
		// The planet arrows, the lock and its label live in PlanetRotationBlock.
		AWE_window block = Stage.Window("PlanetRotationBlock", false);
		PlanetRotor rotor = Stage.Add<PlanetRotor>("PlanetRotor", p =>
		{
			p.PlanetPrev = MapBtn("Choose_Planet_Prev", block.transform, 1, 4);
			p.PlanetNext = MapBtn("Choose_Planet_Next", block.transform, 14, 4);
		});
		// The chosen planet faces the camera from the rotor's top; markers on its upper half show.
		rotor.transform.position = new Vector3(0f, -3f, 6f);
		GameObject[] planets = new GameObject[4];
		for (int p = 0; p < 4; p++)
		{
			planets[p] = new GameObject("Planet" + p);
			planets[p].transform.parent = rotor.transform;
			planets[p].transform.localPosition = Quaternion.Euler(0f, 0f, -90f * p) * new Vector3(0f, 3f, 0f);
		}
		// Stages 0-29 on the Earth, then ten on each planet; child 0 the marker, child 1 its mark.
		for (int i = 0; i < 60; i++)
		{
			GameObject pt = new GameObject("A_Levelpoint" + i);
			pt.tag = "MapPoint";
			pt.transform.parent = planets[i < 30 ? 0 : i / 10 - 2].transform;
			float y = 1f - (i % 30 + 0.5f) / 15f, r = Mathf.Sqrt(1f - y * y);
			pt.transform.localPosition = new Vector3(r * Mathf.Cos(i * 2.4f), y, r * Mathf.Sin(i * 2.4f));
			Stage.Button("Point" + i, pt.transform);
			new GameObject("Mark").transform.parent = pt.transform;
		}

		A_menu_map map = null;
		Stage.Add<A_menu_map>("Map", m =>
		{
			map = m;
			m.gameObject.AddComponent<MeshRenderer>();
			m.Planets = planets;
			m.PlanetRotationBlock = block;
			m.planet_Locker = MapOff(MapBtn("planet_Locker", block.transform, 7, 2));
			m.planet_Locker_label = Stage.Label("planet_Locker_label", block.transform);
			m.ExitButton = MapBtn("UI_Exit", null, 0, 0);
			m.MusicMute = MapBtn("UI_MUSIC_ON_OFF", null, 1, 0);
			m.callgarder = MapBtn("UI_GarderCall", null, 15, 0);
			m.callstore = MapBtn("UI_StoreCall", null, 15, 1);
			m.callachive = MapBtn("UI_ACHIVES", null, 15, 2);
			m.PlayButton = MapBtn("START_GAME", null, 15, 9);
			m.NotAllAbilsUsedWin = Stage.Window("NotAllAbilsUsedWin", false);
			m.Ab_Used_Yes = MapBtn("Ab_Used_Yes", m.NotAllAbilsUsedWin.transform, 5, 7);
			m.Ab_Used_No = MapBtn("Ab_Used_No", m.NotAllAbilsUsedWin.transform, 10, 7);
			m.NotEnoughtAbils = Stage.Window("NotEnoughtAbils", false);
			m.Ab_NotEn_Close = MapBtn("Ab_NotEn_Close", m.NotEnoughtAbils.transform, 7, 7);
			m.FriendFormFB_middle = MapOff(Stage.Image("FriendFormFB_middle"));
			m.Trener_text_test = new GameObject("Trener_text_test").AddComponent<UnityEngine.UI.Text>();
			m.EnemyAbils_Output = Stage.Window("EnemyAbils_Output", false);
			m.EnAbils = new AWE_guiProc_image[5];
			for (int i = 0; i < 5; i++) m.EnAbils[i] = Stage.Image("EnAbil" + i, m.EnemyAbils_Output.transform);
			m.FriendsFB = new AWE_guiProc_image[4];
			m.AvatarsFB = new AWE_guiProc_image[4];
			m.FriendsFB_money = new AWE_guiProcText[4];
			m.FriendsFB_stars = new AWE_guiProcText[4];
			m.FriendsFB_level = new AWE_guiProcText[4];
			m.RecordNames = new AWE_guiProcText[5];
			m.RecordMoney = new AWE_guiProcText[5];
			m.ProgressBARAbils = new Texture[13];
			m.ProgressBARAbilsEMPTY = new Texture[13];

			m.Store = MapWindow<Store_Window>("UI_window_Store", false, (s, t) =>
			{
				for (int i = 0; i < 6; i++) MapBtn("Grade" + i, t, 2 + 2 * i, 3);
				s.Garder = MapBtn("Garder", t, 2, 6);
				s.ButBtn = MapBtn("ButBtn", t, 12, 6);
				s.CloseBtn = MapBtn("CloseBtn", t, 14, 6);
				s.AskGrade = Stage.Label("AskGrade", t);
				for (int l = 0; l < 7; l++) s.AskGrade.TextLANG[l] = "Buy a level: 99";
			}).GetComponent<AWE_window>();

			// The wardrobe's first 61 children: 40 flags, 8 hats and 13 eyes, on 7 columns at the
			// right (its coin and star buttons move to the left), clear of UI_ACHIVES.
			m.Garderobe = MapWindow<Garderobe_Window>("UI_window_Garderobe", false, (g, t) =>
			{
				for (int i = 0; i < 61; i++)
				{
					int k = i < 6 ? i : i + 1;
					MapBtn("Item" + i, t, 9 + k % 7, k / 7);
				}
				g.MySelf = g.GetComponent<AWE_window>();
				g.MapMenuLink = m;
				g.StoreLink = m.Store.GetComponent<Store_Window>();
				g.CallGarderobeMain = m.callgarder;
				g.CallGarderobeFromStore = g.StoreLink.Garder;
				g.BuyBtn = MapBtn("BuyBtn", t, 4, 8);
				g.Close = MapBtn("Close", t, 5, 8);
				g.Selector = MapOff(Stage.Image("Selector", t));
				g.FormChanged = MapOff(Stage.Image("FormChanged", t)).GetComponent<AWE_gui>();
			}).GetComponent<AWE_window>();

			// The achievements: the 15 icons are the window's first children.
			m.AchiveWindow = MapWindow<AchiveWindow>("UI_Window_Achive", false, (a, t) =>
			{
				for (int i = 0; i < 15; i++) MapBtn("Achive" + i, t, 2 + i % 5 * 3, 5 + i / 5);
				a.awe = UnityEngine.Object.FindObjectOfType<AWE>();
				a.AchivesButton = m.callachive;
				a.AchWind = a.GetComponent<AWE_window>();
				a.Close = MapBtn("Close", t, 15, 7);
			}).GetComponent<AWE_window>();

			// The ability list: 24 buttons on the right, each tinted while it shows the picked
			// texture (SelectedAbil); the flying stacks stay outside it.
			AbilsWindow list = MapWindow<AbilsWindow>("Win_AbilList", false, (w, t) =>
			{
				w.AbilListWindow = w.GetComponent<AWE_window>();
				w.menuMapLink = m;
				w.AbilsListButtons = new AWE_guiProc_button[24];
				w.AbilsCostOrCount = new AWE_guiProcText[24];
				w.PickedButton = new Texture2D(1, 1);
				for (int i = 0; i < 24; i++)
				{
					w.AbilsListButtons[i] = MapBtn("Abil" + i, t, 10 + i % 6, i / 6);
					w.AbilsCostOrCount[i] = Stage.Label("Cost" + i, t);
					SelectedAbil tint = w.AbilsListButtons[i].gameObject.AddComponent<SelectedAbil>();
					tint.Selected = w.PickedButton;
					tint.ColorSelected = Color.white;
					tint.ColorNotSelected = Color.grey;
				}
				w.Close = MapBtn("Close", t, 15, 5);
				w._UNLOCK = MapOff(MapBtn("_UNLOCK", t, 14, 5));
				w.SelectedAbil = MapOff(Stage.Image("SelectedAbil", t));
				w.NoFreeSlots = Stage.Window("NoFreeSlots", false);
				w.CloseNoFrPlace = MapBtn("CloseNoFrPlace", w.NoFreeSlots.transform, 13, 5);
				w.Stack = new AWE_guiProc_image[12];
				w.StackTarget = new AWE_guiProc_button[12];
				for (int i = 0; i < 12; i++) w.Stack[i] = MapOff(Stage.Image("Stack" + i));
			});
			m.Win_AbilList = list.GetComponent<AWE_window>();

			// The slot row at the bottom, each decrease (back) layer under its slot; the two flip
			// while the slot shows the "Empty" texture (AbilPanelInstr).
			AbilsPanel panel = MapWindow<AbilsPanel>("Win_AbilDownPanel", true, (a, t) =>
			{
				a.AbilBtnBack = new AWE_guiProc_button[7];
				a.AbilBtn = new AWE_guiProc_button[7];
				a.ABIL = new Texture[26];
				a.ABIL[24] = new Texture2D(1, 1);
				a.ABIL[24].name = "Empty";
				a.AbilCount = new AWE_guiProcText[7];
				for (int i = 0; i < 7; i++) a.AbilBtnBack[i] = MapBtn("AbilBtnBack" + i, t, 3 + i, 9);
				for (int i = 0; i < 7; i++)
				{
					a.AbilBtn[i] = MapBtn("AbilBtn" + i, t, 3 + i, 9);
					a.AbilBtn[i].GetComponent<GUITexture>().texture = a.ABIL[24];
					a.AbilCount[i] = Stage.Label("AbilCount" + i, t);
					a.AbilBtn[i].gameObject.AddComponent<AbilPanelInstr>().Bound = a.AbilBtnBack[i].transform;
				}
				a.ClearAbils = MapBtn("ClearAbils", t, 11, 9);
				a.RandomAbils = MapBtn("Random", t, 12, 9);
				a.ClosedSlotMessage = Stage.Window("ClosedSlotMessage", false);
				a.ClosedSlotClose = MapBtn("ClosedSlotClose", a.ClosedSlotMessage.transform, 7, 7);
				a.ClosedSlotlabel = Stage.Label("ClosedSlotlabel", a.ClosedSlotMessage.transform);
				for (int l = 0; l < 7; l++) a.ClosedSlotlabel.TextLANG[l] = "Opens at level 99";
				a.AbilsListlink = m.Win_AbilList;
				a.Store = m.Store;
			});
			list.abilpanelLink = panel;
			m.Win_AbilDownPanel = panel.GetComponent<AWE_window>();
		});

		Stage.Add<A_MapPoints>("MapPoints", p =>
		{
			p.Planets = planets;
			p.STORE_WIN = map.Store;
			p.GARDER_WIN = map.Garderobe;
			p.ACHIVE_WIN = map.AchiveWindow;
			p.ABIL_WIN = map.Win_AbilList;
			p.CONFIRM_WIN = map.ConfirmPlanetBuy;
			p.MONTEZ_WIN = map.Monetization;
			p.MONTEZ_WIN_FREEMIUM = map.MonetizationFREEMIUM;
			p.NotAllAbilsUsedWin = map.NotAllAbilsUsedWin;
			p.AWEGPI_BG = MapOff(Stage.Image("AWEGPI_BG")).GetComponent<AWE_gui>();
		});

		// Quick and online play: the rule buttons are children 0-3, their labels 4-7.
		MapWindow<SelectMatchMode>("UI_ModeSelect", false, (s, t) =>
		{
			for (int i = 0; i < 4; i++) MapBtn("GameMode_" + (i + 1), t, 3 + 3 * i, 7);
			for (int i = 0; i < 4; i++) Stage.Label("GameMode_Label" + (i + 1), t);
		});
		map.FreemiumQuickBlock.gameObject.AddComponent<FREEMIUM_QUICKMATCH_LOCKER>();
		return map;
	}

	/// <summary>
	/// On a fresh profile the wardrobe asks for a country first, then the map tutorial (where the
	/// start added it) is tapped through. Then the rule (quick play) or the stage the map chose
	/// (campaign), one ability picked from the list if points are left, Play; the points left are
	/// spent by answering Yes in NotAllAbilsUsedWin, and the match loads.
	/// </summary>
	static partial void PlayMap()
	{
		A_menu_map m = UnityEngine.Object.FindObjectOfType<A_menu_map>();
		AbilsPanel panel = m.Win_AbilDownPanel.GetComponent<AbilsPanel>();
		AbilsWindow list = m.Win_AbilList.GetComponent<AbilsWindow>();
		EngineHost.RunSeconds(1f);
		MapShows(m, "loading");
		if (m.Garderobe.isVisible)
		{
			Stage.Click(m.Garderobe.transform.GetChild(8).GetComponent<AWE_guiProc_button>());
			Stage.Click(m.Garderobe.GetComponent<Garderobe_Window>().Close);
			EngineHost.RunSeconds(0.5f);
			MapShows(m, "choosing " + AWE_trueGlobal.Countries[AWE_trueGlobal.CountrySelectedTeam1] + " in the wardrobe");
		}
		TutorialScenes.TapThroughMap();
		if (UnityEngine.Object.FindObjectOfType<Tutorz>() != null) MapShows(m, "the tutorial's taps");
		if (AWE_trueGlobal.MapMenuMode > 0)
		{
			Stage.Click(GameObject.Find("GameMode_1").GetComponent<AWE_guiProc_button>());
			MapShows(m, "choosing GameMode_1, the timed rule");
		}
		int free = Array.IndexOf(AWE_trueGlobal.SelectedAbilsType7, AWE_trueGlobal.emptySlotTexture);
		if (free >= 0 && AWE_trueGlobal.CurrentAbilPoints > 0)
		{
			Stage.Click(panel.AbilBtn[free]);
			EngineHost.RunSeconds(0.5f);
			Stage.Click(list.AbilsListButtons[Array.IndexOf(AWE_trueGlobal.ProfileOpenedAbilities, true)]);
			MapShows(m, "picking " + AWE_trueGlobal.abilsNames[AWE_trueGlobal.SelectedAbilsType7[free]][0]);
			Stage.Click(list.Close);
			EngineHost.RunSeconds(0.5f);
		}
		for (int i = 0; i < 3 && Application.loadedLevel == 2; i++)
		{
			Stage.Click(m.PlayButton);
			if (Application.loadedLevel == 2) MapShows(m, "Play");
			if (Application.loadedLevel == 2 && m.NotAllAbilsUsedWin.isVisible)
			{
				Stage.Click(m.Ab_Used_Yes);
			}
			Stage.RunUntil(() => Application.loadedLevel != 2, 1f);
		}
		Console.WriteLine(Application.loadedLevel == 3 ? "the game asked for the match: rule " + AWE_trueGlobal.GameModeType + ", slots " + string.Join(",", AWE_trueGlobal.SelectedAbilsType7) + " charges " + string.Join(",", AWE_trueGlobal.SelectedAbilsCountSaveOnStart7) : "the map stayed");
	}

	static void MapShows(A_menu_map m, string after)
	{
		string w = "";
		foreach (AWE_window x in new[] { m.Garderobe, m.Store, m.AchiveWindow, m.Win_AbilList, m.NotAllAbilsUsedWin, m.NotEnoughtAbils })
		{
			if (x.isVisible) w += x.name + " ";
		}
		Console.WriteLine("after " + after + " the map shows: mode " + AWE_trueGlobal.MapMenuMode + ", stage " + (A_MapPoints.PointSelected + 1)
			+ ", rule " + AWE_trueGlobal.GameModeType + ", planet " + AWE_trueGlobal.PlanetSelectedInSpace + (m.planet_Locker.GetComponent<AWE_gui>().Visible ? " (locked)" : "")
			+ ", coins " + m.MoneyLabel.GetComponent<GUIText>().text + ", stars " + AWE_trueGlobal.MoneyStars + ", points " + AWE_trueGlobal.CurrentAbilPoints + "/" + (AWE_trueGlobal.OpenedAbilPoints + AWE_trueGlobal.GradesCur[3])
			+ (m.Trener_text != null && m.Trener_text.gameObject.activeSelf ? ", trainer \"" + m.Trener_text.GetComponent<GUIText>().text.Replace("\n", " ") + "\"" : "")
			+ ", windows: " + (w == "" ? "none" : w.TrimEnd()) + (m.PlayButton.GetComponent<AWE_gui>().Visible ? ", Play shown" : ""));
	}

	/// <summary>
	/// A window object carrying the script T; setup wires its fields and children before the blank
	/// placeholders fill the rest and Awake runs.
	/// </summary>
	static T MapWindow<T>(string name, bool visible, Action<T, Transform> setup) where T : Component
	{
		T c = null;
		Stage.Add<AWE_window>(name, w =>
		{
			w.isVisible = visible;
			w.isEnable = true;
			c = w.gameObject.AddComponent<T>();
			setup(c, w.transform);
			Stage.Fill(c);
		});
		return c;
	}

	/// <summary>
	/// A button of 4% of the screen at a cell of the grid (column 0-15 from the left, row 0-9 from
	/// the top).
	/// </summary>
	static AWE_guiProc_button MapBtn(string name, Transform parent, int col, int row)
	{
		AWE_guiProc_button b = Stage.Button(name, parent);
		b.PercentWidth = b.PercentHeight = 0.04f;
		b.alignHorizontal = -0.9f + col * 0.12f;
		b.alignVertical = 0.9f - row * 0.2f;
		return b;
	}

	/// <summary>
	/// Starts an element hidden, as the scene keeps it until the map shows it.
	/// </summary>
	static T MapOff<T>(T c) where T : Component
	{
		AWE_gui g = c.GetComponent<AWE_gui>();
		g.Visible = g.RestoreVisiblity = false;
		return c;
	}
}
