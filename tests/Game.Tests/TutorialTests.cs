/*
 * Drives the map tutorial and the in-match tutorial by touch and by gamepad. The fields map, tut,
 * aap and loaded hold the current scene's objects and are replaced by each Map or Match call, so
 * one test can chain several scenes. Map writes a campaign grid and saves it before loading the
 * map, so the map reads it back; Match sets the map mode, point and ability slots before loading
 * level 3. Say reads the trainer's line for the current language, and the Tap helpers and PadHost
 * stand in for the player's input.
 */
using System;
using TeamUtility.IO;
using UnityEngine;
using Xunit;
using G = AWE_trueGlobal;

public class TutorialTests : GameTest
{
	A_menu_map map;
	Tutorz tut;
	A_AbilProc aap;
	/// <summary>
	/// -1 means no level load has been recorded since Map installed its hook.
	/// </summary>
	int loaded = -1;

	// A touch build, as the first scene's BuildMenu leaves it.
	public TutorialTests() { GamePadMode.ChangeUI = false; }

	/// <summary>
	/// A saved campaign profile (stages before `reached` won, a country chosen), the map loaded as
	/// the menu loads it, and the tutorial the map scene carries.
	/// </summary>
	void Map(int reached, int mode = 0, int state = 1)
	{
		// Worked example: reached 2 with state 1 gives grid 2, 2, 1, 0 and so on up to slot 59.
		for (int i = 0; i < 60; i++) G.LevelsGRID[i] = i < reached ? 2 : i == reached ? state : 0;
		G.CountrySelectedTeam1 = 1;
		// Saved before the map loads so that the map's own load reads this profile.
		A_menu_map.SAVE();
		map = Screens.LoadMap(mode);
		tut = TutorialScenes.Map(map);
		// Set after the map loads, so it records only later loads, such as level 3 from the play
		// button.
		EngineHost.LevelLoaded = l => loaded = l;
		EngineHost.Step(30);
	}

	/// <summary>
	/// The match as the map loads it: rule 0, the slots as (type, charges) pairs.
	/// </summary>
	Tutorz_inGame Match(int mode, int point, params int[] slots)
	{
		// The core is added only once, so chained Match calls reuse it.
		if (UnityEngine.Object.FindObjectOfType<AWE>() == null) Stage.Core();
		G.MapMenuMode = mode;
		A_MapPoints.PointSelected = point;
		G.GameModeType = 0;
		for (int i = 0; i < 7; i++)
		{
			// Slots come as type, charge pairs, so (0, 30) gives slot 0 type 0 with 30 charges;
			// the unused slots get type 24 with 0 charges.
			G.SelectedAbilsType7[i] = 2 * i < slots.Length ? slots[2 * i] : 24;
			G.SelectedAbilsCount7[i] = G.SelectedAbilsCountSaveOnStart7[i] = 2 * i < slots.Length ? slots[2 * i + 1] : 0;
		}
		EngineHost.LevelLoaded = Screens.Build;
		Application.LoadLevel(3);
		EngineHost.Step();
		aap = UnityEngine.Object.FindObjectOfType<A_AbilProc>();
		return UnityEngine.Object.FindObjectOfType<Tutorz_inGame>();
	}

	static string Say(int n) { return G.TranerSpeech[n + AWE.LANG * 70]; }

	string MapSays() { return map.Trener_text.GetComponent<GUIText>().text; }

	static string Says(Tutorz_inGame t) { return t.Trener_text.GetComponent<GUIText>().text; }

	static bool Shown(Component c) { return c.GetComponent<AWE_gui>().Visible; }

	/// <summary>
	/// The tap lands on the point TutorialScenes.Clear returns, which counts as a tap on the map
	/// rather than on a button.
	/// </summary>
	static void Tap() { Stage.Tap(TutorialScenes.Clear()); }

	/// <summary>
	/// Pitch coordinates on the ground plane are projected to the screen through the main camera.
	/// </summary>
	static void TapPitch(float x, float z) { Stage.Tap(Camera.main.WorldToScreenPoint(new Vector3(x, 0f, z))); }

	static void PadHost()
	{
		InputManager.ResetHost();
		// A frame delta equal to the fixed step makes each Step one physics tick, so pad presses
		// land on predictable frames.
		EngineHost.FrameDeltaTime = Time.fixedDeltaTime;
		G.GamePadMode = true;
	}


