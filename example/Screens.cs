using System;
using UnityEngine;

/// <summary>
/// Builds, in code, the objects each screen's scripts use (scenes are not written): the host's
/// part of loading a level.
/// </summary>
public static partial class Screens
{
	public static void Build(int level)
	{
		Stage.Core();
		if (level == 0) Splash();
	}

	public static AWE_Logos Splash()
	{
		for (int i = 1; i <= 4; i++)
		{
			Stage.Image("Logo" + i).GetComponent<AWE_gui>().Visible = false;
		}
		return Stage.Add<AWE_Logos>("Logos");
	}
}
