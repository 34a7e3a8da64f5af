using System;
using UnityEngine;

/// <summary>
/// Builds, in code, the objects each screen's scripts use (scenes are not written): the host's
/// part of loading a level. Each screen's file adds its Build and its Play (what a player presses
/// there, printing what the screen shows, until the game loads another screen).
/// </summary>
public static partial class Screens
{
	public static void Build(int level)
	{
		Stage.Core();
		if (level == 0) Splash();
		if (level == 1) { if (AWE_trueGlobal.GamePadMode) PadMenu(); else Menu(); }
		if (level == 2) { if (AWE_trueGlobal.GamePadMode) Lobby(); else BuildMap(); }
		if (level == 3) { if (AWE_trueGlobal.GamePadMode) Match2(); else BuildMatch(); }
		if (level == 4) BuildCredits();
	}

	public static void Play(int level)
	{
		if (AWE_trueGlobal.GamePadMode) { PadPlay(level); return; }
		if (level == 1) PlayMenu();
		if (level == 2) PlayMap();
		if (level == 3) PlayMatch();
	}

	static partial void BuildMap();
	static partial void BuildMatch();
	static partial void BuildCredits();
	static partial void PlayMenu();
	static partial void PlayMap();
	static partial void PlayMatch();

	/// <summary>
	/// The build's flavour: the names of BuildMenu's bools that this build turns on.
	/// </summary>
	public static string[] Flavour = new string[0];

	/// <summary>
	/// The first scene: the build flags (BuildMenu, once per run, before anything reads them), the
	/// GS build's SDK object, the pad build's pads, the four logos and the splash.
	/// </summary>
	public static AWE_Logos Splash()
	{
		Stage.Add<BuildMenu>("BuildMenu", b =>
		{
			foreach (string f in Flavour) typeof(BuildMenu).GetField(f).SetValue(b, true);
		});
		GSKit();
		if (AWE_trueGlobal.GamePadMode) Pads();
		for (int i = 1; i <= 4; i++)
		{
			Stage.Image("Logo" + i).GetComponent<AWE_gui>().Visible = false;
		}
		return Stage.Add<AWE_Logos>("Logos");
	}
}