	[Fact]
	public void J22_MapTutorialLeadsThroughTheFirstTwoStages()
	{
		Map(0);
		AbilsPanel panel = map.Win_AbilDownPanel.GetComponent<AbilsPanel>();
		Assert.Equal(Say(0), MapSays());
		Assert.True(tut.TapAnywhere.gameObject.activeSelf);
		Assert.False(map.PlayButton.Enabled || map.callstore.Enabled || map.callgarder.Enabled || panel.AbilBtn[0].Enabled || panel.RandomAbils.Enabled);
		// The first tap picks by chance; on the first stage every pick is the mine.
		Tap();
		Assert.Equal(0, G.SelectedAbilsType7[0]);
		// The random pick spends every point on mines, leaving 0 points.
		Assert.Equal(0, G.CurrentAbilPoints);
		EngineHost.Step(2);
		Assert.Equal(Say(54), MapSays());
		Assert.True(Shown(tut.Arrow));
		Tap();
		EngineHost.Step(2);
		Assert.Equal(Say(55), MapSays());
		Assert.True(map.PlayButton.Enabled && Shown(tut.Arrow) && Shown(tut.Shadow));
		// The arrow now sits at 0.86, the play button's position.
		Assert.Equal(0.86f, tut.Arrow.alignHorizontal);
		Assert.False(map.callstore.Enabled);
		Stage.Click(map.PlayButton);
		EngineHost.Step();
		Assert.Equal(3, loaded);

		// Stage 2 teaches the mine, then the shield with the last point (the first win opened it and
		// slot 2); the first stage cannot be picked meanwhile.
		G.SlotsOpened = 2;
		G.ProfileOpenedAbilities[1] = true;
		Map(1);
		panel = map.Win_AbilDownPanel.GetComponent<AbilsPanel>();
		AbilsWindow list = map.Win_AbilList.GetComponent<AbilsWindow>();
		Assert.False(tut.DisableFirstMission.Enabled || panel.RandomAbils.Enabled || map.PlayButton.Enabled);
		Assert.True(Shown(tut.Arrow) && Shown(tut.Shadow) && panel.AbilBtn[0].Enabled);
		Stage.Click(panel.AbilBtn[0]);
		EngineHost.Step();
		Assert.Equal(Say(58), MapSays());
		Assert.True(list.AbilsListButtons[0].Enabled);
		// The list offers only the mine, not the third ability.
		Assert.False(list.AbilsListButtons[2].Enabled);
		Stage.Click(list.AbilsListButtons[0]);
		EngineHost.Step();
		Assert.Equal(Say(59), MapSays());
		// Here a tap on a button does not count; one on the map does.
		Stage.Click(list.AbilsListButtons[0]);
		Assert.False(tut.ClickAnywhere5);
		Tap();
		Assert.True(tut.ClickAnywhere5);
		EngineHost.Step(2);
		Assert.Equal(Say(60), MapSays());
		// Two more mines go down before the shield line, Say(61), appears.
		Stage.Click(list.AbilsListButtons[0]);
		Stage.Click(list.AbilsListButtons[0]);
		EngineHost.Step();
		Assert.Equal(Say(61), MapSays());
		Stage.Click(list.AbilsListButtons[1]);
		EngineHost.Step();
		// Slot 0 holds the mine (type 0) and slot 1 the shield (type 1), and every point is spent.
		Assert.Equal(new[] { 0, 1 }, new[] { G.SelectedAbilsType7[0], G.SelectedAbilsType7[1] });
		Assert.Equal(0, G.CurrentAbilPoints);
		Assert.False(map.Win_AbilList.isVisible);
		Assert.True(map.PlayButton.Enabled);
		Assert.Equal(Say(55), MapSays());
		NoErrors();
	}

