using System;
using UnityEngine;

/// <summary>
/// Local two-player play with two pads: the pad navigators and the second player's parts of the
/// menu (pad builds), the map and the match (while AWE_trueGlobal.LocalMP is set).
/// </summary>
public static partial class Screens
{
	/// <summary>
	/// The main menu in pad mode: the tiles for quick and multiplayer play, the local and online
	/// choices, the four rules, and the two pad icons for choosing sides; TestForMP on Quick match.
	/// </summary>
	public static GamePadMode PadMenu()
	{
		ChangeMainUI cm = null;
		GamePadMode gpm = Navigator(g =>
		{
			g.MnMenu = true;
			g.AWEGPB_NewQuick = PadBtn("UI_mode_quick", -0.2f, 0f);
			g.AWEGPB_NewMulti = PadBtn("UI_mode_2_0", 0.2f, 0f);
			g.AWEGPB_FakeLocalMulti = Hidden(PadBtn("UI_mode_local", -0.2f, 0f));
			g.AWEGPB_FakeNetMulti = Hidden(PadBtn("UI_mode_net", 0.6f, 0f));
			g.AWEGPB_LocalMulti = PadBtn("UI_LocalMulti", 0f, 0f);
			g.AWEGPB_LocalMulti.PercentWidth = 0f;
			g.AWEGPI_GamePadP1 = Hidden(Stage.Image("GamePadP1"));
			g.AWEGPI_GamePadP2 = Hidden(Stage.Image("GamePadP2"));
			g.AWEGPI_GamePadP1.alignVertical = 0.3f;
			g.AWEGPI_GamePadP2.alignVertical = -0.3f;
			cm = g.gameObject.AddComponent<ChangeMainUI>();
			cm.AWEGPB_NewQuick = g.AWEGPB_NewQuick;
			cm.AWEGPB_NewMulti = g.AWEGPB_NewMulti;
			cm.AWEGPB_FakeLocalMulti = g.AWEGPB_FakeLocalMulti;
			cm.AWEGPB_FakeNetMulti = g.AWEGPB_FakeNetMulti;
			cm.AWEGPB_LocalMulti = g.AWEGPB_LocalMulti;
			cm.AWEG_GamePadP1 = g.AWEGPI_GamePadP1.GetComponent<AWE_gui>();
			cm.AWEG_GamePadP2 = g.AWEGPI_GamePadP2.GetComponent<AWE_gui>();
			cm.AWEW_MatchModeSelect = Stage.Window("UI_MatchModes", false);
			cm.AWEGPB_MatchMode = new AWE_guiProc_button[4];
			cm.AWEGPB_MatchModeLabel = new AWE_guiProcText[4];
			for (int i = 0; i < 4; i++) cm.AWEGPB_MatchMode[i] = PadBtn("GameMode" + i, -0.6f + 0.4f * i, -0.4f, cm.AWEW_MatchModeSelect.transform);
			Stage.Fill(cm);
		});
		A_MainMenuProc m = Menu();
		m.ModeSelection.name = "UI_ModeSelection";
		gpm.AWEGPB_NewMulti.transform.parent = m.ModeSelection.transform;
		new GameObject("UI_MultiWin");
		gpm.AMMP = cm.AMMP = m;
		Stage.Add<ChangeControllers>("Controllers", c => c.MainMenu = true);
		Stage.Add<TestForMP>("TestForMP", t => t.QuickMatch = m.PlayQuick);
		return gpm;
	}

