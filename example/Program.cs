using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: builds the splash, runs the player loop, builds each screen the game loads and
/// prints what it shows.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-start-" + Guid.NewGuid().ToString("N"));
		EngineHost.Reset();
		EngineHost.LevelLoaded = level =>
		{
			Console.WriteLine("== screen " + level + " loaded");
			Screens.Build(level);
		};
		Screens.Build(0);

		Console.WriteLine("== splash");
		string shown = "";
		bool menu = Stage.RunUntil(() =>
		{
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
			return Application.loadedLevel == AWE.RM_MENU;
		}, 30f);
		Console.WriteLine(menu ? "the game asked for the main menu (screen " + AWE.RenderMode + ")" : "the splash did not end");
		return menu ? 0 : 1;
	}
}