	[Fact]
	public void MapHintsShieldWhenFewPointsLeftThenAchievementsOnceThenTheNextPlanet()
	{
		// Freemium counts one point more: two left are under 3 + 1 - 2 + 1, so the shield is next.
		AWE.Freemium = true;
		Map(1);
		AbilsWindow list = map.Win_AbilList.GetComponent<AbilsWindow>();
		Stage.Click(map.Win_AbilDownPanel.GetComponent<AbilsPanel>().AbilBtn[0]);
		Stage.Click(list.AbilsListButtons[0]);
		Tap();
		EngineHost.Step();
		Stage.Click(list.AbilsListButtons[0]);
		EngineHost.Step();
		Assert.Equal(Say(61), MapSays());
		Assert.True(list.AbilsListButtons[1].Enabled);
		// After the mines only the shield stays enabled.
		Assert.False(list.AbilsListButtons[0].Enabled);
		AWE.Freemium = false;

		// At stage 6 the map hints the achievements button with Say(10).
		Map(6);
		Assert.Equal(Say(10), MapSays());
		Assert.True(Shown(tut.Arrow));
		Stage.Click(map.callachive);
		EngineHost.Step();
		Stage.Click(map.AchiveWindow.GetComponent<AchiveWindow>().Close);
		EngineHost.Step(2);
		// Once the achievements window is closed, the arrow and the line are gone.
		Assert.False(Shown(tut.Arrow));
		Assert.NotEqual(Say(10), MapSays());

		// The first cup won (state 7), the other planets still shut.
		Map(29, 0, 7);
		Assert.True(Shown(tut.Arrow));
		// The arrow points at 0.45 for the next planet.
		Assert.Equal(0.45f, tut.Arrow.alignHorizontal);
		NoErrors();
	}

	[Fact]
	public void PadSubmitStepsTheMapTutorialAndPressesNothingUntilItEnds()
	{
		PadHost();
		Map(0);
		GamePadMode gpm = Gpm(g => { g.SCMenu = true; g.AMM = map; g.AP = map.Win_AbilDownPanel.GetComponent<AbilsPanel>(); g.PR = tut.PR; g.tutorial = tut; });
		EngineHost.Step(3);
		// Pushing the stick left moves the pad selection onto the music mute button.
		Stick(PlayerID.One, -1);
		Assert.Equal(map.MusicMute.alignHorizontal, gpm.tempRect.alignHorizontal);
		// Each Submit steps the tutorial rather than pressing the selected button; the first one
		// makes the random pick, the mine.
		Pad(PlayerID.One, "Submit");
		Assert.True(tut.ClickAnywhere1);
		Assert.Equal(0, G.SelectedAbilsType7[0]);
		Pad(PlayerID.One, "Submit");
		Assert.True(tut.ClickAnywhere2);
		Assert.Equal(1f, AWE.Volume);
		// With the tutorial finished, Submit presses the selected music mute, and the volume drops
		// from 1 to 0.
		Pad(PlayerID.One, "Submit");
		Assert.Equal(0f, AWE.Volume);
		NoErrors();
	}

	[Fact]
	public void J23_FirstMatchWaitsForTwoTapsThenSlowsTimeForTheFirstAbility()
	{
		// Campaign point 0 with a single mine slot of 30 charges.
		Tutorz_inGame t = Match(0, 0, 0, 30);
		EngineHost.RunSeconds(10f);
		Assert.False(G.BeginMatch);
		// The kickoff timer is held at 0.7 while the intro waits for taps.
		Assert.Equal(0.7f, A_AbilProc.BeginWaitTimer);
		Assert.Equal(Say(65), Says(t));
		Assert.True(t.Trener.Visible && Shown(t.Arrow) && t.TapAnywhere.gameObject.activeSelf);
		// The pause hint stays hidden during the intro.
		Assert.False(UnityEngine.Object.FindObjectOfType<NewTutPause>().GO_text.activeSelf);
		Tap();
		EngineHost.Step();
		Assert.Equal(Say(66), Says(t));
		Tap();
		Assert.True(Stage.RunUntil(() => G.BeginMatch, 1f));

		// Time slows while the arrow points at the slot, and again until the mine is set.
		Assert.True(Stage.RunUntil(() => AWE.SlowMo < 0.375f, 3f));
		EngineHost.Step();
		Assert.Equal(5f, A_AbilProc.turnSlowMo);
		Assert.Equal(Say(1), Says(t));
		// The arrow sits 0.012 to the right of the slot button it points at.
		Assert.Equal(aap.AbilButtons[0].alignHorizontal + 0.012f, t.Arrow.alignHorizontal);
		Stage.Click(aap.AbilButtons[0]);
		Assert.Equal(Say(2), Says(t));
		Assert.Same(t.playerAttaching, t.Arrow.AttachedToObject);
		Assert.True(G.FixedCamera);
		// Placing the mine on the pitch uses one charge, 30 to 29, and releases the fixed camera.
		TapPitch(0.8f, -0.5f);
		EngineHost.Step();
		Assert.Equal(29, G.SelectedAbilsCount7[0]);
		Assert.False(G.FixedCamera || t.Trener.Visible || Shown(t.Arrow));
		Assert.True(Stage.RunUntil(() => AWE.SlowMo == 1f, 3f));
		NoErrors();
	}