	/// <summary>
	/// The map in local two-player play (build it with AWE_trueGlobal.LocalMP set): both pad
	/// navigators, the map, then the second player's slot row (right of player one's, which the
	/// layout moves left), ability list and wardrobe (left half, on a grid of their own), the two-player layout (ChangeSecondUI) and
	/// SMLocalMP. The tutorial is held inert: it leaves the map in modes 1 and 2.
	/// </summary>
	public static ChangeSecondUI Lobby()
	{
		GamePadMode gpm = Navigator(g => { g.SCMenu = true; g.AWEGPB_AdditionalMenu = PadBtn("UI_AdditionalMenu", 0.9f, 0.9f); g.AWEGPB_AdditionalMenu.PercentWidth = 0f; });
		GamePadModePlayer2 gp2 = Stage.Add<GamePadModePlayer2>("GPMP2", g =>
		{
			g.NL = Stage.Image("NL2").gameObject;
			g.SCMenu = true;
			g.AWEGPB_NewMulti = g.AWEGPB_AdditionalMenu = gpm.AWEGPB_AdditionalMenu;
		});
		A_menu_map map = Map();
		AbilsPanel panel = map.Win_AbilDownPanel.GetComponent<AbilsPanel>();
		GameObject inert = new GameObject("Tutorial");
		inert.SetActive(false);
		Tutorz t = inert.AddComponent<Tutorz>();
		t.TapAnywhere = Stage.Label("TapAnywhere");
		t.PlayButton = map.PlayButton;
		gpm.AMM = map;
		gpm.AP = panel;
		gpm.PR = UnityEngine.Object.FindObjectOfType<PlanetRotor>();
		gpm.tutorial = t;

		AbilsWindow2 list = MapWindow<AbilsWindow2>("AbilWinP2", false, (w, tr) =>
		{
			w.AbilListWindow = w.GetComponent<AWE_window>();
			w.menuMapLink = map;
			w.AbilsListButtons = new AWE_guiProc_button[24];
			w.AbilsCostOrCount = new AWE_guiProcText[24];
			for (int i = 0; i < 24; i++)
			{
				w.AbilsListButtons[i] = P2Btn("Abil" + i, tr, i % 6, i / 6);
				w.AbilsCostOrCount[i] = Stage.Label("Cost" + i, tr);
			}
			w.Close = P2Btn("AbilsClose", tr, 0, 4);
			w.SelectedAbil = MapOff(Stage.Image("SelectedAbil", tr));
			w.NoFreeSlots = Stage.Window("NoFreeSlots2", false);
			w.CloseNoFrPlace = P2Btn("CloseNoFrPlace", w.NoFreeSlots.transform, 3, 4);
			w._UNLOCK = MapOff(P2Btn("_UNLOCK", tr, 1, 4));
			w.Stack = new AWE_guiProc_image[12];
			w.StackTarget = new AWE_guiProc_button[12];
			for (int i = 0; i < 12; i++)
			{
				w.Stack[i] = MapOff(Stage.Image("Stack" + i));
				w.StackTarget[i] = w.Close;
			}
		});
		AbilsPanel2 panel2 = MapWindow<AbilsPanel2>("AbilPanelP2", true, (a, tr) =>
		{
			a.AbilBtnBack = new AWE_guiProc_button[7];
			a.AbilBtn = new AWE_guiProc_button[7];
			a.AbilCount = new AWE_guiProcText[7];
			for (int i = 0; i < 7; i++) a.AbilBtnBack[i] = MapBtn("AbilBtnBack" + i, tr, 8 + i, 9);
			for (int i = 0; i < 7; i++)
			{
				a.AbilBtn[i] = MapBtn("AbilBtn" + i, tr, 8 + i, 9);
				a.AbilCount[i] = Stage.Label("AbilCount" + i, tr);
			}
			a.ClearAbils = PadBtn("ClearAbils", 0.95f, -0.5f, tr);
			a.RandomAbils = PadBtn("Random", 0.95f, -0.3f, tr);
			a.ClosedSlotMessage = Stage.Window("ClosedSlotMessage2", false);
			a.ClosedSlotClose = PadBtn("ClosedSlotClose", 0.6f, -0.3f, a.ClosedSlotMessage.transform);
			a.AbilsListlink = list.GetComponent<AWE_window>();
			a.AMM = map;
			a.Store = map.Store;
			a.ABIL = new Texture[26];
		});
		list.abilpanelLink = panel2;
		Garderobe_Window2 wardrobe = MapWindow<Garderobe_Window2>("AWEW_garderob2", false, (g, tr) =>
		{
			for (int i = 0; i < 61; i++) P2Btn("Item" + i, tr, i % 7, i / 7 - 1);
			g.MySelf = g.GetComponent<AWE_window>();
			g.MapMenuLink = map;
			g.StoreLink = map.Store.GetComponent<Store_Window>();
			g.CallGarderobeMain = map.callgarder;
			g.CallGarderobeFromStore = g.StoreLink.Garder;
			g.BuyBtn = MapOff(P2Btn("BuyBtn", tr, 0, 8));
			g.Close = P2Btn("Close", tr, 1, 8);
			g.Selector = MapOff(Stage.Image("Selector", tr));
			g.FormChanged = MapOff(Stage.Image("FormChanged", tr)).GetComponent<AWE_gui>();
		});
		Stage.Add<SMLocalMP>("SMLocalMP", s => { s.GPMP2 = gp2.gameObject; s.SelP2 = gp2.tempRect.gameObject; s.AbilPanelP2 = panel2.gameObject; s.AbilWinP2 = list.gameObject; });
		return Stage.Add<ChangeSecondUI>("ChangeSecondUI", c =>
		{
			c.AMM = map; c.T = t; c.PR = gpm.PR; c.GPM = gpm; c.GPMP2 = gp2; c.AP2 = panel2;
			c.AWEW_abilwin2 = list.GetComponent<AWE_window>();
			c.AWEW_garderob2 = wardrobe.GetComponent<AWE_window>();
			c.AWEGPB_Menu = c.AWEGPB_AdditionalMenu = gpm.AWEGPB_AdditionalMenu;
			c.textHint = t.TapAnywhere;
			c.angle90Bar = new Texture[13];
			c.angle90BarEmpty = new Texture[13];
			c.AWEGPB_ModeSel1 = GameObject.Find("GameMode_1").GetComponent<AWE_guiProc_button>();
			c.AWEGPB_ModeSel2 = GameObject.Find("GameMode_2").GetComponent<AWE_guiProc_button>();
			c.AWEGPB_ModeSel3 = GameObject.Find("GameMode_3").GetComponent<AWE_guiProc_button>();
			c.AWEGPB_ModeSel4 = GameObject.Find("GameMode_4").GetComponent<AWE_guiProc_button>();
			c.AWEGPT_HintPlayer1 = Stage.Label("HintPlayer1");
			c.AWEGPT_HintPlayer2 = Stage.Label("HintPlayer2");
		});
	}

