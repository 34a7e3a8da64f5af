using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: builds the splash, runs the player loop, builds each screen the game loads, plays it
/// as a player would and prints what it shows: splash, main menu, map, a short match, the map again.
/// Its arguments name the build's flavour, BuildMenu's bools to turn on (none: the touch build).
/// In the pad build (GamePadModeBuild) pads play it: one pad, then two (Screens' pad play).
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		foreach (string f in args)
		{
			if (typeof(BuildMenu).GetField(f) == null || typeof(BuildMenu).GetField(f).IsStatic)
			{
				Console.WriteLine("not a build flag: " + f + " (GSKit, ChangeUI, GamePadModeBuild, Fremium, UnlockMultiPlayerQuickMatch)");
				return 2;
			}
		}
		Screens.Flavour = args;
		if (Array.IndexOf(args, "Fremium") >= 0)
		{
			// The freemium build: its own switch, and its remote config turns the freemium options on.
			AWE.Freemium = true;
			HeroCraft.SDK.Tools.Strings.Properties["FreemiumOptions"] = "1";
		}
		Console.WriteLine("== build: " + (args.Length == 0 ? "touch" : string.Join(" ", args)));
		EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-start-" + Guid.NewGuid().ToString("N"));
		EngineHost.Reset();
		bool pads = Array.IndexOf(args, "GamePadModeBuild") >= 0;
		if (pads)
		{
			// One FixedUpdate a frame, so a pad press reaches the scripts that read it there.
			EngineHost.FrameDeltaTime = Time.fixedDeltaTime;
			EngineHost.JoystickNames = new[] { "Pad 1" };
			Console.WriteLine("== one pad connected");
		}
		EngineHost.LevelLoaded = level =>
		{
			Console.WriteLine("== screen " + level + " loaded");
			Screens.Build(level);
			// The pad build's map carries its tutorial already.
			if (level == 2 && AWE_trueGlobal.MapMenuMode == 0 && !AWE_trueGlobal.GamePadMode) TutorialScenes.Map(UnityEngine.Object.FindObjectOfType<A_menu_map>());
		};
		Screens.Build(0);

		Console.WriteLine("== splash");
		string shown = "";
		bool menu = Stage.RunUntil(() =>
		{
			if (Application.loadedLevel == AWE.RM_MENU) return true;
			string now = "";
			foreach (AWE_gui g in UnityEngine.Object.FindObjectsOfType<AWE_gui>())
			{
				if (g.Visible) now += g.name + " ";
			}
			if (now != shown)
			{
				shown = now;
				Console.WriteLine("t=" + Time.time.ToString("0.0") + "s shows: " + (now == "" ? "nothing" : now));
			}
			return false;
		}, 30f);
		Console.WriteLine(menu ? "the game asked for the main menu (screen " + AWE.RenderMode + ")" : "the splash did not end");
		if (BuildMenu.GSBuild) Console.WriteLine("the GS build's GameKit was asked to: " + string.Join(", ", GSGroupSdk.GameKit.Calls));
		if (!menu) return 1;

		int[] route = pads ? new[] { 1, 2, 3, 2, 1, 2, 3 } : new[] { 1, 2, 3 };
		for (int i = 0; i < route.Length && Application.loadedLevel == route[i]; i++)
		{
			Screens.Play(route[i]);
		}
		EngineHost.RunSeconds(1f);
		Console.WriteLine(Application.loadedLevel == 2 ? "back on the map: coins " + AWE_trueGlobal.Money + ", stars " + AWE_trueGlobal.MoneyStars + ", stage 1 " + Screens.StageState(AWE_trueGlobal.LevelsGRID[0]) : "the start ended on screen " + Application.loadedLevel);
		Console.WriteLine(EngineHost.Exceptions.Count == 0 ? "the start ended without script errors" : EngineHost.Exceptions.Count + " script errors");
		return 0;
	}
}
