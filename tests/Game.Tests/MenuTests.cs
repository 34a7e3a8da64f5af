/*
 * Drives the main menu, credits, options, achievements and freemium unlock through a simulated
 * engine host, then checks UI state, saved PlayerPrefs, statics and analytics events. Menu loads
 * level 1 and returns the live A_MainMenuProc. Freemium seeds the used-match count before that
 * load and forces the freemium flags after it. Restart carries the persistent data files over a
 * freshly built fixture, so a following Menu or LoadMap reads them back as a new run would. Tests
 * feed input through Stage and EngineHost, and every test ends with NoErrors.
 */
using System.Collections.Generic;
using System.IO;
using HeroCraft.SDK.ForwardClasses;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// The game loads the main menu; its first frame sets the SDK up from the shipped properties.
	/// The map is not built: these tests stop where the menu asks for it.
	/// </summary>
	static A_MainMenuProc Menu()
	{
		Stage.Add<BuildMenu>("BuildMenu");
		// The hook stays in place for later loads too, so coming back from the credits (level 4)
		// to level 1 builds the menu again, while a load of level 2 only changes
		// Application.loadedLevel.
		EngineHost.LevelLoaded = level => { if (level != 2) Screens.Build(level); };
		Application.LoadLevel(1);
		EngineHost.Step(2);
		return Object.FindObjectOfType<A_MainMenuProc>();
	}

	/// <summary>
	/// The menu of the freemium build with the free online matches used so far.
	/// </summary>
	static A_MainMenuProc Freemium(int played)
	{
		// Written before Menu so that the value is already in PlayerPrefs when the menu's first
		// frame reads it.
		PlayerPrefs.SetInt("N69J6TLR", played);
		A_MainMenuProc m = Menu();
		// Set after Menu, so these values replace whatever the menu's setup assigned to the two
		// flags.
		AWE.Freemium = AWE_trueGlobal.FreemiumOptions = true;
		return m;
	}

	/// <summary>
	/// A new run of the game: engine and statics afresh as GameTest makes them, the saved
	/// PlayerPrefs kept and read again.
	/// </summary>
	static void Restart()
	{
		string dir = EngineHost.PersistentDataPath;
		Dictionary<string, byte[]> saved = new Dictionary<string, byte[]>();
		// Only top-level files are copied, because GetFiles is not recursive here.
		foreach (string f in Directory.GetFiles(dir)) saved[f] = File.ReadAllBytes(f);
		new MenuTests();
		// Each file goes back to its full old path, and the host is then pointed at that
		// directory, so the new run reads the same saved data.
		foreach (KeyValuePair<string, byte[]> f in saved) File.WriteAllBytes(f.Key, f.Value);
		EngineHost.PersistentDataPath = dir;
	}

	static string Shown(Component c)
	{
		return c.GetComponent<GUIText>().text;
	}

	[Fact]
	public void J4_PlayShowsTheModesThenBackExitAndTheCampaign()
	{
		A_MainMenuProc m = Menu();
		Material tv = GameObject.Find("TV").GetComponent<Renderer>().material;
		Assert.Equal(0f, tv.mainTextureOffset.x);

		Stage.Click(m.Play);
		Assert.True(A_MainMenuProc.PlayChosemode && m.ModeSelection.isVisible && m.BackButton.GetComponent<AWE_gui>().Visible);
		Assert.False(m.LogoAndPlay.isVisible || m.ExitButton.GetComponent<AWE_gui>().Visible);
		// RunUntil returns false if the offset has not passed 0.49 within two seconds.
		Assert.True(Stage.RunUntil(() => tv.mainTextureOffset.x > 0.49f, 2f));
		EngineHost.RunSeconds(1f);
		// With precision 2 both values are rounded to two decimals, 0.0178 to 0.02, so any camera
		// x from 0.015 up to 0.025 passes.
		Assert.Equal(0.0178f, CameraAlign.CamCoord.x, 2);

		// The first Escape backs out of mode selection to the logo; only the second Escape opens
		// the exit dialog.
		Stage.Press(KeyCode.Escape);
		Assert.False(A_MainMenuProc.PlayChosemode || m.ModeSelection.isVisible || m.ExitWindow.isVisible);
		Assert.True(m.LogoAndPlay.isVisible);
		Stage.Press(KeyCode.Escape);
		Assert.True(m.ExitWindow.isVisible);
		Stage.Click(m.ExitNo);
		Assert.False(m.ExitWindow.isVisible);
		Stage.Click(m.ExitButton);
		Stage.Click(m.ExitYes);
		// The host only records the quit request, so the test can go on to use the menu
		// afterwards.
		Assert.True(EngineHost.QuitRequested);

		Stage.Click(m.Play);
		Stage.Click(m.PlayTournament);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(0, AWE_trueGlobal.MapMenuMode);
		Assert.Equal(10, AWE_trueGlobal.RunCount);
		NoErrors();
	}

	[Fact]
	public void J4_CreditsScrollAndReturnOnATapEscapeOrTheirEnd()
	{
		A_MainMenuProc m = Menu();
		Stage.Click(m.OptionsButton);
		Stage.Click(m.Credits);
		Assert.Equal(4, Application.loadedLevel);
		Assert.Contains("About", Analytics.Events);
		// The first child of the AWE_cast object holds the line that starts as the "Credits"
		// heading.
		AWE_guiProcText line = Object.FindObjectOfType<AWE_cast>().transform.GetChild(0).GetComponent<AWE_guiProcText>();
		Assert.Equal("Credits", Shown(line));
		float y = line.alignVertical;
		EngineHost.RunSeconds(1f);
		// The lines scroll upward by 0.25 of alignment per second.
		Assert.Equal(y + 0.25f, line.alignVertical, 2);
		// The lines still under the screen keep their credits in order.
		Assert.Equal("Game design", Shown(line.transform.parent.GetChild(2)));

		EngineHost.MousePosition = new Vector3(640f, 300f);
		EngineHost.MouseButtons[0] = true;
		EngineHost.Step();
		y = line.alignVertical;
		// Mouse y grows upward, so this 144-pixel move up while held lowers the line's alignment
		// by 0.2.
		EngineHost.MousePosition = new Vector3(640f, 444f);
		EngineHost.Step();
		Assert.Equal(y - 0.2f, line.alignVertical, 2);
		EngineHost.MouseButtons[0] = false;
		EngineHost.Step();
		// Releasing after a drag keeps the credits open; only the plain tap below returns to the
		// menu.
		Assert.Equal(4, Application.loadedLevel);
		Stage.Tap(new Vector2(640f, 360f));
		Assert.Equal(1, Application.loadedLevel);

		m = Object.FindObjectOfType<A_MainMenuProc>();
		Stage.Click(m.OptionsButton);
		Stage.Click(m.Credits);
		Assert.Equal(4, Application.loadedLevel);
		EngineHost.SetKey(KeyCode.Escape, true);
		EngineHost.Step();
		EngineHost.SetKey(KeyCode.Escape, false);
		EngineHost.Step();
		Assert.Equal(1, Application.loadedLevel);
		EngineHost.Step();

		// The key leaves on its release, which the menu does not see: no exit dialog.
		m = Object.FindObjectOfType<A_MainMenuProc>();
		Assert.False(m.ExitWindow.isVisible);
		Stage.Click(m.OptionsButton);
		Stage.Click(m.Credits);
		// Kept to check that the credits ran more than 15 seconds before returning by themselves.
		float start = Time.time;
		// Dragged back once the first line has wrapped to the bottom, it takes the first credit again.
		line = Object.FindObjectOfType<AWE_cast>().transform.GetChild(0).GetComponent<AWE_guiProcText>();
		// Waits up to 12 seconds for the first line to scroll off and take another credit.
		Assert.True(Stage.RunUntil(() => Shown(line) != "Credits", 12f));
		EngineHost.MouseButtons[0] = true;
		EngineHost.Step();
		EngineHost.MousePosition += new Vector3(0f, 144f);
		EngineHost.Step();
		EngineHost.MouseButtons[0] = false;
		Assert.Equal("Credits", Shown(line));
		// With no input the credits end on their own, here within 40 seconds.
		Assert.True(Stage.RunUntil(() => Application.loadedLevel == 1, 40f));
		Assert.True(Time.time - start > 15f);
		NoErrors();
	}

	[Fact]
	public void J5_OptionsSetLanguageSoundAndScreenAndKeepThem()
	{
		A_MainMenuProc m = Menu();
		GUITexture bg = GameObject.Find("UI_BG_exitopt").GetComponent<GUITexture>();
		// Gives language 3 a known label so that switching to it shows a visible change.
		m.Restorelabel.TextLANG[3] = "Restaurer";
		Stage.Click(m.OptionsButton);
		Stage.Click(m.Lang5);
		// Language 5 swaps the exit background and button to their _It textures; switching to
		// language 3 afterwards puts the default background back.
		Assert.Same(m.ExitBG_It, bg.texture);
		Assert.Same(m.Exit_It, m.ExitButton.GetComponent<GUITexture>().texture);
		Stage.Click(m.Lang3);
		Assert.Equal(3, AWE.LANG);
		Assert.Equal(3, PlayerPrefs.GetInt("language"));
		Assert.Equal("Restaurer", Shown(m.Restorelabel));
		Assert.Equal("fr", HeroCraft.SDK.Tools.Strings.Localization);
		Assert.Same(m.ExitBG, bg.texture);

		Stage.Click(m._Opt_Mute);
		Assert.Equal(0f, AudioListener.volume);
		// Mute keeps the previous volume of 1 in WasSound, and unmuting restores it.
		Assert.Equal(1f, AWE.WasSound);
		Stage.Click(m._Opt_Mute);
		Assert.Equal(1f, AWE.Volume);
		Stage.Click(m.Vol[3]);
		Assert.Equal(0.432f, AWE.Volume, 3);
		// Only the clicked step and those below it are lit: Vol[3] is on, Vol[4] is off.
		Assert.True(m.Vol[3].State && !m.Vol[4].State);

		Stage.Click(m._Opt_Windowed);
		Assert.True(Screen.fullScreen);
		Stage.Click(m.Reso[4]);
		Assert.Equal(1920, Screen.width);
		Assert.Equal(1080, Screen.height);
		// The chosen resolution index is saved under "ResSel" and marks Reso[4] again after the
		// restart below.
		Assert.Equal(4, PlayerPrefs.GetInt("ResSel"));

		Restart();
		m = Menu();
		Assert.Equal(3, AWE.LANG);
		Assert.True(m.Reso[4].State && !m.Reso[1].State);
		NoErrors();
	}

	[Fact]
	public void J9_AStreakGrantsAnAchievementOnceAndTheWindowShowsIt()
	{
		List<bool> reported = new List<bool>();
		// Collects each bool passed to the progress callback, so the test can check it was called
		// exactly once, with false.
		AWE.ReportProgressCB = reported.Add;
		AWE_trueGlobal.Ach_Victories = 3;
		// Here every level, level 2 included, is built, unlike in Menu.
		EngineHost.LevelLoaded = Screens.Build;
		Application.LoadLevel(3);
		EngineHost.Step(5);
		Assert.Equal(AWE_trueGlobal.Start_Money + 1000, AWE_trueGlobal.Money);
		Assert.Equal(1, PlayerPrefs.GetInt("aG5"));
		Assert.Equal(1, PlayerPrefs.GetInt("aS5"));
		// Achievement 5 pays 1000 coins, is saved under both "aG5" and "aS5", and reports to the
		// callback a single time.
		Assert.Equal(new[] { false }, reported);

		Restart();
		A_menu_map map = Screens.LoadMap(0);
		Assert.True(AWE.AchivesGained[5]);
		AWE_trueGlobal.WinsCounter = 60;
		AchiveWindow a = map.AchiveWindow.GetComponent<AchiveWindow>();
		EngineHost.Step(10);
		Stage.Click(a.AchivesButton);
		Assert.True(a.AchWind.isVisible);
		Assert.Equal("60", Shown(a.Victories));
		Assert.Equal("Pro", Shown(a.Rank));
		// The tile at child index 5 shows the opened texture, while the one at index 6 does not.
		Assert.Same(a.AchiveOpened, a.transform.GetChild(5).GetComponent<GUITexture>().texture);
		Assert.NotSame(a.AchiveOpened, a.transform.GetChild(6).GetComponent<GUITexture>().texture);
		Stage.Click(a.transform.GetChild(5).GetComponent<AWE_guiProc_button>());
		Assert.Equal("Three in a row\n3 wins\nin a row", Shown(a.Describe));
		Stage.Click(a.Close);
		Assert.False(a.AchWind.isVisible);

		// The map pays achievements 13 (a point) and 9 (coins) in one frame, then 14 (a point) once
		// all others are gained; each reward is saved at once and each point is there to spend.
		for (int i = 0; i < 13; i++) AWE.AchivesGained[i] = i != 9;
		AWE_trueGlobal.LevelsGRID[14] = AWE_trueGlobal.LevelsGRID[29] = 2;
		EngineHost.Step();
		Assert.Equal(AWE_trueGlobal.Start_Money + 1000, PlayerPrefs.GetInt("Money"));
		EngineHost.Step();
		Assert.Equal(5, PlayerPrefs.GetInt("Abils"));
		// After the second step the saved "Abils" is 5 while the live point count is 6.
		Assert.Equal(6, AWE_trueGlobal.CurrentAbilPoints);
		NoErrors();
	}

	[Fact]
	public void J35_FreeMatchesCountDownAndTheBoughtUnlockIsKept()
	{
		A_MainMenuProc m = Freemium(1);
		AWE_trueGlobal.MoneyStars = 250;
		Stage.Click(m.Play);
		Assert.True(m.FREEMUL_Unlock.GetComponent<AWE_gui>().Visible);
		// One of three free matches used leaves "2"; with 250 stars the 200-star price leaves 50.
		Assert.Equal("2", Shown(m.FREEMUL_count));
		Assert.Equal("Unlock for 200*", Shown(m.FREEMUL_describePrice));
		Stage.Click(m.FREEMUL_Unlock);
		Assert.True(AWE_trueGlobal.MultiplayerUnlocked);
		Assert.Equal(50, AWE_trueGlobal.MoneyStars);
		Assert.Equal(1, PlayerPrefs.GetInt("Njj6JMU"));
		Assert.False(m.FREEMUL_Unlock.GetComponent<AWE_gui>().Visible);

		Restart();
		m = Freemium(1);
		// Both the unlock and the star balance come back from PlayerPrefs after the restart.
		Assert.True(AWE_trueGlobal.MultiplayerUnlocked);
		Assert.Equal(50, AWE_trueGlobal.MoneyStars);
		Stage.Click(m.Play);
		Assert.False(m.FREEMUL_Unlock.GetComponent<AWE_gui>().Visible);
		Stage.Click(m.PlayMulty);
		Assert.Equal(2, AWE_trueGlobal.MapMenuMode);
		Assert.Contains("Multiplayer_tap", Analytics.Events);
		NoErrors();
	}

	[Theory]
	[InlineData(1, 9, false, false, "PlayQuick", -1)]
	[InlineData(2, 6, false, false, "PlayQuick", 1)]
	[InlineData(9, 6, false, false, "PlayMulty", -1)]
	[InlineData(0, 7, false, false, "PlayMulty", 2)]
	[InlineData(0, 5, true, false, "PlayQuick", 1)]
	[InlineData(0, 5, false, true, "PlayMulty", 2)]
	public void QuickAndOnlinePlayWaitForProgress(int grid4, int grid9, bool unlockAll, bool freemiumOptions, string button, int mode)
	{
		A_MainMenuProc m = Menu();
		AWE_trueGlobal.LevelsGRID[4] = grid4;
		AWE_trueGlobal.LevelsGRID[9] = grid9;
		BuildMenu.UnlockMPQM = unlockAll;
		AWE_trueGlobal.FreemiumOptions = freemiumOptions;
		Stage.Click(m.Play);
		// Quick play is locked while LevelsGRID[4] is at most 1, online play while LevelsGRID[9]
		// is at most 6, unless UnlockMPQM is set or, for online only, FreemiumOptions; e.g. grid9
		// 6 with both flags off locks it, so that row expects -1.
		Assert.Equal(grid4 <= 1 && !unlockAll, m.LockHint_1_locker.Visible);
		Assert.Equal(grid9 <= 6 && !unlockAll && !freemiumOptions, m.LockHint_2_locker.Visible);

		// Type.GetField finds only public fields, so the button name must match a public field of
		// A_MainMenuProc.
		Stage.Click((AWE_guiProc_button)typeof(A_MainMenuProc).GetField(button).GetValue(m));
		if (mode < 0)
		{
			AWE_gui hint = button == "PlayQuick" ? m.LockHint_1 : m.LockHint_2;
			Assert.True(hint.Visible);
			Assert.Equal(1, Application.loadedLevel);
			// A locked button only shows its hint, keeps level 1 loaded and hides the hint again
			// within four seconds.
			EngineHost.RunSeconds(4f);
			Assert.False(hint.Visible);
		}
		else
		{
			Assert.Equal(2, Application.loadedLevel);
			Assert.Equal(mode, AWE_trueGlobal.MapMenuMode);
			Assert.Contains(mode == 1 ? "Quickmatch_tap" : "Multiplayer_tap", Analytics.Events);
		}
		NoErrors();
	}

	[Theory]
	[InlineData(2, true)]
	[InlineData(3, false)]
	public void TheFreeMatchLimitDisablesOnlinePlay(int played, bool opens)
	{
		A_MainMenuProc m = Freemium(played);
		Stage.Click(m.Play);
		// The free limit is three matches: 2 played shows "1" and opens online play, 3 played
		// shows "0" and disables it, so the click stays on level 1.
		Assert.Equal((3 - played).ToString(), Shown(m.FREEMUL_count));
		Assert.Equal(opens, m.PlayMulty.Enabled);
		Stage.Click(m.PlayMulty);
		Assert.Equal(opens ? 2 : 1, Application.loadedLevel);
		NoErrors();
	}

	[Theory]
	[InlineData(-200, 0, 250, true, 0, 50, "200*")]
	[InlineData(-200, 1000, 199, false, 1000, 199, "200*")]
	[InlineData(500, 600, 0, true, 100, 0, "500$")]
	[InlineData(500, 499, 1000, false, 499, 1000, "500$")]
	public void TheUnlockIsPaidInCoinsOrStarsByItsPrice(int price, int money, int stars, bool bought, int moneyAfter, int starsAfter, string shown)
	{
		A_MainMenuProc m = Freemium(0);
		AWE_trueGlobal.MultiplayerUnlockPrice = price;
		AWE_trueGlobal.Money = money;
		AWE_trueGlobal.MoneyStars = stars;
		Stage.Click(m.Play);
		// A negative price is charged in stars and shown with "*", a positive one in coins with
		// "$": -200 shows "200*", and 250 stars drop to 50.
		Assert.Equal("Unlock for " + shown, Shown(m.FREEMUL_describePrice));
		Stage.Click(m.FREEMUL_Unlock);
		Assert.Equal(bought, AWE_trueGlobal.MultiplayerUnlocked);
		Assert.Equal(bought ? 1 : 0, PlayerPrefs.GetInt("Njj6JMU"));
		// When the balance in the price's currency falls short (199 stars, or 499 coins), nothing
		// is charged, the unlock is not saved and the BuyMoneyStars window opens; the 1000 coins
		// in the star row are not used.
		Assert.Equal(!bought, m.BuyMoneyStars.isVisible);
		Assert.Equal(moneyAfter, AWE_trueGlobal.Money);
		Assert.Equal(starsAfter, AWE_trueGlobal.MoneyStars);
		NoErrors();
	}
}
