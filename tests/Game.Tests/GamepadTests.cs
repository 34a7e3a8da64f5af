/*
 * Drives the game's gamepad scripts through the test engine host, with no real pad attached. Tests
 * set joystick names, host buttons and host axes, step the host, and then check the game's static
 * flags, button Action values and the highlight rect. Hold, Down and Pad build presses of fixed
 * frame lengths, and Stick moves the highlight one stick push at a time. Btn and Inert place the
 * buttons and components the pad scripts read, and PadMatch loads the pad quick match. Static game
 * state carries across level loads within a test and is reset only by the base constructor.
 */
using System;
using TeamUtility.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The GameTest constructor runs before this class's constructor, so the engine reset and the
/// restore of static fields are done before the input setup below changes anything.
/// </summary>
public class GamepadTests : GameTest
{
	public GamepadTests()
	{
		// Setting GamePadMode true here overrides the initial value the base constructor restored,
		// so every test starts in pad mode unless something it builds turns that off.
		InputManager.ResetHost();
		EngineHost.FrameDeltaTime = Time.fixedDeltaTime;	// one FixedUpdate a frame: a pad press reaches FixedUpdate readers
		AWE_trueGlobal.GamePadMode = true;
	}

	/// <summary>
	/// Affects player one only. A button stays in the given state until it is set again, so each
	/// hold needs a matching release.
	/// </summary>
	static void Hold(bool held, params string[] buttons)
	{
		foreach (string b in buttons) InputManager.SetHostButton(PlayerID.One, b, held);
	}

	// A press: down for one frame (Down), released the next (Pad).
	static void Down(params string[] buttons)
	{
		Hold(true, buttons);
		// The release is set without a step, so the pad scripts see it only on the next step the
		// caller runs. Tests use Down when they check the frame of the press itself, as with
		// BL_ButtonDown right after Fire.
		EngineHost.Step();
		Hold(false, buttons);
	}

	static void Pad(params string[] buttons)
	{
		Down(buttons);
		// The extra step consumes the release, so the next press starts from a released button.
		EngineHost.Step();
	}

	static void Stick(float h, float v, PlayerID p = PlayerID.One)
	{
		// This calls GameTest.Stick and does not recurse. A PlayerID first argument fits none of
		// this overload's float parameters, so the inherited overload is the only one that
		// applies.
		Stick(p, h, v);
	}

	static AWE_guiProc_button Btn(string name, float x, float y, Transform parent = null)
	{
		AWE_guiProc_button b = Stage.Button(name, parent);
		// The align values act as the button's screen position for stick navigation; the tests
		// keep them roughly within -1 to 1.
		b.alignHorizontal = x;
		b.alignVertical = y;
		return b;
	}

