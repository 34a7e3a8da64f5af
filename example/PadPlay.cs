using System;
using TeamUtility.IO;
using UnityEngine;
using Object = UnityEngine.Object;
using static TeamUtility.IO.PlayerID;

/// <summary>
/// The start in the pad build: what pad players press on each screen, through the gamepad
/// stand-in, printing what the screen shows. With one pad: the menu's quick match, the map, a match
/// to its result and back to the map, where a second pad is plugged in and the player leaves for
/// the menu; with two: sides chosen, the two-player lobby, a local match to its result.
/// </summary>
public static partial class Screens
{
	/// <summary>
	/// Maps seen so far: the second one is the map after the one-pad match.
	/// </summary>
	static int PadMaps;

	static void PadPlay(int level)
	{
		if (level == 1) PadPlayMenu();
		if (level == 2) PadPlayMap();
		if (level == 3) PadPlayMatch();
	}

	/// <summary>
	/// Start opens the mode tiles; with one pad the quick tile and a rule, with two the multiplayer
	/// tile, the local tile, a rule, and each pad's side (player one right, player two left).
	/// </summary>
	static void PadPlayMenu()
	{
		GamePadMode gpm = Object.FindObjectOfType<GamePadMode>();
		ChangeMainUI cm = gpm.GetComponent<ChangeMainUI>();
		EngineHost.RunSeconds(1f);
		if (AWE_trueGlobal.LevelsGRID[4] <= 1)
		{
			// Quick play opens once stage 5 is won, multiplayer (local play too) with the first cup:
			// the start plays on as a player who has won both, and so has chosen his country.
			AWE_trueGlobal.LevelsGRID[4] = 2;
			AWE_trueGlobal.LevelsGRID[9] = 7;
			AWE_trueGlobal.CountrySelectedTeam1 = 8;
			Console.WriteLine("the start plays on as a returning player: stage 5 and the first cup won (quick and multiplayer play open), team " + AWE_trueGlobal.Countries[8]);
		}
		if (PadMaps == 2)
		{
			EngineHost.JoystickNames = new[] { "Pad 1", "Pad 2" };
			EngineHost.Step(2);
			Console.WriteLine("a second pad is plugged in: pads " + ChangeControllers.CountControllers + ", " + PadsHeld());
		}
		MenuShows("the pad menu shows (pads: " + ChangeControllers.CountControllers + ")");
		Pad(One, "Start");
		MenuShows("after Start it shows");
		if (ChangeControllers.CountControllers < 2)
		{
			Submit(One, gpm.tempRect, cm.AWEGPB_NewQuick);
			MenuShows("after the quick tile it shows");
		}
		else
		{
			Submit(One, gpm.tempRect, cm.AWEGPB_NewMulti);
			Submit(One, gpm.tempRect, cm.AWEGPB_FakeLocalMulti);
			MenuShows("after the multiplayer and local tiles it shows");
		}
		Submit(One, gpm.tempRect, cm.AWEGPB_MatchMode[0]);
		if (ChangeMainUI.BL_ChooseYourDestiny)
		{
			Console.WriteLine("choosing sides: pad icons at " + gpm.AWEGPI_GamePadP1.alignHorizontal + " and " + gpm.AWEGPI_GamePadP2.alignHorizontal);
			Stick(One, 1f);
			Stick(Two, -1f);
			Console.WriteLine("player one goes right (" + (cm.AWEG_GamePadP1.OriginalColor == Color.blue ? "blue" : "not blue") + "), player two left (" + (cm.AWEG_GamePadP2.OriginalColor == Color.red ? "red" : "not red") + "); player one's Submit");
			Pad(One, "Submit");
		}
		Stage.RunUntil(() => Application.loadedLevel != 1, 1f);
		Console.WriteLine(Application.loadedLevel == 2 ? "the game asked for the map, mode " + AWE_trueGlobal.MapMenuMode + ", rule " + AWE_trueGlobal.GameModeType + ", local play " + AWE_trueGlobal.LocalMP : "the menu stayed");
	}

