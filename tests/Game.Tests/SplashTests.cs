/*
 * Checks the splash scene: Logo3 shows first, a Space press moves on to Logo4, HCFontValue grows
 * during the splash, and later the scene asks for the menu level, which the LevelLoaded hook
 * records.
 */
using UnityEngine;
using Xunit;

public class SplashTests : GameTest
{
	[Fact]
	public void J3_SplashShowsLogosThenAsksForTheMenu()
	{
		int loaded = -1;
		EngineHost.LevelLoaded = level => loaded = level;
		Screens.Build(0);
		AWE_gui logo3 = GameObject.Find("Logo3").GetComponent<AWE_gui>();
		EngineHost.RunSeconds(1f);
		Assert.True(logo3.Visible);
		Assert.Equal("-5659", AWE_trueGlobal.HCFontValue);

		// Space is held for a single frame and then released, which is enough to move past Logo3.
		EngineHost.SetKey(KeyCode.Space, true);
		EngineHost.Step();
		EngineHost.SetKey(KeyCode.Space, false);
		EngineHost.RunSeconds(1f);
		Assert.False(logo3.Visible);
		Assert.True(GameObject.Find("Logo4").GetComponent<AWE_gui>().Visible);

		EngineHost.RunSeconds(6f);
		Assert.Equal(AWE.RM_MENU, loaded);
		Assert.Equal(1, Application.loadedLevel);
		Assert.StartsWith("-5659039", AWE_trueGlobal.HCFontValue);
		NoErrors();
	}
}