	[Fact]
	public void LaterMatchesTeachTheShieldAndTheGuardOthersDropTheTutorial()
	{
		// Point 1 with mine and shield slots, where the shield line, Say(62), appears.
		Tutorz_inGame t = Match(0, 1, 0, 30, 1, 30);
		Assert.True(Stage.RunUntil(() => t.Trener.Visible && Says(t) == Say(62), 10f));
		Assert.Equal(aap.AbilButtons[1].alignHorizontal + 0.012f, t.Arrow.alignHorizontal);
		Stage.Click(aap.AbilButtons[1]);
		Assert.Equal(Say(64), Says(t));
		TapPitch(1.35f, 0f);
		EngineHost.Step();
		Assert.True(t.ShldSelected);

		// Point 10 teaches the guard mode after the kickoff.
		t = Match(0, 10);
		EngineHost.Step(2);
		Assert.Equal(Say(14), Says(t));
		Assert.True(Stage.RunUntil(() => G.BeginMatch, 8f));
		EngineHost.Step();
		Assert.True(Shown(t.Arrow));
		Stage.Click(aap.GuardModeButton);
		EngineHost.Step();
		Assert.True(G.Guard_team1);
		Assert.False(Shown(t.Arrow));

		// Point 2 carries no in-match tutorial.
		Match(0, 2);
		EngineHost.Step();
		Assert.Null(UnityEngine.Object.FindObjectOfType<Tutorz_inGame>());
		NoErrors();
	}

	[Fact]
	public void OutsideTheCampaignBothTutorialsRemoveThemselvesAndTheKickOffRuns()
	{
		// Map mode 1 is outside the campaign, so the map tutorial removes itself.
		Map(5, 1);
		Assert.Null(UnityEngine.Object.FindObjectOfType<Tutorz>());
		Assert.Null(Match(1, 0, 0, 30));
		Assert.Null(GameObject.Find("Trener_speech"));
		// Without the tutorial the kickoff runs on its own within 7.5 seconds.
		Assert.True(Stage.RunUntil(() => G.BeginMatch, 7.5f));
		NoErrors();
	}

	[Fact]
	public void PadKeysStepTheIntroTheStickEndsTheMoveHintPauseHidesTheHint()
	{
		PadHost();
		Tutorz_inGame t = Match(0, 0, 0, 30);
		GamePadMode gpm = Gpm(g => { g.inGame = true; g.AAP = aap; });
		// The in-game pad script is wired to this match's pause, camera, guard and restart
		// controls.
		Stage.Add<GamePadModeInGame>("GamePadModeInGame", g =>
		{
			g.GPM = gpm;
			g.TIG = t;
			g.Pause = aap.Pause_Pause;
			g.cam = aap.CameraButton;
			g.Guard = aap.GuardModeButton;
			g.Pause_Restart = aap.Pause_Restart.GetComponent<AWE_gui>();
		});
		GameObject hint = UnityEngine.Object.FindObjectOfType<NewTutPause>().GO_text;
		EngineHost.RunSeconds(6f);
		Assert.True(t.TapAnywhere.gameObject.activeSelf);
		// Each Space press stands for one intro tap.
		Stage.Press(KeyCode.Space);
		Assert.True(t.Click1);
		Stage.Press(KeyCode.Space);
		Assert.True(t.Click2);
		Assert.True(Stage.RunUntil(() => G.BeginMatch, 1f));
		EngineHost.RunSeconds(2f);
		Assert.Equal(Say(1), Says(t));
		// With a pad, the arrow attaches to the pad variant of the player marker.
		Assert.Same(t.playerAttachingGPM, t.Arrow.AttachedToObject);

		Assert.True(hint.activeSelf);
		// Pausing hides the hint, and unpausing shows it again.
		Pad(PlayerID.One, "Pause");
		Assert.True(G.Pause && aap.Pause_Pause.State);
		Assert.False(hint.activeSelf);
		Pad(PlayerID.One, "Pause");
		Assert.True(hint.activeSelf);

		// Moving the stick counts as the move the hint asks for, so the tutorial advances to
		// Say(2).
		InputManager.SetHostAxis(PlayerID.One, "HorizontalMove", 1);
		EngineHost.Step();
		Assert.Equal(Say(2), Says(t));
		NoErrors();
	}
}