	/// <summary>
	/// One pad: Random fills the slots, Start plays. Back from that match a second pad is plugged
	/// in and Cancel leaves for the menu. In the lobby player two takes mines from his list and a
	/// flag from his wardrobe, player one takes Random, and both press Start.
	/// </summary>
	static void PadPlayMap()
	{
		ChangeSecondUI ui = Object.FindObjectOfType<ChangeSecondUI>();
		A_menu_map m = ui.AMM;
		AbilsPanel panel = m.Win_AbilDownPanel.GetComponent<AbilsPanel>();
		PadMaps++;
		EngineHost.RunSeconds(1f);
		MapShows(m, "loading");
		Console.WriteLine("the pad layout: Play width " + m.PlayButton.PercentWidth + ", hint \"" + ui.textHint.GetComponent<GUIText>().text.Replace("\n", " ") + "\"");
		if (PadMaps == 2 && !AWE_trueGlobal.LocalMP)
		{
			EngineHost.RunSeconds(1.5f);
			Pad(One, "Cancel");
			Stage.RunUntil(() => Application.loadedLevel != 2, 1f);
			Console.WriteLine(Application.loadedLevel == 1 ? "Cancel left the map for the menu" : "the map stayed");
			return;
		}
		if (AWE_trueGlobal.LocalMP)
		{
			Console.WriteLine("the lobby's pads: " + PadsHeld());
			// Player one's slot opens both ability lists, his Y both wardrobes, his B closes them.
			AbilsWindow2 list = ui.AWEW_abilwin2.GetComponent<AbilsWindow2>();
			Submit(One, ui.GPM.tempRect, panel.AbilBtn[0]);
			Console.WriteLine("the ability lists open: player one's " + m.Win_AbilList.isVisible + ", player two's " + ui.AWEW_abilwin2.isVisible);
			Reach(Two, ui.GPMP2.tempRect, list.AbilsListButtons[0]);
			for (int i = 0; i < 10 && AWE_trueGlobal.CurrentAbilPoints2 > 0; i++) Pad(Two, "Submit");
			Submit(Two, ui.GPMP2.tempRect, list.Close);
			Pad(One, "QuickAbilY");
			Console.WriteLine("player one's Y, the wardrobes open: player one's " + m.Garderobe.isVisible + ", player two's " + ui.AWEW_garderob2.isVisible);
			Submit(Two, ui.GPMP2.tempRect, ui.AWEW_garderob2.transform.GetChild(9).GetComponent<AWE_guiProc_button>());
			Pad(One, "Cancel");
			EngineHost.Step(2);
			Console.WriteLine("player two: team " + AWE_trueGlobal.Countries[AWE_trueGlobal.CountrySelectedTeam2] + ", slots " + string.Join(",", AWE_trueGlobal.SelectedAbilsType27) + ", charges " + string.Join(",", AWE_trueGlobal.SelectedAbilsCount27) + ", points " + AWE_trueGlobal.CurrentAbilPoints2);
		}
		Submit(One, ui.GPM.tempRect, panel.RandomAbils);
		MapShows(m, "Random");
		if (AWE_trueGlobal.LocalMP)
		{
			Pad(Two, "Start");
			Console.WriteLine("player two's Start: ready " + ChangeSecondUI.BL_SecondPlayerReady);
		}
		Pad(One, "Start");
		Stage.RunUntil(() => Application.loadedLevel != 2, 1f);
		Console.WriteLine(Application.loadedLevel == 3 ? "the game asked for the match: rule " + AWE_trueGlobal.GameModeType + ", slots " + string.Join(",", AWE_trueGlobal.SelectedAbilsType7) + ", pad figure " + GamePadModeInGame.ActionOnGamePad : "the map stayed");
	}

