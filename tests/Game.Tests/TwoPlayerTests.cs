using TeamUtility.IO;
using UnityEngine;
using Xunit;
using static TeamUtility.IO.PlayerID;

public class TwoPlayerTests : GameTest
{
	public TwoPlayerTests()
	{
		InputManager.ResetHost();
		EngineHost.FrameDeltaTime = Time.fixedDeltaTime;	// one FixedUpdate a frame: a pad press reaches FixedUpdate readers
		EngineHost.JoystickNames = new[] { "Pad A", "Pad B" };
		AWE_trueGlobal.GamePadMode = true;
	}

	// The highlight takes the button's place and offset.
	static void Lit(AWE_guiProc_image rect, AWE_guiProc_button b)
	{
		Assert.Equal(new[] { b.alignHorizontal, b.alignVertical, b.YPercentOffset }, new[] { rect.alignHorizontal, rect.alignVertical, rect.YPercentOffset });
	}

	// Player two pushes the stick toward a button, a step at a time, until the highlight is on it.
	static void Reach(GamePadModePlayer2 p2, AWE_guiProc_button b)
	{
		Reach(Two, p2.tempRect, b);
	}

	static void Reach(PlayerID p, AWE_guiProc_image rect, AWE_guiProc_button b)
	{
		for (int i = 0; i < 12 && rect.transform.position != b.transform.position; i++)
		{
			Vector3 d = b.transform.position - rect.transform.position;
			if (Mathf.Abs(d.x) > Mathf.Abs(d.y)) Stick(p, Mathf.Sign(d.x)); else Stick(p, 0, Mathf.Sign(d.y));
		}
		Lit(rect, b);
	}

	// The pad menu with both modes unlocked; player one takes Play, Multiplayer, Local and a rule,
	// and the two pad icons come up for choosing sides.
	static GamePadMode Sides()
	{
		Application.LoadLevel(1);
		EngineHost.Step();
		Stage.Core(); AWE.LOAD_PROFILE();
		AWE_trueGlobal.LevelsGRID[4] = 2;
		AWE_trueGlobal.LevelsGRID[9] = 7;
		Screens.Pads();
		GamePadMode g = Screens.PadMenu();
		ChangeMainUI cm = g.GetComponent<ChangeMainUI>();
		EngineHost.Step(3);
		Pad(One, "Start");
		Stick(One, 1);
		Lit(g.tempRect, g.AWEGPB_NewMulti);
		Pad(One, "Submit");
		EngineHost.Step(3);
		Stick(One, -1);
		Lit(g.tempRect, g.AWEGPB_FakeLocalMulti);
		Pad(One, "Submit");
		EngineHost.Step(3);
		Stick(One, 0, -1);
		Lit(g.tempRect, cm.AWEGPB_MatchMode[1]);
		Pad(One, "Submit");
		EngineHost.Step(3);
		Assert.Equal(1, AWE_trueGlobal.GameModeType);
		Assert.True(ChangeMainUI.BL_ChooseYourDestiny && cm.AWEG_GamePadP1.Visible && cm.AWEG_GamePadP2.Visible);
		return g;
	}

	[Fact]
	public void J31_PadsChooseOppositeSidesAndStartALocalQuickMatch()
	{
		GamePadMode g = Sides();
		ChangeMainUI cm = g.GetComponent<ChangeMainUI>();
		Stick(One, 1);
		Stick(Two, -1);
		Assert.Equal(new[] { 0.7f, -0.7f }, new[] { g.AWEGPI_GamePadP1.alignHorizontal, g.AWEGPI_GamePadP2.alignHorizontal });
		Assert.Equal(new[] { Color.blue, Color.red }, new[] { cm.AWEG_GamePadP1.OriginalColor, cm.AWEG_GamePadP2.OriginalColor });
		EngineHost.LevelLoaded = Screens.Build;
		Pad(One, "Submit");
		Assert.True(AWE_trueGlobal.LocalMP);
		Assert.Equal(new[] { 2, 1 }, new[] { Application.loadedLevel, AWE_trueGlobal.MapMenuMode });
		EngineHost.Step(3);
		// Player one took the right side: the two pads swap players, in the lobby too.
		Assert.Equal(new[] { "IM2", "IM1" }, new[] { InputManager.GetInputConfiguration(One).name, InputManager.GetInputConfiguration(Two).name });
		NoErrors();
	}