	// A component whose fields the pad scripts read, on an object that never runs (the screen's own controller).
	static T Inert<T>(Action<T> setup = null) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		// The object is deactivated before the component is added, so the component's own update
		// code never runs and only its fields are read.
		go.SetActive(false);
		T c = go.AddComponent<T>();
		// Without a setup action, Stage.Fill prepares the component instead.
		if (setup != null) setup(c); else Stage.Fill(c);
		return c;
	}


	// The match controller's Next and Restart, which Start and Cancel press in the match.
	static A_AbilProc ResultButtons()
	{
		// Next sits at the bottom right and Restart at the bottom left. J25 checks that Start
		// presses Next and Cancel presses Restart.
		return Inert<A_AbilProc>(a => { a.Win_next = Btn("Win_next", 0.9f, -0.95f); a.Win_restart = Btn("Win_restart", -0.9f, -0.95f); });
	}

	static void Lit(AWE_guiProc_image rect, AWE_guiProc_button b)
	{
		// The checks compare floats exactly, so the highlight must copy the button's alignment and
		// width, not approximate them.
		Assert.Equal(b.alignHorizontal, rect.alignHorizontal);
		Assert.Equal(b.alignVertical, rect.alignVertical);
		Assert.Equal(b.PercentWidth, rect.PercentWidth);
	}

	// A quick match as the pad build's screen has it (its pad parts: the figures, the in-match navigator
	// and layout, the lobby window with its name buttons and the on-screen keyboard, the pads); the
	// lobby's name bar reads "Bob".
	static GamePadModeInGame PadMatch()
	{
		// Mode 1 is the value J26 shows after a quick-match tile loads the map.
		AWE_trueGlobal.MapMenuMode = 1;
		Screens.Pads();
		// The hook is set only for this one load and cleared after the first step, so later loads
		// in the same test are not built unless the test sets it again.
		EngineHost.LevelLoaded = Screens.Build;
		Application.LoadLevel(3);
		EngineHost.Step();
		EngineHost.LevelLoaded = null;
		GamePadModeInGame g = UnityEngine.Object.FindObjectOfType<GamePadModeInGame>();
		// The name is written after the load so that the keyboard in J29 starts from "Bob".
		g.awew.GetComponent<KeyBoardGPM>().AWEGPTB_Name.text = "Bob";
		return g;
	}

	[Fact]
	public void J39_BuildFlagsReachTheirReaders()
	{
		Stage.Add<BuildMenu>("BuildMenu", b => { b.GSKit = true; b.Fremium = true; b.UnlockMultiPlayerQuickMatch = true; });
		Assert.True(BuildMenu.GSBuild && BuildMenu.UnlockMPQM && AWE_trueGlobal.FreemiumOptions);
		// The constructor set this true, so this false has to come from the BuildMenu added just
		// above.
		Assert.False(AWE_trueGlobal.GamePadMode);
		Assert.False(GamePadMode.ChangeUI);

		Stage.Core();
		GamePadMode gpm = Gpm(g => g.inGame = true);
		// With inGame set, the navigator and its highlight rect both end up inactive in this build
		// setup.
		Assert.False(gpm.gameObject.activeSelf);
		Assert.False(gpm.tempRect.gameObject.activeSelf);
	}

	[Fact]
	public void J24_PadsAreAssignedFollowHotPlugAndALostPadIsNoticed()
	{
		// The empty first entry leaves a gap. The two pads at indices 1 and 2 become
		// configurations IM2 and IM3, which is index plus one, and they go to players one and two
		// in that order.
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
		// A fresh ChangeControllers is added after the load and given two steps, as at the start
		// of the test.
		Stage.Add<ChangeControllers>("Controllers");
		EngineHost.Step(2);
		EngineHost.JoystickNames = new[] { "", "", "Pad C" };
		EngineHost.Step();
		Assert.True(ChangeControllers.NoTwoControllers);
		Assert.Equal("IM3", InputManager.GetInputConfiguration(PlayerID.One).name);
		EngineHost.JoystickNames = new[] { "Pad A", "", "Pad C" };
		EngineHost.Step();
		Assert.False(ChangeControllers.NoTwoControllers);
		// Once the lost pad is back, each player gets the configuration he held before, not the
		// order seen outside a match.
		Assert.Equal("IM1", InputManager.GetInputConfiguration(PlayerID.One).name);
		Assert.Equal("IM3", InputManager.GetInputConfiguration(PlayerID.Two).name);
		NoErrors();
	}

	[Fact]
	public void NoPadInALocalMatchQuitsAfterTwentySecondsShowingTheCountdown()
	{
		AWE_trueGlobal.LocalMP = true;
		EngineHost.JoystickNames = new[] { "Pad A", "Pad B" };
		PadMatch();
		// The countdown is read from the GUIText next to TimerControllers. It stays hidden while
		// both pads are present.
		GUIText shown = UnityEngine.Object.FindObjectOfType<TimerControllers>().GetComponent<GUIText>();
		EngineHost.Step(2);
		Assert.False(shown.enabled);

		EngineHost.JoystickNames = new string[0];
		// After 10 seconds without pads the counter reads 10 and the text ends with it.
		EngineHost.RunSeconds(10f);
		Assert.Equal(10, ChangeControllers.TimerText);
		Assert.True(shown.enabled);
		Assert.EndsWith(" 10", shown.text);

		EngineHost.JoystickNames = new[] { "Pad A", "Pad B" };
		// One step with the pads back resets the count. Without that reset, the 10 plus 19 seconds
		// below would pass the 20-second limit before the second wait ends.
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
		// Three steps pass before any input, so the navigator has collected the buttons before the
		// stick moves.
		EngineHost.Step(3);

		Stick(-1, 0);
		Lit(gpm.tempRect, left);
		Down("Submit");
		Assert.True(left.Action);
		Assert.False(c.Action);
		// The console text names the button that was pressed.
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
		// Player two's Submit is held and stepped once, with no release, which is enough for the
		// press to register.
		InputManager.SetHostButton(PlayerID.Two, "Submit", true);
		EngineHost.Step();
		Assert.True(left.Action);
		NoErrors();
	}

	[Fact]
	public void StickTakesTheNearestButtonInEachDirection()
	{
		Stage.Core();
		// From C at (0, 0), left reaches L1 at -0.4 before L2 at -0.8, and right reaches R even
		// though R sits 0.05 higher. Up picks Up at (0.1, 0.6) over Up2 at (0, 0.9) because Up is
		// nearer.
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
		// The step lets the navigator take up the hidden and disabled states before the stick
		// moves again.
		EngineHost.Step();
		// Moving up from Down at x -0.4 skips the disabled L1 at the same x and lands on L2.
		// Moving right from L2 then passes both L1 and the hidden C and reaches R.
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
		// No stick input has been given, so nothing is highlighted when Submit is pressed.
		EngineHost.Step(3);
		Down("Submit");
		Assert.False(a.Action || b.Action);
		NoErrors();
	}

	[Fact]
	public void J30_ConsoleAndCheatCombos()
	{
		// In the pad match the ball keys do nothing while the cheats are off.
		EngineHost.JoystickNames = new[] { "Pad A" };
		PadMatch();
		Transform ball = UnityEngine.Object.FindObjectOfType<CheaterWin>().Ball.transform;
		EngineHost.Step(2);
		Vector3 kickOff = ball.position;
		Down("CheatGoalTeam1");
		// With the cheats off, the ball stays at its kick-off position.
		Assert.Equal(kickOff, ball.position);

		// The combos on a navigator of its own, where Start and Cancel press nothing that leaves.
		Application.LoadLevel(0);
		EngineHost.Step();
		Stage.Core();
		GamePadMode gpm = Gpm(g => { g.inGame = true; g.AAP = ResultButtons(); });
		EngineHost.Step(3);
		// The console lists each connected pad by index and name.
		Assert.Contains("0 Pad A", gpm.cons.text);
		// Start together with Cancel hides the console.
		Pad("Start", "Cancel");
		Assert.False(gpm.cons.gameObject.activeSelf);

		// These four buttons pressed together turn the cheats on. The next combo of four buttons
		// sets ChWin.
		Pad("Submit", "CheatGoalTeam1", "CheatGoalTeam2", "Cancel");
		Assert.True(CheaterWin.Cheats);
		Assert.Contains("Cheater!!!", gpm.cons.text);
		Pad("CheatGoalTeam1", "CheatGoalTeam2", "SwitchPlanetLeft", "SwitchPlanetRight");
		Assert.True(AWE_trueGlobal.ChWin);

		// HorizontalSwitch is held at -1 for a step before Submit, Start and Cancel are pressed
		// together. This combo turns ChangeUI off and is reused in the layout test below.
		InputManager.SetHostAxis(PlayerID.One, "HorizontalSwitch", -1);
		EngineHost.Step();
		Pad("Submit", "Start", "Cancel");
		Assert.False(GamePadMode.ChangeUI);
		InputManager.SetHostAxis(PlayerID.One, "HorizontalSwitch", 0);

		// With the cheats on, the ball keys put the match's ball in either goal or above the centre.
		PadMatch();
		ball = UnityEngine.Object.FindObjectOfType<CheaterWin>().Ball.transform;
		EngineHost.Step(2);
		Down("CheatGoalTeam1");
		Assert.Equal(new Vector3(-1.689f, 0.063f, 0), ball.position);
		EngineHost.Step();
		Down("CheatGoalTeam2");
		Assert.Equal(new Vector3(1.66f, 0.063f, 0), ball.position);
		EngineHost.Step();
		Down("CheatZero");
		Assert.Equal(new Vector3(0, 1, 0), ball.position);
		NoErrors();
	}

	[Fact]
	public void J16_PadMovesTheFigureSwitchesBindsAndFires()
	{
		Stage.Core();
		// The unused 24 entries move to the end, and the other values keep their order: {3, 24, 5,
		// 24, 7, 24, 24} becomes {3, 5, 7, 24, 24, 24, 24}.
		AWE_trueGlobal.SelectedAbilsType7 = new[] { 3, 24, 5, 24, 7, 24, 24 };
		A_AbilProc aap = Inert<A_AbilProc>();
		A_PlayerControl pc = Stage.Add<A_PlayerControl>("Player1", p => p.AAP = aap);
		// Three child parts are placed under the figure before the match begins.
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
		// BL_ButtonDown is true only on the frame of the press; the step that follows clears it.
		Assert.True(aap.BL_ButtonDown);
		Assert.Equal(3, aap.InstrumentSlottemp);
		EngineHost.Step();
		Assert.False(aap.BL_ButtonDown);

		Hold(true, "QuickAbilB");
		EngineHost.RunSeconds(1.6f);
		Hold(false, "QuickAbilB");
		// Holding B for 1.6 seconds binds the selected slot, 2, to B and shows the B icon on quick
		// image 2.
		Assert.Equal(2, aap.quickAbilB);
		Assert.True(aap.AbilQuickImages[2].GetComponent<AWE_gui>().Visible);
		Assert.Same(aap.BButton, aap.AbilQuickImages[2].GetComponent<GUITexture>().texture);
		Pad("SwitchAbilRight");
		Hold(true, "QuickAbilB");
		EngineHost.Step();
		// After switching right, B still fires slot value 3, the same as Fire gave before. This
		// shows B fires its bound slot, not the one now selected.
		Assert.True(aap.BL_ButtonDown);
		Assert.Equal(3, aap.InstrumentSlottemp);
		Hold(false, "QuickAbilB");

		// At 60 frames a second some frames run no physics step; no press is lost in them.
		EngineHost.FrameDeltaTime = 1f / 60f;
		// At 1/60 s a frame, some frames run no fixed step. The slot index asserted below is
		// reached only if every one of the six presses counts once.
		for (int i = 0; i < 6; i++) { Pad("SwitchAbilRight"); EngineHost.Step(3); }
		Assert.Equal(0, aap.currentAbilUse);
		NoErrors();
	}

	[Fact]
	public void J26_MenuBecomesTilesAndTheQuickTilePicksAMode()
	{
		EngineHost.JoystickNames = new[] { "Pad A" };
		Application.LoadLevel(1);
		EngineHost.Step();
		Stage.Core(); AWE.LOAD_PROFILE();
		// The map load that follows reads this grid entry.
		AWE_trueGlobal.LevelsGRID[4] = 2;
		Screens.Pads();
		GamePadMode gpm = Screens.PadMenu();
		ChangeMainUI cm = gpm.GetComponent<ChangeMainUI>();
		A_MainMenuProc m = cm.AMMP;
		Transform w = m.ModeSelection.transform;
		EngineHost.Step(3);
		// In pad mode these menu buttons are collapsed to zero width, and the Options tile moves
		// under the mode selection window.
		Assert.True(m.Play.PercentWidth == 0 && m.ExitButton.PercentWidth == 0 && m.PlayQuick.PercentWidth == 0 && m.PlayMulty.PercentWidth == 0);
		Assert.True(m.FacebookButton.PercentWidth == 0 && m.FREEMUL_Unlock.PercentWidth == 0 && !m.Credits.gameObject.activeSelf);
		Assert.Equal(new[] { -0.6f, 0.6f }, new[] { m.PlayTournament.alignHorizontal, m.OptionsButton.alignHorizontal });
		Assert.Same(w, m.OptionsButton.transform.parent);
		// With only one pad connected, the fake local multiplayer tile stays disabled until a
		// second pad appears below.
		Assert.False(AWE_trueGlobal.GPGSkOn || cm.AWEGPB_FakeLocalMulti.Enabled);

		Pad("Start");
		EngineHost.Step();
		Assert.True(A_MainMenuProc.PlayChosemode && m.ModeSelection.isVisible);
		Assert.True(cm.AWEGPB_NewQuick.GetComponent<AWE_gui>().Visible);
		Stick(-1, 0);
		Lit(gpm.tempRect, cm.AWEGPB_NewQuick);
		Pad("Submit");
		EngineHost.Step();
		// The quick tile opens the match-mode window and hides the mode selection; Cancel reverses
		// both.
		Assert.True(ChangeMainUI.BL_QuickMatch && cm.AWEW_MatchModeSelect.isVisible);
		Assert.False(m.ModeSelection.isVisible);

		Pad("Cancel");
		EngineHost.Step();
		Assert.False(ChangeMainUI.BL_QuickMatch || cm.AWEW_MatchModeSelect.isVisible);
		Assert.True(m.ModeSelection.isVisible);

		EngineHost.JoystickNames = new[] { "Pad A", "Pad B" };
		EngineHost.Step(2);
		Assert.True(cm.AWEGPB_FakeLocalMulti.Enabled);

		// Submit opens the rules again; a rule tile sets PlayQuick.Action: the pad map loads as a quick
		// match, where the trainer is gone (the map keeps him in the campaign only).
		EngineHost.LevelLoaded = Screens.Build;
		Pad("Submit");
		Stick(0, -1);
		Lit(gpm.tempRect, cm.AWEGPB_MatchMode[1]);
		Pad("Submit");
		Assert.Equal(1, AWE_trueGlobal.GameModeType);
		// The rule tile loads level 2 as a quick match, with mode type 1 and map menu mode 1.
		Assert.True(Application.loadedLevel == 2 && AWE_trueGlobal.MapMenuMode == 1);
		EngineHost.Step(3);
		Assert.True(UnityEngine.Object.FindObjectOfType<ChangeSecondUI>().enabled);
		NoErrors();
	}

	[Fact]
	public void SwitchingThePadLayoutOffBringsBackQuickAndMultiplayer()
	{
		EngineHost.JoystickNames = new[] { "Pad A" };
		Application.LoadLevel(1);
		EngineHost.Step();
		Stage.Core(); AWE.LOAD_PROFILE();
		Screens.Pads();
		A_MainMenuProc m = Screens.PadMenu().AMMP;
		EngineHost.Step(3);
		InputManager.SetHostAxis(PlayerID.One, "HorizontalSwitch", -1);
		EngineHost.Step();
		// This is the same combo as in J30. Once ChangeUI is off, Quick and Multiplayer get their
		// width back and Multiplayer returns under the mode selection window.
		Pad("Submit", "Start", "Cancel");
		InputManager.SetHostAxis(PlayerID.One, "HorizontalSwitch", 0);
		EngineHost.Step(2);
		Assert.False(GamePadMode.ChangeUI);
		Assert.True(m.PlayQuick.PercentWidth > 0 && m.PlayMulty.PercentWidth > 0);
		Assert.Same(m.ModeSelection.transform, m.PlayMulty.transform.parent);
		NoErrors();
	}

	[Fact]
	public void J27_MapByPadShouldersAdditionalMenuHintsAndStart()
	{
		AWE.LOAD_PROFILE();
		// With points 0 to 28 set to 3 and point 29 set to 7, the map opens on point 29.
		for (int i = 0; i < 29; i++) AWE_trueGlobal.LevelsGRID[i] = 3;
		AWE_trueGlobal.LevelsGRID[29] = 7;
		AWE_trueGlobal.CountrySelectedTeam1 = 3;
		EngineHost.LevelLoaded = Screens.Build;
		Application.LoadLevel(2);
		EngineHost.Step();
		EngineHost.LevelLoaded = null;
		ChangeSecondUI ui = UnityEngine.Object.FindObjectOfType<ChangeSecondUI>();
		A_menu_map map = ui.AMM;
		PlanetRotor pr = ui.PR;
		Tutorz t = ui.T;
		EngineHost.Step(3);
		Assert.True(map.PlayButton.PercentWidth == 0 && map.ExitButton.PercentWidth == 0 && pr.PlanetNext.PercentWidth == 0 && !map.MoneyAddButton.Enabled);
		Assert.Equal(new[] { -0.35f, 0f, 0.35f }, new[] { map.callachive.alignHorizontal, map.callgarder.alignHorizontal, map.callstore.alignHorizontal });
		Assert.Equal(29, A_MapPoints.PointSelected);
		Assert.True(ui.BGtextHint.Visible && ui.KeyLT.GetComponent<AWE_gui>().Visible);
		Assert.StartsWith("Press ", t.TapAnywhere.GetComponent<GUIText>().text);

		Down("SwitchLevelLeft");
		// On the frame of the press, SwitchLevelLeft presses point 28's own button; the selection
		// changes on the next step.
		Assert.True(GameObject.Find("A_Levelpoint28").transform.GetChild(0).GetComponent<AWE_guiProc_button>().Action);
		EngineHost.Step();
		Assert.Equal(28, A_MapPoints.PointSelected);
		Assert.True(ui.AWEGPI_Legends_KeyLB.GetComponent<AWE_gui>().Visible && !ui.AWEGPI_Legends_KeyLT.GetComponent<AWE_gui>().Visible);
		Assert.Equal(0.191f, ui.AWEGPI_Legends_BG.PercentHeight);
		Pad("SwitchLevelRight");
		// Two presses to the right from 28 end on 29, so the second press goes no further.
		Pad("SwitchLevelRight");
		Assert.Equal(29, A_MapPoints.PointSelected);

		Pad("SwitchPlanetRight");
		Assert.Equal(1, AWE_trueGlobal.PlanetSelectedInSpace);
		Assert.False(map.Win_AbilDownPanel.gameObject.activeSelf);
		Pad("SwitchPlanetLeft");
		Assert.Equal(0, AWE_trueGlobal.PlanetSelectedInSpace);
		Assert.Equal(29, A_MapPoints.PointSelected);
		EngineHost.Step(3);
		// After the planet goes back, the ability panel returns only after a few steps.
		Assert.True(map.Win_AbilDownPanel.gameObject.activeSelf);

		Pad("QuickAbilY");
		EngineHost.Step();
		Assert.True(ChangeSecondUI.BL_AdditionalMenu && map.callstore.GetComponent<AWE_gui>().Visible && ui.MenuBG.GetComponent<AWE_gui>().Visible);
		Pad("Cancel");
		EngineHost.Step();
		Assert.False(ChangeSecondUI.BL_AdditionalMenu || map.callstore.GetComponent<AWE_gui>().Visible);

		// The points are zeroed after the load and before Start, as in the next test.
		AWE_trueGlobal.CurrentAbilPoints = 0;
		Pad("Start");
		Assert.True(GamePadModeInGame.ActionOnGamePad);
		Assert.Equal(3, Application.loadedLevel);
		NoErrors();
	}

	[Fact]
	public void PadStartOnTheMapCountsBetweenFixedStepsButNotHeldOver()
	{
		AWE.LOAD_PROFILE();
		AWE_trueGlobal.MapMenuMode = 1;
		AWE_trueGlobal.CountrySelectedTeam1 = 3;
		// Start is already held while the map loads and stays down for five steps. Its release
		// must not count as a press, so the map is still shown afterwards.
		Hold(true, "Start");
		EngineHost.LevelLoaded = Screens.Build;
		Application.LoadLevel(2);
		EngineHost.Step();
		AWE_trueGlobal.CurrentAbilPoints = 0;
		EngineHost.Step(5);
		Hold(false, "Start");
		EngineHost.Step(3);
		Assert.Equal(2, Application.loadedLevel);
		// A fresh press that goes down on a frame without a fixed step still starts the match.
		PressBetweenFixedSteps(PlayerID.One, "Start");
		Assert.Equal(3, Application.loadedLevel);
		NoErrors();
	}

	[Fact]
	public void J28_PadButtonsInAQuickMatch()
	{
		GamePadModeInGame.ActionOnGamePad = true;
		AWE_trueGlobal.MapMenuMode = 1;
		// Slots 0 and 1 both hold type 0 with five charges each, so the charge counts show which
		// slot X fires.
		AWE_trueGlobal.SelectedAbilsType7 = new[] { 0, 0, 24, 24, 24, 24, 24 };
		AWE_trueGlobal.SelectedAbilsCountSaveOnStart7 = new[] { 5, 5, 0, 0, 0, 0, 0 };
		GamePadModeInGame g = PadMatch();
		A_AbilProc aap = g.GPM.AAP;
		EngineHost.Step(2);
		// With one pad, player two stays inactive and the AI is enabled.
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
		// The second Pause press comes twelve steps after the first.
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
		// The aim cursor follows the figure's x and z, with y fixed at 0.
		Assert.Equal(new Vector3(at.x, 0f, at.z), PlaneIntersect.Cursor3D);
		// X fires the slot bound to it, not the one selected, after the pause as before it.
		Pad("SwitchAbilRight");
		Hold(true, "QuickAbilX");
		EngineHost.RunSeconds(1.6f);
		Hold(false, "QuickAbilX");
		Pad("SwitchAbilLeft");
		Pad("QuickAbilX");
		EngineHost.Step();
		// Slot 1 was bound to X while selected, and slot 0 is selected again. X takes a charge
		// from slot 1, 5 down to 4, and leaves slot 0 at 5.
		Assert.Equal(new[] { 5, 4 }, new[] { AWE_trueGlobal.SelectedAbilsCount7[0], AWE_trueGlobal.SelectedAbilsCount7[1] });
		// At 60 frames a second a press spends one charge, in the frames without a fixed step too.
		EngineHost.FrameDeltaTime = 1f / 60f;
		for (int i = 0; i < 3; i++) { Pad("QuickAbilX"); EngineHost.Step(3); }
		EngineHost.FrameDeltaTime = Time.fixedDeltaTime;
		// Three presses at 60 frames a second take slot 1 from 4 to 1, exactly one charge each.
		Assert.Equal(1, AWE_trueGlobal.SelectedAbilsCount7[1]);

		// At full time the navigator is on again: Start presses the collapsed Next, back to the map.
		AWE_trueGlobal.min = 0;
		AWE_trueGlobal.sec = 2f;
		Assert.True(Stage.RunUntil(() => aap.WinLoseWin.isVisible, 10f));
		EngineHost.Step();
		Assert.True(g.GPM.enabled);
		Pad("Start");
		EngineHost.Step();
		Assert.Equal(2, Application.loadedLevel);
		NoErrors();
	}

	[Fact]
	public void PadTextsTakeTheSlotOfTheirLanguage()
	{
		// Spanish (4) keeps its restart prompt, French (3) gets the French one; where no translation
		// is known (the continue prompt, the German mine hint) the English text stands.
		AWE.LANG = 4;
		PadMatch();
		ChangeInGameUI ui = UnityEngine.Object.FindObjectOfType<ChangeInGameUI>();
		Assert.DoesNotContain("Appuyez", ui.TXTRestart.TextLANG[4]);
		for (int l = 2; l < 6; l++) Assert.Equal(ui.TIG.TapAnywhere.TextLANG[1], ui.TIG.TapAnywhere.TextLANG[l]);
		Assert.Equal(AWE_trueGlobal.TranerSpeech[72], AWE_trueGlobal.TranerSpeech[142]);
		AWE.LANG = 3;
		PadMatch();
		Assert.StartsWith("Appuyez", UnityEngine.Object.FindObjectOfType<ChangeInGameUI>().TXTRestart.TextLANG[3]);

		// The pad map's B and Y legends, in French and Spanish.
		EngineHost.LevelLoaded = Screens.Build;
		Application.LoadLevel(2);
		EngineHost.Step(3);
		ChangeSecondUI map = UnityEngine.Object.FindObjectOfType<ChangeSecondUI>();
		Assert.Equal(new[] { "Annuler/\nRetour au menu", "Cancelar/\nVolver al menú" }, new[] { map.AWEGPT_BHint.TextLANG[3], map.AWEGPT_BHint.TextLANG[4] });
		Assert.Equal(new[] { "Menu\nsupplémentaire", "Menú adicional" }, new[] { map.AWEGPT_YHint.TextLANG[3], map.AWEGPT_YHint.TextLANG[4] });
		NoErrors();
	}

	[Fact]
	public void APadPlayerDeclinesTheExtraTimeOfferAndReachesTheResult()
	{
		AWE_trueGlobal.FreemiumOptions = true;
		GamePadModeInGame g = PadMatch();
		A_AbilProc aap = g.GPM.AAP;
		Assert.True(Stage.RunUntil(() => AWE_trueGlobal.BeginMatch, 10f));
		// Team two is given three points before the clock runs out; the extra-time offer then
		// appears.
		AWE_trueGlobal.team2_points = 3;
		AWE_trueGlobal.min = 0;
		AWE_trueGlobal.sec = 2f;
		Assert.True(Stage.RunUntil(() => aap.WinLoseExtra.isVisible, 10f));
		EngineHost.Step();
		Stick(-1, 0);
		// Left from the offer lands on WinLoseNextExtra, which declines extra time and leads to
		// the result window.
		Lit(g.GPM.tempRect, aap.WinLoseNextExtra);
		Pad("Submit");
		EngineHost.Step();
		Assert.True(Stage.RunUntil(() => aap.WinLoseWin.isVisible, 5f));
		NoErrors();
	}

	[Fact]
	public void LosingAPadInALocalMatchPausesItAndMenuEndsLocalPlay()
	{
		AWE_trueGlobal.LocalMP = true;
		EngineHost.JoystickNames = new[] { "Pad A", "Pad B" };
		GamePadModeInGame g = PadMatch();
		A_AbilProc aap = g.GPM.AAP;
		EngineHost.Step(2);
		// With two pads, both figures and team two's ability and UI objects are active, and the AI
		// is off.
		Assert.True(g.Player1.activeSelf && g.Player2.activeSelf && g.AbilProcTeam2.activeSelf && g.UI_ForTeam2.activeSelf);
		Assert.False(g.AQMAI.enabled);
		Assert.True(Stage.RunUntil(() => AWE_trueGlobal.BeginMatch, 10f));

		EngineHost.JoystickNames = new[] { "Pad A" };
		EngineHost.Step(4);
		// Four steps after a pad is lost, the match is paused and the Pause and Restart buttons
		// are disabled.
		Assert.True(AWE_trueGlobal.Pause && ChangeControllers.NoTwoControllers);
		Assert.False(aap.Pause_Pause.Enabled || aap.Pause_Restart.Enabled);
		Stick(0, 1);
		// Up then down leaves the highlight on the pause Menu button, which ends local play and
		// loads the map.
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
		// The multiplayer window is opened by hand, so the stick can reach its name button.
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
		PressBetweenFixedSteps(PlayerID.One, "QuickAbilX");	// a space, pressed between fixed steps
		Stick(1, 0);	// the glow comes back onto the key just pressed
		Stick(1, 0);
		Pad("Submit");
		Pad("Cancel");
		Hold(true, "SwitchLevelLeft");
		Pad("Submit");
		Hold(false, "SwitchLevelLeft");
		EngineHost.Step();
		// The asserted results fit this sequence of presses. Submit on key 11 adds q, and X adds
		// the space. Two pushes right reach key 12, and Submit adds w. Cancel removes that w, and
		// Submit with SwitchLevelLeft held adds W. Key 12 shows "w" again once the hold ends.
		Assert.Equal("Bobq W", kb.AWEGPT_InputField.TextLANG[AWE.LANG]);
		Assert.Equal("w", kb.AWEGPT_Letters[12].TextLANG[AWE.LANG]);

		Pad("Start");
		// Start confirms the name, closes the keyboard and reopens the multiplayer window.
		Assert.Equal("Bobq W", kb.AWEGPTB_Name.text);
		Assert.True(g.UI_multiwin.activeSelf);
		Assert.False(ChangeInGameUI.BL_Name || g.awew.isVisible);

		// A blank network name takes what is typed; opened again (empty) and left so, it keeps it.
		kb.AWEGPTB_NetName.text = "";
		// Two pushes down reach the network name button.
		Stick(0, -1);
		Stick(0, -1);
		Lit(g.GPM.tempRect, UnityEngine.Object.FindObjectOfType<ChangeInGameUI>().AWEGPB_InputBTNet);
		Pad("Submit");
		Stick(1, 0);
		Stick(1, 0);
		Pad("Submit");
		Pad("Start");
		// A network name that was blank takes the typed "a".
		Assert.Equal("a", kb.AWEGPTB_NetName.text);
		Stick(-1, 0);
		Pad("Submit");
		EngineHost.Step();
		Assert.True(ChangeInGameUI.BL_NetName && g.awew.isVisible);
		Pad("Start");
		// Reopening the keyboard and confirming with Start, without typing anything, keeps "a".
		Assert.Equal("a", kb.AWEGPTB_NetName.text);
		NoErrors();
	}
}