	/// <summary>
	/// Waits for the kick-off, moves player one's figure and fires his ability (and player two's in
	/// local play), plays on to the result printing the clock and score, and presses Start there.
	/// </summary>
	static void PadPlayMatch()
	{
		A_AbilProc match = Object.FindObjectOfType<A_AbilProc>();
		GamePadModeInGame pads = Object.FindObjectOfType<GamePadModeInGame>();
		GUIText score = Object.FindObjectOfType<AWE_coreCalc>().pointsOut;
		EngineHost.Step();
		Console.WriteLine("match: rule " + AWE_trueGlobal.GameModeType + ", clock " + match.TimerLabel.GetComponent<GUIText>().text + ", player one's figure " + pads.Player1.activeSelf + ", player two's " + pads.Player2.activeSelf + ", computer side " + pads.AQMAI.enabled + ", pad navigator on " + pads.GPM.enabled);
		Stage.RunUntil(() => AWE_trueGlobal.BeginMatch, 10f);
		Console.WriteLine("t=" + Time.time.ToString("0.0") + "s kick-off");

		Transform p1 = pads.Player1.transform;
		InputManager.SetHostAxis(One, "HorizontalMove", -1f);
		EngineHost.RunSeconds(0.5f);
		InputManager.SetHostAxis(One, "HorizontalMove", 0f);
		int charges = AWE_trueGlobal.SelectedAbilsCount7[0];
		Pad(One, "Fire");
		Console.WriteLine("player one moved his figure to (" + p1.position.x.ToString("0.00") + ", " + p1.position.z.ToString("0.00") + ") and fired " + AWE_trueGlobal.abilsNames[AWE_trueGlobal.SelectedAbilsType7[0]][0] + ": charges " + charges + " -> " + AWE_trueGlobal.SelectedAbilsCount7[0]);
		if (AWE_trueGlobal.LocalMP)
		{
			InputManager.SetHostAxis(Two, "HorizontalMove", 1f);
			EngineHost.RunSeconds(0.5f);
			InputManager.SetHostAxis(Two, "HorizontalMove", 0f);
			charges = AWE_trueGlobal.SelectedAbilsCount27[0];
			Pad(Two, "Fire");
			Console.WriteLine("player two fired " + AWE_trueGlobal.abilsNames[AWE_trueGlobal.SelectedAbilsType27[0]][0] + " at his figure: charges " + charges + " -> " + AWE_trueGlobal.SelectedAbilsCount27[0]);

			// Since the side choice player two holds the first pad (IM1): it is pulled.
			EngineHost.JoystickNames = new[] { "", "Pad 2" };
			EngineHost.RunSeconds(0.5f);
			Console.WriteLine("player two's pad is pulled: paused " + AWE_trueGlobal.Pause + ", pause and restart buttons on " + match.Pause_Pause.Enabled + "/" + match.Pause_Restart.Enabled + ", pad navigator on " + pads.GPM.enabled);
			EngineHost.JoystickNames = new[] { "Pad 1", "Pad 2" };
			EngineHost.RunSeconds(0.5f);
			Pad(One, "Pause");
			EngineHost.Step();
			Console.WriteLine("plugged back in, player one's Pause: paused " + AWE_trueGlobal.Pause + ", pause button on " + match.Pause_Pause.Enabled + ", " + PadsHeld());
		}

		Stage.RunUntil(() =>
		{
			PrintScore(match, score, 30f);
			return match.WinLoseWin.isVisible || match.WinLoseExtra.isVisible;
		}, 200f);
		if (match.WinLoseExtra.isVisible)
		{
			EngineHost.Step();
			Console.WriteLine("not won at full time: extra time offered for a video, pad navigator on " + pads.GPM.enabled);
			Submit(One, pads.GPM.tempRect, match.WinLoseNextExtra);
			Stage.RunUntil(() => match.WinLoseWin.isVisible, 5f);
		}
		EngineHost.RunSeconds(3f);
		ChangeInGameUI ui = Object.FindObjectOfType<ChangeInGameUI>();
		Console.WriteLine("result: " + (AWE_trueGlobal.WinLose == 1 ? "won " : "lost ") + match.FinalScore.GetComponent<GUIText>().text
			+ (AWE_trueGlobal.LocalMP ? ", \"" + ui.TXTWinTeam.GetComponent<GUIText>().text + "\"" : "") + ", \"" + ui.TXTContinue.GetComponent<GUIText>().text + "\""
			+ ", Next width " + match.Win_next.PercentWidth + ", pad navigator on " + pads.GPM.enabled + "; player one's Start");
		Pad(One, "Start");
		Stage.RunUntil(() => Application.loadedLevel != 3, 2f);
	}

	/// <summary>
	/// Moves a player's highlight onto a button, then presses Submit.
	/// </summary>
	static void Submit(PlayerID p, AWE_guiProc_image rect, AWE_guiProc_button b)
	{
		if (Reach(p, rect, b)) Pad(p, "Submit");
		EngineHost.Step(2);
	}

	/// <summary>
	/// Pushes a player's stick toward a button, a step at a time, until his highlight is on it;
	/// prints where it went.
	/// </summary>
	static bool Reach(PlayerID p, AWE_guiProc_image rect, AWE_guiProc_button b)
	{
		for (int i = 0; i < 12 && !Lit(rect, b); i++)
		{
			Vector3 d = b.transform.position - rect.transform.position;
			if (Mathf.Abs(d.x) > Mathf.Abs(d.y)) Stick(p, Mathf.Sign(d.x)); else Stick(p, 0f, Mathf.Sign(d.y));
		}
		Console.WriteLine("player " + p + "'s highlight " + (Lit(rect, b) ? "on " : "did not reach ") + b.name);
		return Lit(rect, b);
	}

	static bool Lit(AWE_guiProc_image rect, AWE_guiProc_button b)
	{
		return rect.alignHorizontal == b.alignHorizontal && rect.alignVertical == b.alignVertical && rect.PercentWidth == b.PercentWidth;
	}

	/// <summary>
	/// A press of a player's pad buttons: held for a frame, released for one.
	/// </summary>
	public static void Pad(PlayerID p, params string[] buttons)
	{
		foreach (string b in buttons) InputManager.SetHostButton(p, b, true);
		EngineHost.Step();
		foreach (string b in buttons) InputManager.SetHostButton(p, b, false);
		EngineHost.Step();
	}

	/// <summary>
	/// A push of a player's stick for a frame, then back to the middle for one.
	/// </summary>
	public static void Stick(PlayerID p, float h, float v = 0f)
	{
		InputManager.SetHostAxis(p, "HorizontalSwitch", h);
		InputManager.SetHostAxis(p, "VerticalSwitch", v);
		EngineHost.Step();
		InputManager.SetHostAxis(p, "HorizontalSwitch", 0f);
		InputManager.SetHostAxis(p, "VerticalSwitch", 0f);
		EngineHost.Step();
	}

	/// <summary>
	/// The pad configuration each player holds.
	/// </summary>
	static string PadsHeld()
	{
		return "player one on " + InputManager.GetInputConfiguration(One).name + ", player two on " + InputManager.GetInputConfiguration(Two).name;
	}
}