	[Fact]
	public void SidesMustDifferBeforeStartBeginsTheMatch()
	{
		GamePadMode g = Sides();
		Stick(One, -1);
		Pad(One, "Start");
		Assert.False(AWE_trueGlobal.LocalMP);
		Stick(Two, -1);
		Assert.Equal(0f, g.AWEGPI_GamePadP2.alignHorizontal);
		Stick(Two, 1);
		Assert.Equal(0.7f, g.AWEGPI_GamePadP2.alignHorizontal);
		Pad(One, "Start");
		Assert.True(AWE_trueGlobal.LocalMP);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(new[] { "IM1", "IM2" }, new[] { InputManager.GetInputConfiguration(One).name, InputManager.GetInputConfiguration(Two).name });
		NoErrors();
	}

	// The two-player map as the side choice leaves it; the profile was read at the splash.
	static ChangeSecondUI Lobby()
	{
		Stage.Core();
		AWE_trueGlobal.CountrySelectedTeam1 = 3;
		AWE_trueGlobal.ProfileOpenedAbilities[1] = true;
		AWE_trueGlobal.LocalMP = true;
		AWE_trueGlobal.MapMenuMode = 1;
		EngineHost.LevelLoaded = Screens.Build;
		Application.LoadLevel(2);
		EngineHost.Step();
		EngineHost.LevelLoaded = null;
		EngineHost.Step(15);
		return UnityEngine.Object.FindObjectOfType<ChangeSecondUI>();
	}

	[Fact]
	public void J32_SecondPlayerPicksAbilitiesAndTeamInTheLobbyAndBothReadyStartTheMatch()
	{
		ChangeSecondUI ui = Lobby();
		AbilsWindow2 list = ui.AWEW_abilwin2.GetComponent<AbilsWindow2>();
		Assert.Equal(new[] { 4, 4 }, new[] { AWE_trueGlobal.CurrentAbilPoints, AWE_trueGlobal.CurrentAbilPoints2 });

		// Player one's A opens his ability list; player two's opens with it.
		Pad(One, "Submit");
		EngineHost.Step(2);
		Assert.True(ui.AMM.Win_AbilList.isVisible && ui.AWEW_abilwin2.isVisible);
		// Player one's A on an entry of his list picks it, as a tap would.
		Reach(One, ui.GPM.tempRect, ui.AMM.Win_AbilList.GetComponent<AbilsWindow>().AbilsListButtons[1]);
		Pad(One, "Submit");
		Assert.Equal(new[] { 1, 3 }, new[] { AWE_trueGlobal.SelectedAbilsType7[0], AWE_trueGlobal.CurrentAbilPoints });
		Reach(ui.GPMP2, list.AbilsListButtons[0]);
		for (int i = 0; i < 4; i++) Pad(Two, "Submit");
		Assert.Equal(new[] { 0, 25 }, new[] { AWE_trueGlobal.SelectedAbilsType27[0], AWE_trueGlobal.SelectedAbilsType27[1] });
		Assert.Equal(40, AWE_trueGlobal.SelectedAbilsCount27[0]);
		Assert.Equal(0, AWE_trueGlobal.CurrentAbilPoints2);
		Reach(ui.GPMP2, list.Close);
		Pad(Two, "Submit");
		EngineHost.Step(2);
		Assert.False(ui.AMM.Win_AbilList.isVisible || ui.AWEW_abilwin2.isVisible);

		// Player one's Y opens both wardrobes; player two takes a flag; player one's B closes both.
		Pad(One, "QuickAbilY");
		Assert.True(ui.AMM.Garderobe.isVisible && ui.AWEW_garderob2.isVisible);
		Reach(ui.GPMP2, ui.AWEW_garderob2.transform.GetChild(9).GetComponent<AWE_guiProc_button>());
		Pad(Two, "Submit");
		Assert.Equal(new[] { 3, 6 }, new[] { AWE_trueGlobal.CountrySelectedTeam1, AWE_trueGlobal.CountrySelectedTeam2 });
		Assert.Equal(6, PlayerPrefs.GetInt("Flag"));
		// Player one's glow sits on the item it lights, though his wardrobe lays its items out lower.
		AWE_guiProc_button item = ui.AMM.Garderobe.transform.GetChild(13).GetComponent<AWE_guiProc_button>();
		Reach(One, ui.GPM.tempRect, item);
		Assert.Equal(item.transform.position, ui.GPM.tempRect.transform.position);
		Pad(One, "Cancel");
		EngineHost.Step(2);
		Assert.False(ui.AMM.Garderobe.isVisible || ui.AWEW_garderob2.isVisible);

		// Player one fills the rest of his loadout at random; both press Start.
		Reach(One, ui.GPM.tempRect, ui.GPM.AP.RandomAbils);
		Pad(One, "Submit");
		Assert.Equal(0, AWE_trueGlobal.CurrentAbilPoints);
		Pad(Two, "Start");
		Pad(One, "Start");
		EngineHost.Step(2);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(new[] { 40, 0 }, new[] { AWE_trueGlobal.SelectedAbilsCountSaveOnStart27[0], AWE_trueGlobal.SelectedAbilsCountSaveOnStart27[1] });
		NoErrors();
	}