	/// <summary>
	/// A button of the second player's windows: 4% of the screen on a grid left of the centre,
	/// columns 0.21 and rows 0.22 apart, so a stick search's band holds one row or column (column
	/// 0-6 from the left, row -1 to 8 from the top).
	/// </summary>
	static AWE_guiProc_button P2Btn(string name, Transform parent, int col, int row)
	{
		AWE_guiProc_button b = PadBtn(name, -0.95f + 0.21f * col, 0.77f - 0.22f * row, parent);
		b.PercentWidth = b.PercentHeight = 0.04f;
		return b;
	}

	/// <summary>
	/// The match in local two-player play (build it with AWE_trueGlobal.LocalMP set): the match, the
	/// two pad figures (player one right of the centre, player two left), player two's bar
	/// (A_AbilProc2 on AbilProcTeam2 with its own buttons in a row above player one's; off until
	/// GamePadModeInGame switches it on) sharing the match's pause and result buttons, prefabs and
	/// kits, the pad layout (ChangeInGameUI) with the winner's line and flag in the result window,
	/// and FastChangeLine over the two bars.
	/// </summary>
	public static A_AbilProc2 Match2()
	{
		A_AbilProc aap = Match();
		GamePadMode gpm = Navigator(g => { g.inGame = true; g.AAP = aap; });
		GameObject team2 = new GameObject("AbilProcTeam2");
		team2.SetActive(false);
		AWE_window ui2 = Stage.Window("UI_Team2", false);
		A_AbilProc2 aap2 = team2.AddComponent<A_AbilProc2>();
		aap2.MainGameUI = ui2;
		for (int i = 0; i < 7; i++)
		{
			aap2.AbilButtons[i] = MatchParts.Btn("Abil" + i, ui2, -0.95f + 0.2f * i, -0.75f);
			aap2.AbilLabel[i] = Stage.Label("AbilCount" + i, ui2.transform);
			aap2.AbilAddButtons[i] = MatchParts.Btn("AbilAdd" + i, ui2, -0.95f + 0.2f * i, -0.35f);
			aap2.AbilAddLabel[i] = Stage.Label("AbilAddCost" + i, ui2.transform);
		}
		aap2.BuyMoneyStars = Stage.Window("BuyMoneyStars", false);
		aap2.ProductCost = new AWE_guiProcText[12];
		aap2.Pause_Pause = aap.Pause_Pause;
		aap2.Pause_Sound = aap.Pause_Sound;
		aap2.Pause_Menu = aap.Pause_Menu;
		aap2.Pause_Restart = aap.Pause_Restart;
		aap2.Win_next = aap.Win_next;
		aap2.Win_restart = aap.Win_restart;
		// Every ability prefab player one's controller has (MinePref .. FansPrefab, the ball, the flags).
		foreach (System.Reflection.FieldInfo f in typeof(A_AbilProc2).GetFields())
			if (f.Name.Contains("Pref")) f.SetValue(aap2, typeof(A_AbilProc).GetField(f.Name).GetValue(aap));
		aap2.Team1_Mtrl = aap.Team1_Mtrl;
		aap2.Team2_Mtrl = aap.Team2_Mtrl;
		Stage.Fill(aap2);
		ui2.gameObject.SetActive(false);

		A_PlayerControl p1 = Stage.Add<A_PlayerControl>("Player1", p => p.AAP = aap);
		A_Player2Control p2 = Stage.Add<A_Player2Control>("Player2", p => p.AAP = aap2);
		p1.transform.position = new Vector3(0.5f, 0f, 0f);
		p2.transform.position = new Vector3(-0.5f, 0f, 0f);
		MatchParts.Kids(p1.gameObject, 3);
		MatchParts.Kids(p2.gameObject, 3);

		GameObject lobby = new GameObject("UI_MultiPlayer");
		lobby.SetActive(false);
		AWE_window keys = Stage.Window("Keyboard", false);
		GameObject held = new GameObject("Tutorz_inGame");
		held.SetActive(false);
		Tutorz_inGame tig = held.AddComponent<Tutorz_inGame>();
		tig.TapAnywhere = Stage.Label("TapAnywhere");
		tig.TapAnywhereBG = Stage.Image("TapAnywhereBG");
		tig.Trener = tig.TapAnywhereBG.GetComponent<AWE_gui>();
		Stage.Add<ChangeInGameUI>("ChangeInGameUI", c =>
		{
			c.AAP = aap;
			c.AAP2 = aap2;
			c.TIG = tig;
			c.GMon = c.GMoff = c.AWEGPB_InputBTName = c.AWEGPB_InputBTNet = gpm.AWEGPB_NewMulti;
			c.KeyboardGO = keys.gameObject;
			c.MultiPlayerWindow = c.MultiPlayerWindowBG = lobby;
			c.Draw = new string[7];
			for (int i = 0; i < 7; i++) c.Draw[i] = "Draw";
			c.TXTWinTeam = Stage.Label("TXTWinTeam", aap.WinLoseWin.transform);
			for (int i = 0; i < 7; i++) c.TXTWinTeam.TextLANG[i] = "Winner: ";
		});
		Stage.Add<FastChangeLine>("FastChangeLine");
		Stage.Add<GamePadModeInGame>("GamePadModeInGame", g =>
		{
			g.Player1 = p1.gameObject;
			g.Player2 = p2.gameObject;
			g.GPM = gpm;
			g.awew = keys;
			g.UI_multiwin = lobby;
			g.Pause_Restart = aap.Pause_Restart.GetComponent<AWE_gui>();
			g.Pause = aap.Pause_Pause;
			g.cam = aap.CameraButton;
			g.Guard = aap.GuardModeButton;
			g.AQMAI = UnityEngine.Object.FindObjectOfType<A_QuickMatchAI>();
			g.AbilProcTeam2 = team2;
			g.UI_ForTeam2 = ui2.gameObject;
			g.TIG = tig;
		});
		return aap2;
	}

	/// <summary>
	/// A pad navigator with its highlight; the main-menu tile fields it does not use are wired to a
	/// collapsed button.
	/// </summary>
	static GamePadMode Navigator(Action<GamePadMode> setup)
	{
		AWE_guiProc_button none = PadBtn("None", 0f, 0f);
		none.PercentWidth = 0f;
		return Stage.Add<GamePadMode>("GPM", g =>
		{
			g.NL = Stage.Image("NL").gameObject;
			g.AWEGPB_NewMulti = g.AWEGPB_LocalMulti = g.AWEGPB_NewQuick = g.AWEGPB_FakeLocalMulti = g.AWEGPB_FakeNetMulti = g.AWEGPB_AdditionalMenu = none;
			setup(g);
		});
	}

	static AWE_guiProc_button PadBtn(string name, float h, float v, Transform parent = null)
	{
		AWE_guiProc_button b = Stage.Button(name, parent);
		b.alignHorizontal = h;
		b.alignVertical = v;
		b.PercentWidth = b.PercentHeight = 0.1f;
		return b;
	}
}
