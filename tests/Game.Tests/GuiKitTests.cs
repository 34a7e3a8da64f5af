/*
 * Exercises the widget layer: window visibility switching its children on and off and fading them
 * in, per-language labels, press-and-release buttons with shortcuts and check states, and typed
 * text in a text bar. Each test builds its widgets through Stage, advances frames with EngineHost
 * and reads the results off the Unity components the widgets carry.
 */
using UnityEngine;
using Xunit;

public class GuiKitTests : GameTest
{
	[Fact]
	public void J1_WindowTakesItsChildrenAndElementsFade()
	{
		Stage.Core();
		AWE_window win = Stage.Window("Win", false);
		AWE_guiProc_button button = Stage.Button("Ok", win.transform);
		AWE_guiProcText label = Stage.Label("Title", win.transform);
		// Entry 1 holds a tilde, and the label is expected to show it as a line break.
		label.TextLANG[1] = "Hello~world";
		EngineHost.Step(10);
		Assert.False(button.GetComponent<AWE_gui>().Visible);
		Assert.False(button.gameObject.activeSelf);
		Assert.False(label.gameObject.activeSelf);

		win.SetVisible(true);
		EngineHost.Step();
		Assert.True(button.gameObject.activeSelf);
		Assert.Equal("Hello\nworld", label.GetComponent<GUIText>().text);
		// The alpha is sampled one frame after showing. A second later it must have risen to
		// exactly 0.5, so the fade ends at half opacity.
		float alpha = button.GetComponent<GUITexture>().color.a;
		EngineHost.RunSeconds(1f);
		Assert.True(button.GetComponent<GUITexture>().color.a > alpha);
		Assert.Equal(0.5f, button.GetComponent<GUITexture>().color.a);

		win.SetVisible(false);
		EngineHost.Step(2);
		Assert.False(button.gameObject.activeSelf);
		Assert.False(label.gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void J1_LabelFollowsLanguage()
	{
		Stage.Core();
		AWE_guiProcText label = Stage.Label("Title");
		label.TextLANG[0] = "Privet";
		label.TextLANG[2] = "Hallo";
		AWE.LANG = 2;
		AWE.Refresh_Labels_UI();
		Assert.Equal("Hallo", label.GetComponent<GUIText>().text);
	}

	[Fact]
	public void J2_ButtonActsOnceOnReleaseAndShowsHeld()
	{
		Stage.Core();
		AWE_guiProc_button button = Stage.Button("Play");
		EngineHost.Step(30);
		Rect r = button.GetComponent<GUITexture>().GetScreenRect();
		EngineHost.MousePosition = r.center;
		EngineHost.MouseButtons[0] = true;
		// With the button held for two frames, the press shows as Downed and as GUI input on mouse
		// button 0, but Action stays false until release.
		EngineHost.Step();
		EngineHost.Step();
		Assert.True(button.Downed);
		Assert.False(button.Action);
		Assert.True(AWE.Input_OnGui[0]);
		EngineHost.MouseButtons[0] = false;
		EngineHost.Step();
		Assert.True(button.Action);
		// Action lasts a single frame, and the next step clears it.
		EngineHost.Step();
		Assert.False(button.Action);

		// A press and release at (1,1), away from the button, must neither fire it nor mark mouse
		// button 0 as taken by the GUI.
		EngineHost.MousePosition = new Vector3(1, 1, 0);
		EngineHost.MouseButtons[0] = true;
		EngineHost.Step();
		EngineHost.MouseButtons[0] = false;
		EngineHost.Step();
		Assert.False(button.Action);
		Assert.False(AWE.Input_OnGui[0]);
		NoErrors();
	}

	[Fact]
	public void J2_EscapeShortcutToggleAndHiddenButton()
	{
		Stage.Core();
		AWE_guiProc_button toggle = Stage.Add<AWE_guiProc_button>("Mute", b =>
		{
			b.gameObject.AddComponent<GUITexture>();
			b.gameObject.AddComponent<AWE_gui>().Visible = true;
			b.Enabled = true;
			b.ShortCut = KeyCode.Escape;
			b.CheckStateON = new Texture2D(1, 1);
			b.CheckStateOFF = new Texture2D(1, 1);
		});
		EngineHost.Step(5);
		// The check textures make the button a toggle that starts on. Escape flips it off and
		// swaps in the off texture.
		Assert.True(toggle.State);
		Stage.Press(KeyCode.Escape);
		Assert.False(toggle.State);
		Assert.Same(toggle.CheckStateOFF, toggle.GetComponent<GUITexture>().texture);

		toggle.Enabled = false;
		EngineHost.Step();
		// A disabled button is drawn dimmed, with its red channel below 0.4.
		Assert.True(toggle.GetComponent<GUITexture>().color.r < 0.4f);

		toggle.SetVisible(false);
		// A remote press on a hidden button is expected to be cleared after one frame.
		toggle.RemoteAction = true;
		EngineHost.Step();
		Assert.False(toggle.RemoteAction);
		NoErrors();
	}

	[Fact]
	public void J2_TextBarTakesTypedText()
	{
		Stage.Core();
		AWE_guiProcTextBar bar = Stage.Add<AWE_guiProcTextBar>("Name", b => { b.Enabled = true; b.text = ""; });
		EngineHost.Step();
		EngineHost.TypedText = "Vasya";
		EngineHost.Step(2);
		Assert.Equal("Vasya", bar.text);
	}
}