	[Fact]
	public void ReadyNeedsNoPointsLeftAndCancelTakesItBack()
	{
		ChangeSecondUI ui = Lobby();
		Pad(One, "Start");
		Pad(Two, "Start");
		Assert.False(ChangeSecondUI.BL_FirstPlayerReady || ChangeSecondUI.BL_SecondPlayerReady);
		Assert.Equal("Использованы не все очки умений", ui.AWEGPT_HintPlayer1.TextLANG[0]);
		Assert.Equal("Использованы не все очки умений", ui.AWEGPT_HintPlayer2.TextLANG[0]);

		AWE_trueGlobal.CurrentAbilPoints = AWE_trueGlobal.CurrentAbilPoints2 = 0;
		Pad(One, "Start");
		Assert.True(ChangeSecondUI.BL_FirstPlayerReady && ui.BGPlayer1Ready.Visible);
		Assert.False(ui.AMM.ExitButton.Enabled);
		Pad(One, "Cancel");
		Assert.False(ChangeSecondUI.BL_FirstPlayerReady);
		Assert.True(ui.AMM.ExitButton.Enabled);
		Pad(Two, "Start");
		Assert.True(ChangeSecondUI.BL_SecondPlayerReady && ui.BGPlayer2Ready.Visible);
		Pad(Two, "Start");
		Assert.False(ChangeSecondUI.BL_SecondPlayerReady);
		Assert.Equal(2, Application.loadedLevel);

		// Above the fixed step rate a press that goes down between fixed steps still counts.
		PressBetweenFixedSteps(One, "Start");
		Assert.True(ChangeSecondUI.BL_FirstPlayerReady);
		PressBetweenFixedSteps(One, "Cancel");
		Assert.False(ChangeSecondUI.BL_FirstPlayerReady);
		PressBetweenFixedSteps(Two, "Start");
		Assert.True(ChangeSecondUI.BL_SecondPlayerReady);
		PressBetweenFixedSteps(Two, "Cancel");
		Assert.False(ChangeSecondUI.BL_SecondPlayerReady);
		NoErrors();
	}

	[Fact]
	public void SecondPlayersPickHintsFollowHisOwnPoints()
	{
		ChangeSecondUI ui = Lobby();
		AbilsWindow2 list = ui.AWEW_abilwin2.GetComponent<AbilsWindow2>();
		Pad(One, "Submit");
		EngineHost.Step(2);
		Reach(ui.GPMP2, list.AbilsListButtons[0]);
		Pad(Two, "Submit");
		// His one open slot is taken and he has points: no free slot.
		Reach(ui.GPMP2, list.AbilsListButtons[1]);
		Pad(Two, "Submit");
		EngineHost.Step();
		Assert.Equal("Нет свободных слотов", ui.AWEGPT_HintPlayer2.TextLANG[0]);
		Reach(ui.GPMP2, list.AbilsListButtons[0]);
		for (int i = 0; i < 4; i++) Pad(Two, "Submit");
		EngineHost.Step();
		Assert.Equal("Очки умений израсходованы", ui.AWEGPT_HintPlayer2.TextLANG[0]);
		// Out of points, a full slot row gives no slot hint, though player one still has points.
		Reach(ui.GPMP2, list.AbilsListButtons[1]);
		Pad(Two, "Submit");
		EngineHost.Step();
		Assert.Equal("Очки умений израсходованы", ui.AWEGPT_HintPlayer2.TextLANG[0]);
		Assert.Equal(4, AWE_trueGlobal.CurrentAbilPoints);

		// Nothing lies left of his first column: after that failed search Submit presses the
		// button still highlighted.
		Reach(ui.GPMP2, list.AbilsListButtons[0]);
		Stick(Two, -1);
		Lit(ui.GPMP2.tempRect, list.AbilsListButtons[0]);
		InputManager.SetHostButton(Two, "Submit", true);
		EngineHost.Step();
		Assert.Same(list.AbilsListButtons[0], Assert.Single(AWE.UI_btn_list, b => b.Action));
		NoErrors();
	}

