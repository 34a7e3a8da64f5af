using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The campaign's tutorials, which the game's map and match scenes carry in every mode (outside
/// the campaign they remove themselves in Awake): the map's Tutorz (trainer steps, pulsing arrow,
/// shadow, "tap anywhere") and the match's Tutorz_inGame with the pad pause hint (NewTutPause).
/// The match screen adds its part; the map screen does not (its tests play the first stages
/// without the tutorial's locks), so the start and the tutorial's tests add the map's part.
/// </summary>
public static class TutorialScenes
{
	/// <summary>
	/// Adds Tutorz to a built map: the map's windows and buttons, the list's mine (0) and shield
	/// (1) buttons, the first stage's marker; its own arrow, shadow and prompt start hidden.
	/// </summary>
	public static Tutorz Map(A_menu_map m)
	{
		AbilsPanel panel = m.Win_AbilDownPanel.GetComponent<AbilsPanel>();
		AbilsWindow list = m.Win_AbilList.GetComponent<AbilsWindow>();
		return Stage.Add<Tutorz>("Tutorial", t =>
		{
			t.MusicMute = m.MusicMute;
			t.Trener = m.Trener.GetComponent<AWE_guiProc_image>();
			t.Trener_text = m.Trener_text;
			t.PR = Object.FindObjectOfType<PlanetRotor>();
			t.Monetization = m.Monetization;
			t.MonetizationFreemium = m.MonetizationFREEMIUM;
			t.Win_AbilList = m.Win_AbilList;
			t.Store = m.Store;
			t.Garderobe = m.Garderobe;
			t.Achives = m.AchiveWindow;
			t.ConfirmPlanetBuy = m.ConfirmPlanetBuy;
			t.Win_AbilDownPanel = m.Win_AbilDownPanel;
			t.CallStore = m.callstore;
			t.CallGarde = m.callgarder;
			t.CallAchives = m.callachive;
			t.PlayButton = m.PlayButton;
			t.CallMonetization = m.MoneyAddButton;
			t.RandomBTN = panel.RandomAbils;
			t.LinkToPanel = panel;
			t.MinesAbilButton = list.AbilsListButtons[0];
			t.ShieldAbilButton = list.AbilsListButtons[1];
			t.AbilsCloseButton = list.Close;
			t.DisableFirstMission = GameObject.Find("A_Levelpoint0").transform.GetChild(0).GetComponent<AWE_guiProc_button>();
			t.Arrow = Off(Stage.Image("Arrow"));
			t.Shadow = Off(Stage.Image("Shadow"));
			t.TapAnywhereBG = Off(Stage.Image("TapAnywhereBG"));
			t.TapAnywhere = Prompt();
		});
	}

	/// <summary>
	/// Adds Tutorz_inGame to a built match (arrow at slots 1 and 2, or on team 1's goalkeeper) and
	/// the pause hint under the pause button.
	/// </summary>
	public static Tutorz_inGame Match(A_AbilProc a)
	{
		Stage.Add<NewTutPause>("PauseHint", p =>
		{
			p.AWEGPB_Pause = a.Pause_Pause;
			p.GO_text = Stage.Label("Press Start to pause").gameObject;
		});
		return Stage.Add<Tutorz_inGame>("Tutorial", t =>
		{
			t.Trener = Off(Stage.Image("Trener")).GetComponent<AWE_gui>();
			t.Trener_text = Stage.Label("Trener_speech");
			t.Trener_text.gameObject.SetActive(false);
			t.Trener_text_test = new GameObject("Trener_text_test").AddComponent<UnityEngine.UI.Text>();
			t.Arrow = Off(Stage.Image("Arrow"));
			t.TapAnywhereBG = Off(Stage.Image("TapAnywhereBG"));
			t.TapAnywhere = Prompt();
			t.AbilBtn1 = a.AbilButtons[0];
			t.AbilBtn2 = a.AbilButtons[1];
			t.playerAttaching = GameObject.Find("Team1Player0");
		});
	}

	/// <summary>
	/// What a player does while the match tutorial holds the kick-off: each time its "tap
	/// anywhere" shows, reads the trainer's line (printed) and taps a spot clear of every button.
	/// </summary>
	public static void TapThrough()
	{
		Tutorz_inGame t = Object.FindObjectOfType<Tutorz_inGame>();
		if (t != null) TapThrough(t.TapAnywhere, t.Trener_text, () => AWE_trueGlobal.BeginMatch, 7f);
	}

	/// <summary>
	/// Waits (up to 3 s) for the match trainer and prints his line and the game's time scale.
	/// </summary>
	public static void Guide()
	{
		Tutorz_inGame t = Object.FindObjectOfType<Tutorz_inGame>();
		if (t != null && Stage.RunUntil(() => t.Trener.Visible, 3f))
		{
			Console.WriteLine("time runs at " + Time.timeScale.ToString("0.00") + ", the trainer says \"" + t.Trener_text.GetComponent<GUIText>().text.Replace("\n", " ") + "\"");
		}
	}

	/// <summary>
	/// The same on the map: while Tutorz asks for a tap anywhere (it shows briefly between steps).
	/// </summary>
	public static void TapThroughMap()
	{
		Tutorz t = Object.FindObjectOfType<Tutorz>();
		if (t != null) TapThrough(t.TapAnywhere, t.Trener_text, () => false, 1f);
	}

	static void TapThrough(AWE_guiProcText prompt, AWE_guiProcText trainer, Func<bool> done, float wait)
	{
		for (int i = 0; i < 3 && Stage.RunUntil(() => prompt.gameObject.activeSelf || done(), wait) && !done(); i++)
		{
			Console.WriteLine("the trainer says \"" + trainer.GetComponent<GUIText>().text.Replace("\n", " ") + "\"; tap anywhere");
			Stage.Tap(Clear());
			EngineHost.Step();
		}
	}

	/// <summary>
	/// A spot of the screen (on a 10 by 10 grid) that no active button covers.
	/// </summary>
	public static Vector2 Clear()
	{
		Vector2 p = Vector2.zero;
		for (int i = 0; i < 100; i++)
		{
			p = new Vector2((i % 10 + 0.5f) * Screen.width / 10, (i / 10 + 0.5f) * Screen.height / 10);
			if (!AWE.UI_btn_list.Exists(b => b != null && b.gameObject.activeInHierarchy && b.GetComponent<GUITexture>().HitTest(p))) break;
		}
		return p;
	}

	static AWE_guiProcText Prompt()
	{
		AWE_guiProcText t = Stage.Label("TapAnywhere");
		for (int l = 0; l < t.TextLANG.Length; l++) t.TextLANG[l] = "Tap anywhere";
		t.gameObject.SetActive(false);
		return t;
	}

	static AWE_guiProc_image Off(AWE_guiProc_image im)
	{
		AWE_gui g = im.GetComponent<AWE_gui>();
		g.Visible = g.RestoreVisiblity = false;
		return im;
	}
}
