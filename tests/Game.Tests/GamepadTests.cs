using System;
using TeamUtility.IO;
using UnityEngine;
using Xunit;

public class GamepadTests : GameTest
{
	public GamepadTests()
	{
		InputManager.ResetHost();
		EngineHost.FrameDeltaTime = Time.fixedDeltaTime;	// one FixedUpdate a frame: a pad press reaches FixedUpdate readers
		AWE_trueGlobal.GamePadMode = true;
	}

	static void Hold(bool held, params string[] buttons)
	{
		foreach (string b in buttons) InputManager.SetHostButton(PlayerID.One, b, held);
	}

	// A press: down for one frame (Down), released the next (Pad).
	static void Down(params string[] buttons)
	{
		Hold(true, buttons);
		EngineHost.Step();
		Hold(false, buttons);
	}

	static void Pad(params string[] buttons)
	{
		Down(buttons);
		EngineHost.Step();
	}

	static void Stick(float h, float v, PlayerID p = PlayerID.One)
	{
		Stick(p, h, v);
	}

	static AWE_guiProc_button Btn(string name, float x, float y, Transform parent = null)
	{
		AWE_guiProc_button b = Stage.Button(name, parent);
		b.alignHorizontal = x;
		b.alignVertical = y;
		return b;
	}

	// A component whose fields the pad scripts read, on an object that never runs (the screen's own controller).
	static T Inert<T>(Action<T> setup = null) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		if (setup != null) setup(c); else Stage.Fill(c);
		return c;
	}


	// The match controller's Next and Restart, which Start and Cancel press in the match.
	static A_AbilProc ResultButtons()
	{
		return Inert<A_AbilProc>(a => { a.Win_next = Btn("Win_next", 0.9f, -0.95f); a.Win_restart = Btn("Win_restart", -0.9f, -0.95f); });
	}

	static void Lit(AWE_guiProc_image rect, AWE_guiProc_button b)
	{
		Assert.Equal(b.alignHorizontal, rect.alignHorizontal);
		Assert.Equal(b.alignVertical, rect.alignVertical);
		Assert.Equal(b.PercentWidth, rect.PercentWidth);
	}

	// A quick match (Screens.Match) with its pad parts: the figure, the in-match navigator and layout, the
	// online lobby window with its name buttons and the on-screen keyboard (43 keys on 4 rows of 11).
	static GamePadModeInGame PadMatch()
	{
		Application.LoadLevel(3);
		EngineHost.Step();
		Stage.Core();
		A_AbilProc aap = Screens.Match();
		GamePadMode gpm = Gpm(g => { g.inGame = true; g.AAP = aap; });
		AWE_guiProc_button none = gpm.AWEGPB_NewMulti;
		A_PlayerControl pc = Inert<A_PlayerControl>(p => p.AAP = aap);
		for (int i = 0; i < 3; i++) new GameObject("Part" + i).transform.parent = pc.transform;
		GameObject lobby = new GameObject("UI_MultiPlayer");
		lobby.SetActive(false);
		AWE_window keys = Stage.Window("Keyboard", false);
		KeyBoardGPM kb = keys.gameObject.AddComponent<KeyBoardGPM>();
		kb.GPM = gpm;
		kb.AWEGPB_Buttons = new AWE_guiProc_button[43];
		kb.AWEGPT_Letters = new AWE_guiProcText[43];
		for (int i = 0; i < 43; i++)
		{
			kb.AWEGPB_Buttons[i] = Btn("Key" + i, -0.8f + 0.16f * (i % 11), 0.6f - 0.4f * (i / 11), keys.transform);
			kb.AWEGPB_Buttons[i].PercentWidth = 0.05f;
			kb.AWEGPT_Letters[i] = Stage.Label("Letter" + i, keys.transform);
		}
		kb.AWEGPB_Enter = kb.AWEGPB_Space = kb.AWEGPB_Exit = kb.AWEGPB_Lang = kb.AWEGPB_Shift = kb.AWEGPB_BackSpace = none;
		kb.MultiPlayerWindow = lobby;
		Stage.Fill(kb);
		kb.AWEGPTB_Name.text = "Bob";
		Stage.Add<ChangeInGameUI>("ChangeInGameUI", c =>
		{
			c.AAP = aap;
			c.AAP2 = Inert<A_AbilProc2>(a => { a.GuardModeButton = none; a.MainGameUI = Stage.Window("UI_Team2", true); });
			c.TIG = Inert<Tutorz_inGame>(t => { t.TapAnywhere = Stage.Label("TapAnywhere"); t.TapAnywhereBG = Stage.Image("TapAnywhereBG"); t.Trener = t.TapAnywhereBG.GetComponent<AWE_gui>(); });
			c.GMon = c.GMoff = none;
			c.KeyboardGO = keys.gameObject;
			c.MultiPlayerWindow = lobby;
			c.MultiPlayerWindowBG = kb.MultiPlayerWindowBG;
			c.AWEGPB_InputBTName = Btn("InputBTName", -0.95f, 0.2f, lobby.transform);
			c.AWEGPB_InputBTNet = Btn("InputBTNet", -0.95f, -0.2f, lobby.transform);
		});
		return Stage.Add<GamePadModeInGame>("GamePadModeInGame", g =>
		{
			g.Player1 = pc.gameObject;
			g.GPM = gpm;
			g.awew = keys;
			g.UI_multiwin = lobby;
			g.Pause_Restart = aap.Pause_Restart.GetComponent<AWE_gui>();
			g.Pause = aap.Pause_Pause;
			g.cam = aap.CameraButton;
			g.Guard = aap.GuardModeButton;
			g.AQMAI = UnityEngine.Object.FindObjectOfType<A_QuickMatchAI>();
		});
	}

	[Fact]
	public void J39_BuildFlagsReachTheirReaders()
	{
		Stage.Add<BuildMenu>("BuildMenu", b => { b.GSKit = true; b.Fremium = true; b.UnlockMultiPlayerQuickMatch = true; });
		Assert.True(BuildMenu.GSBuild && BuildMenu.UnlockMPQM && AWE_trueGlobal.FreemiumOptions);
		Assert.False(AWE_trueGlobal.GamePadMode);
		Assert.False(GamePadMode.ChangeUI);

		Stage.Core();
		GamePadMode gpm = Gpm(g => g.inGame = true);
		Assert.False(gpm.gameObject.activeSelf);
		Assert.False(gpm.tempRect.gameObject.activeSelf);
	}

	[Fact]
	public void J24_PadsAreAssignedFollowHotPlugAndALostPadIsNoticed()
	{
		EngineHost.JoystickNames = new[] { "", "Pad B", "Pad C" };
		Stage.Add<ChangeControllers>("Controllers");
		EngineHost.Step(2);
		Assert.Equal(2, ChangeControllers.CountControllers);
		Assert.Equal("IM2", InputManager.GetInputConfiguration(PlayerID.One).name);
		Assert.Equal("IM3", InputManager.GetInputConfiguration(PlayerID.Two).name);
		Assert.Equal("IM2", GamePadMode.GamePadContrlNameP1);
		Assert.Equal("IM3", GamePadMode.GamePadContrlNameP2);

		// Outside a match player one moves to the pad left, a new pad goes to player two.
		EngineHost.JoystickNames = new[] { "", "", "Pad C" };
		EngineHost.Step();
		Assert.Equal("IM3", InputManager.GetInputConfiguration(PlayerID.One).name);
		EngineHost.JoystickNames = new[] { "Pad A", "", "Pad C" };
		EngineHost.Step();
		Assert.Equal("IM1", InputManager.GetInputConfiguration(PlayerID.Two).name);

		// In a local match a lost pad is noticed; when it returns each player gets his pad back.

		AWE_trueGlobal.LocalMP = true;
		Application.LoadLevel(3);
		EngineHost.Step();
		Stage.Add<ChangeControllers>("Controllers");
		EngineHost.Step(2);
		EngineHost.JoystickNames = new[] { "", "", "Pad C" };
		EngineHost.Step();
		Assert.True(ChangeControllers.NoTwoControllers);
		Assert.Equal("IM3", InputManager.GetInputConfiguration(PlayerID.One).name);
		EngineHost.JoystickNames = new[] { "Pad A", "", "Pad C" };
		EngineHost.Step();
		Assert.False(ChangeControllers.NoTwoControllers);
		Assert.Equal("IM1", InputManager.GetInputConfiguration(PlayerID.One).name);
		Assert.Equal("IM3", InputManager.GetInputConfiguration(PlayerID.Two).name);
		NoErrors();
	}

	[Fact]
	public void NoPadInALocalMatchQuitsAfterTwentySecondsShowingTheCountdown()
	{
		AWE_trueGlobal.LocalMP = true;
		EngineHost.JoystickNames = new[] { "Pad A", "Pad B" };
		Application.LoadLevel(3);
		EngineHost.Step();
		Stage.Core();
		Stage.Add<ChangeControllers>("Controllers");
		GUIText shown = Stage.Add<TimerControllers>("Timer", t => t.gameObject.AddComponent<GUIText>()).GetComponent<GUIText>();
		EngineHost.Step(2);
		Assert.False(shown.enabled);

		EngineHost.JoystickNames = new string[0];
		EngineHost.RunSeconds(10f);
		Assert.Equal(10, ChangeControllers.TimerText);
		Assert.True(shown.enabled);
		Assert.EndsWith(" 10", shown.text);

		EngineHost.JoystickNames = new[] { "Pad A", "Pad B" };
		EngineHost.Step();
		EngineHost.JoystickNames = new string[0];
		EngineHost.RunSeconds(19f);
		Assert.False(EngineHost.QuitRequested);
		EngineHost.RunSeconds(1.1f);
		Assert.True(EngineHost.QuitRequested);
		NoErrors();
	}

	[Fact]
	public void J25_StickMovesTheHighlightAndSubmitStartCancelPress()
	{
		Stage.Core();
		AWE_guiProc_button c = Btn("C", 0, 0), left = Btn("Left", -0.4f, 0);
		A_AbilProc aap = ResultButtons();
		GamePadMode gpm = Gpm(g => { g.inGame = true; g.AAP = aap; });
		EngineHost.Step(3);

		Stick(-1, 0);
		Lit(gpm.tempRect, left);
		Down("Submit");
		Assert.True(left.Action);
		Assert.False(c.Action);
		Assert.Contains("ButtonName: Left", gpm.cons.text);

		Down("Start");
		Assert.True(aap.Win_next.Action);
		Down("Cancel");
		Assert.True(aap.Win_restart.Action);

		// The second pad's navigator, in local two-player play.
		AWE_trueGlobal.LocalMP = true;
		GamePadModePlayer2 p2 = Stage.Add<GamePadModePlayer2>("GPM2", g => g.NL = Stage.Image("NL2").gameObject);
		EngineHost.Step(3);
		Stick(-1, 0, PlayerID.Two);
		Lit(p2.tempRect, left);
		InputManager.SetHostButton(PlayerID.Two, "Submit", true);
		EngineHost.Step();
		Assert.True(left.Action);
		NoErrors();
	}

	[Fact]
	public void StickTakesTheNearestButtonInEachDirection()
	{
		Stage.Core();
		AWE_guiProc_button c = Btn("C", 0, 0), l1 = Btn("L1", -0.4f, 0), l2 = Btn("L2", -0.8f, 0), r = Btn("R", 0.6f, 0.05f),
			up = Btn("Up", 0.1f, 0.6f), up2 = Btn("Up2", 0, 0.9f), down = Btn("Down", -0.4f, -0.7f);
		GamePadMode gpm = Gpm(g => { g.inGame = true; g.AAP = ResultButtons(); });
		EngineHost.Step(3);

		Stick(-1, 0); Lit(gpm.tempRect, l1);
		Stick(-1, 0); Lit(gpm.tempRect, l2);
		Stick(1, 0); Lit(gpm.tempRect, l1);
		Stick(1, 0); Lit(gpm.tempRect, c);
		Stick(1, 0); Lit(gpm.tempRect, r);
		Stick(-1, 0); Lit(gpm.tempRect, c);
		Stick(0, 1); Lit(gpm.tempRect, up);
		Stick(0, -1); Lit(gpm.tempRect, c);
		// Nothing below within 0.1 of x: the band widens until Down is found.
		Stick(0, -1); Lit(gpm.tempRect, down);

		// Hidden and disabled buttons are passed over.
		c.SetVisible(false);
		l1.Enabled = false;
		EngineHost.Step();
		Stick(0, 1); Lit(gpm.tempRect, l2);
		Stick(1, 0); Lit(gpm.tempRect, r);
		NoErrors();
	}

	[Fact]
	public void SubmitWithNothingHighlightedPressesNothing()
	{
		Stage.Core();
		AWE_guiProc_button a = Btn("A", 0, 0), b = Btn("B", 0.5f, 0);
		Gpm(g => { g.inGame = true; g.AAP = ResultButtons(); });
		EngineHost.Step(3);
		Down("Submit");
		Assert.False(a.Action || b.Action);
		NoErrors();
	}

	[Fact]
	public void J30_ConsoleAndCheatCombos()
	{
		EngineHost.JoystickNames = new[] { "Pad A" };
		Stage.Core();
		GameObject ball = new GameObject("Ball");
		Stage.Add<CheaterWin>("Cheater", c => c.Ball = ball);
		GamePadMode gpm = Gpm(g => { g.inGame = true; g.AAP = ResultButtons(); });
		EngineHost.Step(3);
		Assert.Contains("0 Pad A", gpm.cons.text);

		Pad("CheatGoalTeam1");
		Assert.Equal(Vector3.zero, ball.transform.position);
		Pad("Start", "Cancel");
		Assert.False(gpm.cons.gameObject.activeSelf);

		Pad("Submit", "CheatGoalTeam1", "CheatGoalTeam2", "Cancel");
		Assert.True(CheaterWin.Cheats);
		Assert.Contains("Cheater!!!", gpm.cons.text);
		Pad("CheatGoalTeam1");
		Assert.Equal(new Vector3(-1.689f, 0.063f, 0), ball.transform.position);
		Pad("CheatGoalTeam2");
		Assert.Equal(new Vector3(1.66f, 0.063f, 0), ball.transform.position);
		Pad("CheatZero");
		Assert.Equal(new Vector3(0, 1, 0), ball.transform.position);

		Pad("CheatGoalTeam1", "CheatGoalTeam2", "SwitchPlanetLeft", "SwitchPlanetRight");
		Assert.True(AWE_trueGlobal.ChWin);

		InputManager.SetHostAxis(PlayerID.One, "HorizontalSwitch", -1);
		EngineHost.Step();
		Pad("Submit", "Start", "Cancel");
		Assert.False(GamePadMode.ChangeUI);
		NoErrors();
	}

	[Fact]
	public void J16_PadMovesTheFigureSwitchesBindsAndFires()
	{
		Stage.Core();
		AWE_trueGlobal.SelectedAbilsType7 = new[] { 3, 24, 5, 24, 7, 24, 24 };
		A_AbilProc aap = Inert<A_AbilProc>();
		A_PlayerControl pc = Stage.Add<A_PlayerControl>("Player1", p => p.AAP = aap);
		for (int i = 0; i < 3; i++) new GameObject("Part" + i).transform.parent = pc.transform;
		AWE_trueGlobal.BeginMatch = true;
		EngineHost.Step();
		Assert.Equal(new[] { 3, 5, 7, 24, 24, 24, 24 }, AWE_trueGlobal.SelectedAbilsType7);

		InputManager.SetHostAxis(PlayerID.One, "HorizontalMove", -1);
		EngineHost.RunSeconds(0.5f);
		Assert.InRange(pc.transform.position.x, 0.43f, 0.47f);
		InputManager.SetHostAxis(PlayerID.One, "VerticalMove", 1);
		EngineHost.RunSeconds(3f);
		Assert.Equal(new Vector3(1.42f, 0, -1.05f), pc.transform.position);
		InputManager.SetHostAxis(PlayerID.One, "HorizontalMove", 0);
		InputManager.SetHostAxis(PlayerID.One, "VerticalMove", 0);

		Pad("SwitchAbilRight");
		Pad("SwitchAbilRight");
		Assert.Equal(1, aap.currentAbilUse);
		Pad("SwitchAbilLeft");
		Pad("SwitchAbilLeft");
		Assert.Equal(2, aap.currentAbilUse);

		Down("Fire");
		Assert.True(aap.BL_ButtonDown);
		Assert.Equal(3, aap.InstrumentSlottemp);
		EngineHost.Step();
		Assert.False(aap.BL_ButtonDown);

		Hold(true, "QuickAbilB");
		EngineHost.RunSeconds(1.6f);
		Hold(false, "QuickAbilB");
		Assert.Equal(2, aap.quickAbilB);
		Assert.True(aap.AbilQuickImages[2].GetComponent<AWE_gui>().Visible);
		Assert.Same(aap.BButton, aap.AbilQuickImages[2].GetComponent<GUITexture>().texture);
		Pad("SwitchAbilRight");
		Hold(true, "QuickAbilB");
		EngineHost.Step();
		Assert.True(aap.BL_ButtonDown);
		Assert.Equal(3, aap.InstrumentSlottemp);
		NoErrors();
	}

	[Fact]
	public void J26_MenuBecomesTilesAndTheQuickTilePicksAMode()
	{
		EngineHost.JoystickNames = new[] { "Pad A" };
		Application.LoadLevel(1);
		EngineHost.Step();
		Stage.Core(); AWE.LOAD_PROFILE();
		AWE_trueGlobal.LevelsGRID[4] = 2;
		A_MainMenuProc m = Screens.Menu();
		Transform w = m.ModeSelection.transform;
		m.ModeSelection.name = "UI_ModeSelection";
		new GameObject("UI_MultiWin");
		Stage.Add<ChangeControllers>("Controllers");
		ChangeMainUI cm = null;
		GamePadMode gpm = Gpm(g =>
		{
			g.MnMenu = true;
			g.AMMP = m;
			g.AWEGPB_NewQuick = Btn("UI_mode_quick", -0.2f, 0);
			g.AWEGPB_NewMulti = Btn("UI_mode_2_0", 0.2f, 0, w);
			g.AWEGPB_FakeLocalMulti = Btn("UI_mode_local", -0.2f, 0);
			g.AWEGPB_FakeNetMulti = Btn("UI_mode_net", 0.2f, 0);
			foreach (AWE_guiProc_button b in new[] { g.AWEGPB_NewQuick, g.AWEGPB_FakeLocalMulti, g.AWEGPB_FakeNetMulti }) b.GetComponent<AWE_gui>().Visible = false;
			cm = g.gameObject.AddComponent<ChangeMainUI>();
			cm.AMMP = m;
			cm.AWEGPB_NewQuick = g.AWEGPB_NewQuick;
			cm.AWEGPB_NewMulti = g.AWEGPB_NewMulti;
			cm.AWEGPB_FakeLocalMulti = g.AWEGPB_FakeLocalMulti;
			cm.AWEGPB_FakeNetMulti = g.AWEGPB_FakeNetMulti;
			cm.AWEGPB_LocalMulti = g.AWEGPB_LocalMulti;
			cm.AWEW_MatchModeSelect = Stage.Window("UI_MatchModes", false);
			cm.AWEGPB_MatchMode = new AWE_guiProc_button[4];
			cm.AWEGPB_MatchModeLabel = new AWE_guiProcText[4];
			for (int i = 0; i < 4; i++) cm.AWEGPB_MatchMode[i] = Btn("GameMode" + i, -0.6f + 0.4f * i, 0, cm.AWEW_MatchModeSelect.transform);
			Stage.Fill(cm);
		});
		EngineHost.Step(3);
		Assert.True(m.Play.PercentWidth == 0 && m.ExitButton.PercentWidth == 0 && m.PlayQuick.PercentWidth == 0 && m.PlayMulty.PercentWidth == 0);
		Assert.True(m.FacebookButton.PercentWidth == 0 && m.FREEMUL_Unlock.PercentWidth == 0 && !m.Credits.gameObject.activeSelf);
		Assert.Equal(new[] { -0.6f, 0.6f }, new[] { m.PlayTournament.alignHorizontal, m.OptionsButton.alignHorizontal });
		Assert.Same(w, m.OptionsButton.transform.parent);
		Assert.False(AWE_trueGlobal.GPGSkOn || cm.AWEGPB_FakeLocalMulti.Enabled);

		Pad("Start");
		EngineHost.Step();
		Assert.True(A_MainMenuProc.PlayChosemode && m.ModeSelection.isVisible);
		Assert.True(cm.AWEGPB_NewQuick.GetComponent<AWE_gui>().Visible);
		Stick(-1, 0);
		Lit(gpm.tempRect, cm.AWEGPB_NewQuick);
		Pad("Submit");
		EngineHost.Step();
		Assert.True(ChangeMainUI.BL_QuickMatch && cm.AWEW_MatchModeSelect.isVisible);
		Assert.False(m.ModeSelection.isVisible);

		Pad("Cancel");
		EngineHost.Step();
		Assert.False(ChangeMainUI.BL_QuickMatch || cm.AWEW_MatchModeSelect.isVisible);
		Assert.True(m.ModeSelection.isVisible);

		EngineHost.JoystickNames = new[] { "Pad A", "Pad B" };
		EngineHost.Step();
		Assert.True(cm.AWEGPB_FakeLocalMulti.Enabled);

		// Submit opens the rules again; a rule tile sets PlayQuick.Action: the map loads as a quick match.
		Pad("Submit");
		Stick(1, 0);
		Lit(gpm.tempRect, cm.AWEGPB_MatchMode[1]);
		Pad("Submit");
		Assert.Equal(1, AWE_trueGlobal.GameModeType);
		Assert.True(Application.loadedLevel == 2 && AWE_trueGlobal.MapMenuMode == 1);
		NoErrors();
	}

	[Fact]
	public void J27_MapByPadShouldersAdditionalMenuHintsAndStart()
	{
		Application.LoadLevel(2);
		EngineHost.Step();
		Stage.Core();
		for (int i = 0; i < 29; i++) AWE_trueGlobal.LevelsGRID[i] = 3;
		AWE_trueGlobal.LevelsGRID[29] = 7;
		AWE_trueGlobal.CountrySelectedTeam1 = 3;
		// The navigator comes before the map, so it runs before the map's scripts in each frame.
		AWE_guiProc_button more = Btn("UI_AdditionalMenu", 0.9f, 0.9f);
		GamePadMode gpm = Gpm(g => { g.SCMenu = true; g.AWEGPB_AdditionalMenu = more; });
		A_menu_map map = Screens.Map();
		PlanetRotor pr = UnityEngine.Object.FindObjectOfType<PlanetRotor>();
		AbilsPanel panel = map.Win_AbilDownPanel.GetComponent<AbilsPanel>();
		Tutorz t = Stage.Add<Tutorz>("Tutorial", x =>
		{
			x.PR = pr; x.MusicMute = map.MusicMute; x.Trener = map.Trener.GetComponent<AWE_guiProc_image>(); x.Trener_text = map.Trener_text;
			x.Win_AbilList = map.Win_AbilList; x.Store = map.Store; x.Garderobe = map.Garderobe; x.Achives = map.AchiveWindow; x.ConfirmPlanetBuy = map.ConfirmPlanetBuy;
			x.Monetization = map.Monetization; x.MonetizationFreemium = map.MonetizationFREEMIUM; x.Win_AbilDownPanel = map.Win_AbilDownPanel;
			x.CallStore = map.callstore; x.CallGarde = map.callgarder; x.CallAchives = map.callachive; x.PlayButton = map.PlayButton;
			x.RandomBTN = panel.RandomAbils; x.LinkToPanel = panel;
		});
		gpm.AMM = map; gpm.AP = panel; gpm.PR = pr; gpm.tutorial = t;
		ChangeSecondUI ui = Stage.Add<ChangeSecondUI>("ChangeSecondUI", c =>
		{
			c.AMM = map; c.T = t; c.PR = pr; c.GPM = gpm; c.AWEGPB_AdditionalMenu = more; c.textHint = t.TapAnywhere;
			c.AWEW_abilwin2 = Inert<AWE_window>(w => w.gameObject.AddComponent<AbilsWindow2>().Close = Stage.Button("Close2"));
		});
		map.PlayButton.gameObject.AddComponent<ActionGPM>();
		EngineHost.Step(3);
		Assert.True(map.PlayButton.PercentWidth == 0 && map.ExitButton.PercentWidth == 0 && pr.PlanetNext.PercentWidth == 0 && !map.MoneyAddButton.Enabled);
		Assert.Equal(new[] { -0.35f, 0f, 0.35f }, new[] { map.callachive.alignHorizontal, map.callgarder.alignHorizontal, map.callstore.alignHorizontal });
		Assert.Equal(29, A_MapPoints.PointSelected);
		Assert.True(ui.BGtextHint.Visible && ui.KeyLT.GetComponent<AWE_gui>().Visible);
		Assert.StartsWith("Press ", t.TapAnywhere.GetComponent<GUIText>().text);

		Down("SwitchLevelLeft");
		Assert.True(GameObject.Find("A_Levelpoint28").transform.GetChild(0).GetComponent<AWE_guiProc_button>().Action);
		EngineHost.Step();
		Assert.Equal(28, A_MapPoints.PointSelected);
		Assert.True(ui.AWEGPI_Legends_KeyLB.GetComponent<AWE_gui>().Visible && !ui.AWEGPI_Legends_KeyLT.GetComponent<AWE_gui>().Visible);
		Assert.Equal(0.191f, ui.AWEGPI_Legends_BG.PercentHeight);
		Pad("SwitchLevelRight");
		Pad("SwitchLevelRight");
		Assert.Equal(29, A_MapPoints.PointSelected);

		Pad("SwitchPlanetRight");
		Assert.Equal(1, AWE_trueGlobal.PlanetSelectedInSpace);
		Assert.False(map.Win_AbilDownPanel.gameObject.activeSelf);
		Pad("SwitchPlanetLeft");
		Assert.Equal(0, AWE_trueGlobal.PlanetSelectedInSpace);
		Assert.Equal(29, A_MapPoints.PointSelected);
		EngineHost.Step(3);
		Assert.True(map.Win_AbilDownPanel.gameObject.activeSelf);

		Pad("QuickAbilY");
		EngineHost.Step();
		Assert.True(ChangeSecondUI.BL_AdditionalMenu && map.callstore.GetComponent<AWE_gui>().Visible && ui.MenuBG.GetComponent<AWE_gui>().Visible);
		Pad("Cancel");
		EngineHost.Step();
		Assert.False(ChangeSecondUI.BL_AdditionalMenu || map.callstore.GetComponent<AWE_gui>().Visible);

		AWE_trueGlobal.CurrentAbilPoints = 0;
		Pad("Start");
		Assert.True(GamePadModeInGame.ActionOnGamePad);
		Assert.Equal(3, Application.loadedLevel);
		NoErrors();
	}

	[Fact]
	public void J28_PadButtonsInAQuickMatch()
	{
		GamePadModeInGame.ActionOnGamePad = true;
		AWE_trueGlobal.MapMenuMode = 1;
		GamePadModeInGame g = PadMatch();
		A_AbilProc aap = g.GPM.AAP;
		EngineHost.Step(2);
		Assert.True(g.Player1.activeSelf && !g.Player2.activeSelf && g.AQMAI.enabled);
		Assert.True(aap.CameraButton.PercentWidth == 0 && aap.VideoBonusBtn.PercentWidth == 0 && aap.Win_next.PercentWidth == 0 && aap.Win_restart.PercentWidth == 0);
		Assert.False(g.GPM.enabled);
		Assert.True(Stage.RunUntil(() => AWE_trueGlobal.BeginMatch, 10f));

		Down("Camera");
		Assert.True(aap.CameraButton.Action);
		Pad("GuardChange");
		EngineHost.Step();
		Assert.True(AWE_trueGlobal.Guard_team1);
		Pad("Pause");
		EngineHost.Step();
		Assert.True(AWE_trueGlobal.Pause && g.GPM.enabled);
		Assert.False(aap.MainGameUI.gameObject.activeSelf);
		EngineHost.Step(12);
		Pad("Pause");
		EngineHost.Step();
		Assert.False(AWE_trueGlobal.Pause || g.GPM.enabled);
		Assert.True(aap.MainGameUI.gameObject.activeSelf);

		// After the pause the figure still aims: abilities go where it stands.
		InputManager.SetHostAxis(PlayerID.One, "HorizontalMove", 1);
		EngineHost.RunSeconds(0.5f);
		InputManager.SetHostAxis(PlayerID.One, "HorizontalMove", 0);
		Vector3 at = g.Player1.transform.position;
		Assert.Equal(new Vector3(at.x, 0f, at.z), PlaneIntersect.Cursor3D);
		NoErrors();
	}

	[Fact]
	public void LosingAPadInALocalMatchPausesItAndMenuEndsLocalPlay()
	{
		AWE_trueGlobal.LocalMP = true;
		EngineHost.JoystickNames = new[] { "Pad A", "Pad B" };
		GamePadModeInGame g = PadMatch();
		A_AbilProc aap = g.GPM.AAP;
		Stage.Add<ChangeControllers>("Controllers");
		EngineHost.Step(2);
		Assert.True(g.Player1.activeSelf && g.Player2.activeSelf && g.AbilProcTeam2.activeSelf && g.UI_ForTeam2.activeSelf);
		Assert.False(g.AQMAI.enabled);
		Assert.True(Stage.RunUntil(() => AWE_trueGlobal.BeginMatch, 10f));

		EngineHost.JoystickNames = new[] { "Pad A" };
		EngineHost.Step(4);
		Assert.True(AWE_trueGlobal.Pause && ChangeControllers.NoTwoControllers);
		Assert.False(aap.Pause_Pause.Enabled || aap.Pause_Restart.Enabled);
		Stick(0, 1);
		Stick(0, -1);
		Lit(g.GPM.tempRect, aap.Pause_Menu);
		Pad("Submit");
		EngineHost.Step();
		Assert.False(AWE_trueGlobal.LocalMP);
		Assert.Equal(2, Application.loadedLevel);
		NoErrors();
	}

	[Fact]
	public void J29_OnScreenKeyboardTypesTheName()
	{
		GamePadModeInGame g = PadMatch();
		KeyBoardGPM kb = UnityEngine.Object.FindObjectOfType<KeyBoardGPM>();
		g.UI_multiwin.SetActive(true);
		EngineHost.Step(2);
		Stick(-1, 0);
		Pad("Submit");
		EngineHost.Step();
		Assert.True(ChangeInGameUI.BL_Name && g.awew.isVisible);
		Assert.False(g.UI_multiwin.activeSelf);
		Assert.Equal("Bob", kb.AWEGPT_InputField.TextLANG[AWE.LANG]);

		Stick(1, 0);
		Lit(g.GPM.tempRect, kb.AWEGPB_Buttons[11]);
		Pad("Submit");
		Pad("QuickAbilX");
		Stick(1, 0);	// the glow comes back onto the key just pressed
		Stick(1, 0);
		Pad("Submit");
		Pad("Cancel");
		Hold(true, "SwitchLevelLeft");
		Pad("Submit");
		Hold(false, "SwitchLevelLeft");
		EngineHost.Step();
		Assert.Equal("Bobq W", kb.AWEGPT_InputField.TextLANG[AWE.LANG]);
		Assert.Equal("w", kb.AWEGPT_Letters[12].TextLANG[AWE.LANG]);

		Pad("Start");
		Assert.Equal("Bobq W", kb.AWEGPTB_Name.text);
		Assert.True(g.UI_multiwin.activeSelf);
		Assert.False(ChangeInGameUI.BL_Name || g.awew.isVisible);
		NoErrors();
	}
}
