using System;
using TeamUtility.IO;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The screens of the pad build (AWE_trueGlobal.GamePadMode): the pad navigators, the pad layouts,
/// the pad assignment and the second player's parts of the menu, the map and the match, which
/// switch the second player's parts on in local two-player play (AWE_trueGlobal.LocalMP).
/// </summary>
public static partial class Screens
{
	/// <summary>
	/// The main menu in pad mode: the tiles for quick and multiplayer play, the local and online
	/// choices, the four rules, the two pad icons for choosing sides, and the pad countdown (Controllers).
	/// TestForMP is left out: the side choice sets LocalMP itself before it presses Quick match, and
	/// on Quick match TestForMP would make every pad quick match a local two-player one.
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
		Controllers();
		return gpm;
	}

	/// <summary>
	/// The map in the pad build: both pad navigators, the map with its tutorial (which leaves the
	/// map in modes 1 and 2) and ActionGPM on Play, then the second player's slot row (right of
	/// player one's, which the layout moves left), ability list and wardrobe (left half, on a grid of
	/// their own), the pad layout (ChangeSecondUI), SMLocalMP (it switches the second player's parts
	/// on in local play only), the pad countdown (Controllers) and, in mode 2, the online parts.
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
		Tutorz t = TutorialScenes.Map(map);
		map.PlayButton.gameObject.AddComponent<ActionGPM>();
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
		Controllers();
		if (AWE_trueGlobal.MapMenuMode == 2) Online();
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
	/// The match in the pad build: the match with its tutorial, the two pad figures (player one
	/// right of the centre, player two left), player two's bar (A_AbilProc2 on AbilProcTeam2 with
	/// its own buttons in a row above player one's; off until GamePadModeInGame switches it on in
	/// local play) sharing the match's pause and result buttons, prefabs and kits, the pad layout
	/// (ChangeInGameUI) with the winner's line and flag and the pad hints in the result window, the
	/// lobby window's two name buttons and the keyboard they open, FastChangeLine over the two bars,
	/// CheaterWin with the ball, the pad countdown (Controllers) and, in mode 2, the online parts.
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
		KeyBoardGPM kb = Keyboard(gpm, lobby);
		AWE_window keys = kb.GetComponent<AWE_window>();
		Tutorz_inGame tig = TutorialScenes.Match(aap);
		Stage.Add<ChangeInGameUI>("ChangeInGameUI", c =>
		{
			c.AAP = aap;
			c.AAP2 = aap2;
			c.TIG = tig;
			c.GMon = c.GMoff = gpm.AWEGPB_NewMulti;
			c.AWEGPB_InputBTName = PadBtn("InputBTName", -0.95f, 0.2f, lobby.transform);
			c.AWEGPB_InputBTNet = PadBtn("InputBTNet", -0.95f, -0.2f, lobby.transform);
			c.KeyboardGO = keys.gameObject;
			c.MultiPlayerWindow = lobby;
			c.MultiPlayerWindowBG = kb.MultiPlayerWindowBG;
			c.Draw = new string[7];
			for (int i = 0; i < 7; i++) c.Draw[i] = "Draw";
			c.TXTWinTeam = Stage.Label("TXTWinTeam", aap.WinLoseWin.transform);
			c.TXTRestart = MenuText("TXTRestart", aap.WinLoseWin.transform, "Press        to restart the match.");
			c.TXTContinue = MenuText("TXTContinue", aap.WinLoseWin.transform, "Press        to return to the main menu.");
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
		Stage.Add<CheaterWin>("CheaterWin", c => c.Ball = GameObject.FindWithTag("Ball"));
		Controllers();
		if (AWE_trueGlobal.MapMenuMode == 2) Online();
		return aap2;
	}

	/// <summary>
	/// The match's on-screen keyboard for names (KeyBoardGPM on a window): 43 letter keys on 4 rows
	/// of 11, its six other keys in a fifth row, the field it types into, and the two name bars it
	/// writes (the lobby's name and the network name).
	/// </summary>
	static KeyBoardGPM Keyboard(GamePadMode gpm, GameObject lobby)
	{
		AWE_window keys = Stage.Window("Keyboard", false);
		return MatchParts.With<KeyBoardGPM>(keys.gameObject, k =>
		{
			k.GPM = gpm;
			k.AWEGPB_Buttons = new AWE_guiProc_button[43];
			k.AWEGPT_Letters = new AWE_guiProcText[43];
			for (int i = 0; i < 43; i++)
			{
				k.AWEGPB_Buttons[i] = PadBtn("Key" + i, -0.8f + 0.16f * (i % 11), 0.6f - 0.4f * (i / 11), keys.transform);
				k.AWEGPB_Buttons[i].PercentWidth = k.AWEGPB_Buttons[i].PercentHeight = 0.05f;
				k.AWEGPT_Letters[i] = Stage.Label("Letter" + i, keys.transform);
			}
			k.AWEGPB_Enter = PadBtn("Enter", 0.8f, -0.9f, keys.transform);
			k.AWEGPB_Space = PadBtn("Space", 0f, -0.9f, keys.transform);
			k.AWEGPB_Exit = PadBtn("Exit", -0.8f, -0.9f, keys.transform);
			k.AWEGPB_Lang = PadBtn("Lang", -0.5f, -0.9f, keys.transform);
			k.AWEGPB_Shift = PadBtn("Shift", -0.25f, -0.9f, keys.transform);
			k.AWEGPB_BackSpace = PadBtn("BackSpace", 0.5f, -0.9f, keys.transform);
			k.MultiPlayerWindow = lobby;
			Stage.Fill(k);
		});
	}

	/// <summary>
	/// The pad device (the gamepad stand-in's InputManager) with the pad assignment (ChangeControllers
	/// and its per-screen flags), made once in the pad build's first scene and kept through loads.
	/// </summary>
	public static ChangeControllers Pads()
	{
		InputManager im = Stage.Add<InputManager>("InputManager");
		Object.DontDestroyOnLoad(im.gameObject);
		return MatchParts.With<ChangeControllers>(im.gameObject, c => c.IM = im);
	}

	/// <summary>
	/// The countdown shown while no pad is left, in every pad screen.
	/// </summary>
	static void Controllers()
	{
		Stage.Add<TimerControllers>("TimerControllers", t =>
		{
			t.gameObject.AddComponent<GUIText>();
			t.TimerText = MenuText("TimerText", null, "Connect a pad: the game quits in");
		});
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