	// A local match as the lobby leaves it: player two has mines (30), slow motion (10), a shield and a
	// speed-up, and chose no country; or the second slot holds another ability, and goal 2 stands at x gate2.
	static A_AbilProc2 Match(int mines = 30, int second = 6, float gate2 = 1.5f)
	{
		Stage.Core();
		AWE_trueGlobal.LocalMP = true;
		AWE_trueGlobal.MapMenuMode = 1;
		AWE_trueGlobal.CountrySelectedTeam1 = 3;
		AWE_trueGlobal.SelectedAbilsType27 = new[] { 0, second, 1, 2, 25, 26, 26 };
		AWE_trueGlobal.SelectedAbilsCountSaveOnStart27 = new[] { mines, 10, 1, 1, 0, 0, 0 };
		EngineHost.LevelLoaded = Screens.Build;
		Application.LoadLevel(3);
		EngineHost.Step();
		GameObject.Find("Gate1").transform.position = new Vector3(-gate2, 0f, 0f);
		GameObject.Find("Gate2").transform.position = new Vector3(gate2, 0f, 0f);
		Assert.True(Stage.RunUntil(() => AWE_trueGlobal.BeginMatch, 10f));
		EngineHost.Step(3);
		return UnityEngine.Object.FindObjectOfType<A_AbilProc2>();
	}

	// Player two's A places the current ability where his figure stands.
	static void Fire()
	{
		InputManager.SetHostButton(Two, "Fire", true);
		EngineHost.Step();
		Vector3 at = GameObject.Find("Player2").transform.position;
		Assert.Equal(new Vector3(at.x, 0f, at.z), PlaneIntersect.Cursor3D);
		InputManager.SetHostButton(Two, "Fire", false);
		EngineHost.Step();
	}

	[Fact]
	public void J33_SecondPadMovesSwitchesAndFiresPlayerTwosAbilities()
	{
		A_AbilProc2 a = Match();
		Transform p2 = GameObject.Find("Player2").transform;
		Assert.Equal(new[] { 30, 10 }, new[] { AWE_trueGlobal.SelectedAbilsCount27[0], AWE_trueGlobal.SelectedAbilsCount27[1] });
		InputManager.SetHostAxis(Two, "HorizontalMove", 1);
		EngineHost.RunSeconds(0.4f);
		InputManager.SetHostAxis(Two, "HorizontalMove", 0);
		Assert.InRange(p2.position.x, -0.88f, -0.84f);
		Pad(Two, "SwitchAbilRight");
		Assert.Equal(1, a.currentAbilUse);
		Pad(Two, "SwitchAbilLeft");
		Assert.Equal(0, a.currentAbilUse);
		EngineHost.FrameDeltaTime = 1f / 60f;	// some frames run no physics step; no press is lost in them
		for (int i = 0; i < 6; i++) { Pad(Two, "SwitchAbilRight"); EngineHost.Step(3); }
		Assert.Equal(2, a.currentAbilUse);
		EngineHost.FrameDeltaTime = Time.fixedDeltaTime;
		Pad(Two, "SwitchAbilLeft");
		Pad(Two, "SwitchAbilLeft");
		Fire();
		Assert.Equal(29, AWE_trueGlobal.SelectedAbilsCount27[0]);

		// Holding B binds the slot on show to B; from another slot B then fires the bound one.
		InputManager.SetHostButton(Two, "QuickAbilB", true);
		EngineHost.RunSeconds(1.6f);
		InputManager.SetHostButton(Two, "QuickAbilB", false);
		Assert.Equal(0, a.quickAbilB);
		Assert.Same(a.BButton, a.AbilQuickImages[0].GetComponent<GUITexture>().texture);
		Pad(Two, "SwitchAbilRight");
		Pad(Two, "QuickAbilB");
		Assert.Equal(new[] { 28, 10 }, new[] { AWE_trueGlobal.SelectedAbilsCount27[0], AWE_trueGlobal.SelectedAbilsCount27[1] });

		// The shield and the speed-up go on the player nearest his figure.
		Pad(Two, "SwitchAbilRight");
		Fire();
		Pad(Two, "SwitchAbilRight");
		Fire();
		Assert.Equal(new[] { 0, 0 }, new[] { AWE_trueGlobal.SelectedAbilsCount27[2], AWE_trueGlobal.SelectedAbilsCount27[3] });

		// Player one's Y switches both bars between their two heights.
		FastChangeLine bars = UnityEngine.Object.FindObjectOfType<FastChangeLine>();
		Pad(One, "QuickAbilY");
		Assert.Equal(new[] { 0.093f, 0.093f }, new[] { bars.bg1.PercentHeight, bars.bg2.PercentHeight });
		Pad(One, "QuickAbilY");
		Assert.Equal(0.06f, bars.bg2.PercentHeight);

		// Team two leads as the clock runs out: the country it plays for (2, none chosen) and its flag are the winner's.
		AWE_trueGlobal.team2_points = 3;
		AWE_trueGlobal.min = 0;
		AWE_trueGlobal.sec = 2f;
		ChangeInGameUI ui = UnityEngine.Object.FindObjectOfType<ChangeInGameUI>();
		Assert.True(Stage.RunUntil(() => ui.AAP.WinLoseWin.isVisible, 10f));
		Assert.Equal(1, AWE_trueGlobal.WinLose);
		Assert.Equal("Winner: " + AWE_trueGlobal.Countries[2], ui.TXTWinTeam.GetComponent<GUIText>().text);
		Assert.Same(ui.AAP.FLAGS[2], ui.WinTeamFlag.texture);
		NoErrors();
	}

