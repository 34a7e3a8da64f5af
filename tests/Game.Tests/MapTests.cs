/*
 * Runs the map screen from a fresh or saved profile: profile creation, saving and loading, stage
 * points and planets, windows and HUD, and the Play path into the match. Saved writes a profile
 * with a given stage reached and saves it. Open loads the map in a mode, records any later level
 * load into loaded and runs 30 frames. loaded stays -1 while no level is requested, so the tests
 * read it to see whether Play, Escape or Exit left the map.
 */
using System.Text.RegularExpressions;
using HeroCraft.SDK.ForwardClasses;
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
	/// <summary>
	/// Stays -1 until the hook installed by Open records a level number.
	/// </summary>
	int loaded = -1;

	/// <summary>
	/// A saved profile from an earlier run: stages below reached won, stage reached open, a
	/// country chosen (so the wardrobe does not ask for one).
	/// </summary>
	static void Saved(int reached)
	{
		// Example: reached 4 sets stages 0 to 3 to 2 and stage 4 to 1. Stages 9, 19 and so on up
		// to 59 are set to 5, and the rest to 0.
		for (int i = 0; i < 60; i++) AWE_trueGlobal.LevelsGRID[i] = i < reached ? 2 : i == reached ? 1 : i % 10 == 9 ? 5 : 0;
		AWE_trueGlobal.PlanetsOpen[0] = true;
		AWE_trueGlobal.CountrySelectedTeam1 = 1;
		AWE_trueGlobal.ChangeMoney(1000);
		AWE_trueGlobal.ChangeMoneyStars(100);
		A_menu_map.SAVE();
	}

	A_menu_map Open(int mode = 0)
	{
		// The hook is set after LoadMap returns, so only loads during the following frames are
		// recorded.
		A_menu_map map = Screens.LoadMap(mode);
		EngineHost.LevelLoaded = l => loaded = l;
		EngineHost.Step(30);
		return map;
	}

	static GameObject Point(int i) { return GameObject.Find("A_Levelpoint" + i); }

	static bool Shown(Component c) { return c.GetComponent<AWE_gui>().Visible; }

	[Fact]
	public void J6_FreshProfileIsMadeSavedAndLoadedOncePerRun()
	{
		AWE_trueGlobal.FBLogin = true;
		A_menu_map map = Open();
		// With no saved profile the map makes one: a name of Player_ plus four digits, the
		// starting money and stars, only planet 0 open, and 4 points in both pools.
		Assert.Matches(new Regex("^Player_[0-9]{4}$"), AWE_trueGlobal.Name);
		Assert.Equal(AWE_trueGlobal.Start_Money, AWE_trueGlobal.Money);
		Assert.Equal(AWE_trueGlobal.Start_MoneyStars, AWE_trueGlobal.MoneyStars);
		Assert.Equal(new[] { true, false, false, false }, AWE_trueGlobal.PlanetsOpen);
		Assert.Equal(0, AWE_trueGlobal.PlanetSelectedInSpace);
		Assert.Equal(4, AWE_trueGlobal.CurrentAbilPoints);
		Assert.Equal(4, AWE_trueGlobal.CurrentAbilPoints2);
		Assert.Equal("1000", map.MoneyLabel.GetComponent<GUIText>().text);
		Assert.Contains("SubmitData levelsdone", HeroCraft.SDK.Core.Calls);

		// Every key in this sample must exist after the first save. Indexed keys are checked at a
		// single index each. Pla0 is 1 because planet 0 is open.
		string keys = "Firstrun Name NameRec1 NameRec2 NameRec3 Money EyeTex MoneyStr EyeTexStr Abils Flag Hat Eye winsCnt Ach_1 Ach_2 Sllt Camera Abil23 Grade5 Flg9 Hat7 Eyee12 lev59 Pla3";
		foreach (string k in keys.Split(' ')) Assert.True(PlayerPrefs.HasKey(k), k);
		Assert.Equal(1, PlayerPrefs.GetInt("Pla0"));

		// The next screen does not read the profile again.
		PlayerPrefs.SetInt("Money", 5);
		Open();
		Assert.Equal(1000, AWE_trueGlobal.Money);
		NoErrors();
	}

	[Fact]
	public void J7_StageRuleLoadoutThenPlayLoadsTheMatch()
	{
		AWE.Freemium = AWE_trueGlobal.FreemiumOptions = true;
		Saved(4);
		A_menu_map map = Open();
		A_MapPoints points = Object.FindObjectOfType<A_MapPoints>();
		AbilsPanel panel = map.Win_AbilDownPanel.GetComponent<AbilsPanel>();
		// Saved(4) leaves point 4 selected. Point 0 shows states[2], point 4 shows states[1], and
		// points 5 and 9 cannot be pressed.
		Assert.Equal(4, A_MapPoints.PointSelected);
		Assert.Same(points.states[2], Point(0).transform.GetChild(0).GetComponent<GUITexture>().texture);
		Assert.Same(points.states[1], Point(4).transform.GetChild(0).GetComponent<GUITexture>().texture);
		Assert.False(Point(5).transform.GetChild(0).GetComponent<AWE_guiProc_button>().Enabled);
		Assert.False(Point(9).transform.GetChild(0).GetComponent<AWE_guiProc_button>().Enabled);
		Assert.Equal(1f, (Point(4).transform.position - map.Planets[0].transform.position).y, 2);
		Assert.True(Shown(Point(4).transform.GetChild(0)));

		// The rule and the enemy's shown abilities come from the stage's rows in
		// TournamentTypeTime and AITournamentAbils.
		Assert.Equal(AWE_trueGlobal.TournamentTypeTime[4][0], AWE_trueGlobal.GameModeType);
		Assert.True(map.EnemyAbils_Output.isVisible);
		Assert.Same(panel.ABIL[AWE_trueGlobal.AITournamentAbils[4][0]], map.EnAbils[0].GetComponent<GUITexture>().texture);

		Stage.Click(panel.RandomAbils);
		Assert.Equal(0, AWE_trueGlobal.CurrentAbilPoints);
		// In freemium the first Play opens the store and hides every map point without loading
		// anything. The second Play loads level 3, copies the charges into
		// SelectedAbilsCountSaveOnStart7 and logs the first launch of stage 4.
		Stage.Click(map.PlayButton);
		EngineHost.Step();
		Assert.True(map.Store.isVisible);
		Assert.All(GameObject.FindGameObjectsWithTag("MapPoint"), p => Assert.False(Shown(p.transform.GetChild(0))));
		Assert.Equal(-1, loaded);

		Stage.Click(map.PlayButton);
		EngineHost.Step();
		Assert.Equal(3, loaded);
		Assert.Equal(AWE_trueGlobal.SelectedAbilsCount7, AWE_trueGlobal.SelectedAbilsCountSaveOnStart7);
		Assert.True(AWE_trueGlobal.SelectedAbilsCount7[0] > 0);
		Assert.Contains("Level_launch Level=4", Analytics.Events);
		Assert.Equal(1, PlayerPrefs.GetInt("lev_first_launch4"));
		NoErrors();
	}

	[Fact]
	public void J8_OneWindowAtATimeHudTrainerMuteAndEscape()
	{
		AWE.Freemium = true;
		AWE_trueGlobal.LocalMP = true;
		Saved(0);
		A_menu_map map = Open();
		Assert.Equal("1000", map.MoneyLabel.GetComponent<GUIText>().text);
		Assert.Equal("100", map.StarsLabel.GetComponent<GUIText>().text);
		Assert.Same(map.ProgressBARAbilsEMPTY[4], map.AbilsBar_CUR.texture);
		Assert.Same(map.ProgressBARAbils[0], map.AbilsBar_LIM.texture);
		Assert.Equal(AWE_trueGlobal.TranerSpeech[20 + AWE.LANG * 70], map.Trener_text.GetComponent<GUIText>().text);
		Assert.True(Shown(map.Trener));
		Assert.False(map.SocialFB.isVisible);

		// Each window replaces the one before it: wardrobe, then store, then achievements. Each
		// logs its event in that order.
		Stage.Click(map.callgarder);
		Assert.True(map.Garderobe.isVisible);
		Stage.Click(map.callstore);
		Assert.True(map.Store.isVisible);
		Assert.False(map.Garderobe.isVisible);
		Stage.Click(map.callachive);
		EngineHost.Step();
		Assert.True(map.AchiveWindow.isVisible);
		Assert.False(map.Store.isVisible);
		Assert.Equal(new[] { "Store_custom From=campaing", "Store_skills From=campaing", "Achievements From=campaing" }, Analytics.Events);
		Assert.False(map.Trener_text.gameObject.activeSelf);

		// The mute button toggles the volume between 0 and 1.
		Stage.Click(map.MusicMute);
		Assert.Equal(0f, AWE.Volume);
		Stage.Click(map.MusicMute);
		Assert.Equal(1f, AWE.Volume);

		Stage.Click(map.Win_AbilDownPanel.GetComponent<AbilsPanel>().RandomAbils);
		EngineHost.Step();
		Assert.Same(map.ProgressBARAbils[4], map.AbilsBar_LIM.texture);
		// A set TrenerOverlay shows that trainer line on the next frame and is reset to -1.
		A_menu_map.TrenerOverlay = 52;
		EngineHost.Step();
		Assert.Equal(AWE_trueGlobal.TranerSpeech[52 + AWE.LANG * 70], map.Trener_text.GetComponent<GUIText>().text);
		Assert.Equal(-1, A_menu_map.TrenerOverlay);

		// With the achievements window open, the first Escape loads nothing. After the
		// achievements button is clicked again, Escape loads level 1 and clears LocalMP.
		Stage.Press(KeyCode.Escape);
		Assert.Equal(-1, loaded);
		Stage.Click(map.callachive);
		Stage.Press(KeyCode.Escape);
		Assert.Equal(1, loaded);
		Assert.False(AWE_trueGlobal.LocalMP);
		NoErrors();
	}

	[Fact]
	public void SaveThenLoadRoundTripsTheProfile()
	{
		// Each field that Profile joins is moved off its fresh value, saved, cleared and loaded
		// back. The joined strings must match, MoneyCrypt and MoneyCryptStars included.
		AWE_trueGlobal.FreemiumOptions = true;
		AWE_trueGlobal.Name = "Coach";
		AWE_trueGlobal.ChangeMoney(1234);
		AWE_trueGlobal.ChangeMoneyStars(56);
		AWE_trueGlobal.OpenedAbilPoints = 5;
		AWE_trueGlobal.CountrySelectedTeam1 = 7;
		AWE_trueGlobal.hatSelectedTeam1 = 2;
		AWE_trueGlobal.eyeSelectedTeam1 = 3;
		AWE_trueGlobal.WinsCounter = 9;
		AWE_trueGlobal.Ach_Victories = 4;
		AWE_trueGlobal.Ach_WebWins = 2;
		AWE_trueGlobal.ProfileOpenedAbilities[5] = true;
		AWE_trueGlobal.SlotsOpened = 3;
		AWE_trueGlobal.GradesCur[2] = 1;
		AWE_trueGlobal.HatStore[6] = true;
		AWE_trueGlobal.EyeStore[9] = true;
		AWE_trueGlobal.LevelsGRID[0] = 3;
		AWE_trueGlobal.LevelsGRID[30] = 1;
		AWE_trueGlobal.PlanetsOpen[0] = AWE_trueGlobal.PlanetsOpen[1] = true;
		AWE_trueGlobal.FixedCamera = true;
		A_menu_map.SAVE();
		// This pref is written separately from SAVE and must come back in LevelsFirstLaunch[3].
		AWE.SAVE_int("lev_first_launch3", 1);
		string saved = Profile();

		AWE_trueGlobal.Name = "";
		// ChangeMoney with the negated sums takes both balances back down, so they can only match
		// again if LOAD restores them.
		AWE_trueGlobal.ChangeMoney(-1234);
		AWE_trueGlobal.ChangeMoneyStars(-56);
		AWE_trueGlobal.OpenedAbilPoints = AWE_trueGlobal.SlotsOpened = AWE_trueGlobal.GradesCur[2] = AWE_trueGlobal.LevelsGRID[0] = AWE_trueGlobal.LevelsGRID[30] = 0;
		AWE_trueGlobal.CountrySelectedTeam1 = AWE_trueGlobal.hatSelectedTeam1 = AWE_trueGlobal.eyeSelectedTeam1 = -1;
		AWE_trueGlobal.WinsCounter = AWE_trueGlobal.Ach_Victories = AWE_trueGlobal.Ach_WebWins = 0;
		AWE_trueGlobal.ProfileOpenedAbilities[5] = AWE_trueGlobal.HatStore[6] = AWE_trueGlobal.EyeStore[9] = AWE_trueGlobal.PlanetsOpen[1] = AWE_trueGlobal.FixedCamera = false;
		A_menu_map.LOAD();
		Assert.Equal(saved, Profile());
		Assert.Equal(1, AWE_trueGlobal.LevelsFirstLaunch[3]);
	}

	static string Profile()
	{
		return string.Join(" ", AWE_trueGlobal.Name, AWE_trueGlobal.Money, AWE_trueGlobal.MoneyCrypt, AWE_trueGlobal.MoneyStars, AWE_trueGlobal.MoneyCryptStars,
			AWE_trueGlobal.OpenedAbilPoints, AWE_trueGlobal.CountrySelectedTeam1, AWE_trueGlobal.hatSelectedTeam1, AWE_trueGlobal.eyeSelectedTeam1,
			AWE_trueGlobal.WinsCounter, AWE_trueGlobal.Ach_Victories, AWE_trueGlobal.Ach_WebWins, AWE_trueGlobal.SlotsOpened, AWE_trueGlobal.FixedCamera,
			string.Join(",", AWE_trueGlobal.ProfileOpenedAbilities), string.Join(",", AWE_trueGlobal.GradesCur), string.Join(",", AWE_trueGlobal.HatStore),
			string.Join(",", AWE_trueGlobal.EyeStore), string.Join(",", AWE_trueGlobal.LevelsGRID), string.Join(",", AWE_trueGlobal.PlanetsOpen));
	}

	[Fact]
	public void WardrobePricesAreScaledOncePerRun()
	{
		Saved(1);
		Open();
		// After the first open, hat 0 costs 200, flag 0 costs 500 and hat 5 costs -80. A second
		// open leaves all three unchanged.
		Assert.Equal(200, AWE_trueGlobal.HatsCost[0]);
		Assert.Equal(500, AWE_trueGlobal.FlagsCostFreemium[0]);
		Assert.Equal(-80, AWE_trueGlobal.HatsCost[5]);
		Open();
		Assert.Equal(200, AWE_trueGlobal.HatsCost[0]);
		Assert.Equal(500, AWE_trueGlobal.FlagsCostFreemium[0]);
		Assert.Equal(-80, AWE_trueGlobal.HatsCost[5]);
		NoErrors();
	}

	[Fact]
	public void ClosedPlanetShowsTheLockAndBlocksPlay()
	{
		Saved(7);
		A_menu_map map = Open();
		PlanetRotor rotor = Object.FindObjectOfType<PlanetRotor>();
		Assert.True(map.PlanetRotationBlock.isVisible);
		Assert.False(Shown(map.planet_Locker));

		// Next moves to planet 1 and point 30, which is closed. The lock shows, the task hides,
		// and Play with a full loadout loads nothing.
		Stage.Click(rotor.PlanetNext);
		EngineHost.Step(5);
		Assert.Equal(1, AWE_trueGlobal.PlanetSelectedInSpace);
		Assert.Equal(30, A_MapPoints.PointSelected);
		Assert.True(Shown(map.planet_Locker));
		Assert.False(Shown(map.LevelTask));
		Stage.Click(map.Win_AbilDownPanel.GetComponent<AbilsPanel>().RandomAbils);
		Stage.Click(map.PlayButton);
		EngineHost.Step(5);
		Assert.Equal(-1, loaded);

		// Prev returns to planet 0 with point 7 selected again, and Exit loads level 1.
		Stage.Click(rotor.PlanetPrev);
		EngineHost.Step(5);
		Assert.Equal(0, AWE_trueGlobal.PlanetSelectedInSpace);
		Assert.Equal(7, A_MapPoints.PointSelected);
		Assert.False(Shown(map.planet_Locker));
		Stage.Click(map.ExitButton);
		Assert.Equal(1, loaded);
		NoErrors();
	}

	[Fact]
	public void PointsLeftAskFirstAndYesSpendsThemOnThePicks()
	{
		Saved(1);
		A_menu_map map = Open();
		// Stage 15 counts as won: the map grants achievement 13 and its point.
		AWE_trueGlobal.LevelsGRID[14] = 2;
		AbilsWindow list = map.Win_AbilList.GetComponent<AbilsWindow>();
		// With the granted point there are 5, and one pick of 10 charges leaves 4.
		Stage.Click(map.Win_AbilDownPanel.GetComponent<AbilsPanel>().AbilBtn[0]);
		Stage.Click(list.AbilsListButtons[0]);
		Stage.Click(list.Close);
		Assert.Equal(4, AWE_trueGlobal.CurrentAbilPoints);

		EngineHost.Step();
		// Play with points left asks first. No closes the question. Yes spends the other 4 points
		// on the picked ability, giving 50 charges in slot 0 at 10 per point, and loads level 3.
		Stage.Click(map.PlayButton);
		Assert.True(map.NotAllAbilsUsedWin.isVisible);
		Stage.Click(map.Ab_Used_No);
		Assert.False(map.NotAllAbilsUsedWin.isVisible);
		Stage.Click(map.PlayButton);
		Stage.Click(map.Ab_Used_Yes);
		EngineHost.Step();
		Assert.Equal(3, loaded);
		Assert.Equal(0, AWE_trueGlobal.CurrentAbilPoints);
		Assert.Equal(new[] { 50, 0, 0, 0, 0, 0, 0 }, AWE_trueGlobal.SelectedAbilsCountSaveOnStart7);
		NoErrors();
	}

	[Fact]
	public void RuleButtonsOfQuickPlaySetTheRule()
	{
		Saved(5);
		// Mode 1 opens the rule selection. GameMode_4 sets rule 3 and checks child 3, and child 0
		// stays unchecked.
		Open(1);
		AWE_window modes = GameObject.Find("UI_ModeSelect").GetComponent<AWE_window>();
		Assert.True(modes.isVisible);
		Stage.Click(GameObject.Find("GameMode_4").GetComponent<AWE_guiProc_button>());
		Assert.Equal(3, AWE_trueGlobal.GameModeType);
		Assert.True(modes.transform.GetChild(3).GetComponent<AWE_guiProc_button>().State);
		Assert.False(modes.transform.GetChild(0).GetComponent<AWE_guiProc_button>().State);
		NoErrors();
	}
}