	[Fact]
	public void PlayerTwosGateSteersTheGoalOnTheCursorsHalfWithTheGoalsEitherWay()
	{
		Match(30, 17, -1.5f);
		Pad(Two, "SwitchAbilRight");
		Pad(Two, "Fire");
		GameObject.Find("Player1").transform.position = new Vector3(0.5f, 0f, 0.6f);
		EngineHost.MousePosition = Camera.main.WorldToScreenPoint(Vector3.zero);
		EngineHost.MouseButtons[0] = true;
		EngineHost.RunSeconds(0.5f);
		EngineHost.MouseButtons[0] = false;
		Assert.Equal(0.6f, GameObject.Find("Gate1").GetComponent<A_Gates>().Target, 3);
		Assert.Equal(0f, GameObject.Find("Gate2").GetComponent<A_Gates>().Target);
		NoErrors();
	}

	[Fact]
	public void PlayerTwosRefillCostsTenStarsElseOpensTheStarShopAndARestartRefills()
	{
		AWE_trueGlobal.FreemiumOptions = true;
		A_AbilProc2 a = Match(1);
		Fire();
		Assert.Equal(0, AWE_trueGlobal.SelectedAbilsCount27[0]);
		Assert.True(a.AbilAddButtons[0].GetComponent<AWE_gui>().Visible);
		Assert.Equal(AWE_trueGlobal.Star + "10", a.AbilAddLabel[0].TextLANG[AWE.LANG]);

		AWE_trueGlobal.MoneyStars = 9;
		Stage.Click(a.AbilAddButtons[0]);
		Assert.True(a.BuyMoneyStars.isVisible && AWE_trueGlobal.Pause);
		Assert.Equal(0, AWE_trueGlobal.SelectedAbilsCount27[0]);

		// He buys stars in the shop, player one's Start ends the pause, and the refill goes through.
		AWE_trueGlobal.MoneyStars = 12;
		a.BuyMoneyStars.SetVisible(false);
		Pad(One, "Pause");
		Assert.False(AWE_trueGlobal.Pause);
		Stage.Click(a.AbilAddButtons[0]);
		Assert.Equal(1, AWE_trueGlobal.SelectedAbilsCount27[0]);
		Assert.Equal(2, AWE_trueGlobal.MoneyStars);

		// A restart gives back the counts the match began with, at normal speed.
		Pad(Two, "SwitchAbilRight");
		Fire();
		Assert.Equal(9, AWE_trueGlobal.SelectedAbilsCount27[1]);
		Assert.True(A_AbilProc2.turnSlowMo > 0f);
		Pad(One, "Pause");
		Stage.Click(a.Pause_Restart);
		EngineHost.Step();
		Assert.Equal(new[] { 1, 10 }, new[] { AWE_trueGlobal.SelectedAbilsCount27[0], AWE_trueGlobal.SelectedAbilsCount27[1] });
		Assert.Equal(0f, A_AbilProc2.turnSlowMo);
		NoErrors();
	}
}
