using UnityEngine;

/// <summary>
/// The online parts of the map and the match (MapMenuMode 2): the Photon side (AWE_multiplayer on
/// its own object with a PhotonView) and the lobby (STEAM_AWE_multiplayer with a PhotonView; its
/// windows sit in AllMultiplayerGroup, which stays on while the lobby switches itself off). On the
/// map the lobby joins the map's two online buttons.
/// </summary>
public static partial class Screens
{
	/// <summary>
	/// Adds the online parts to the built map or match, once; returns the lobby.
	/// Windows and their buttons: w_Main random [1] (and [0], [2], [6]); w_Random the countdown
	/// label [0], cancel [3]; w_Friend the name bar (MultText[0]) with OK [5], the room bar
	/// (MultText[1]) with join [4], recent rooms [8-10], back [7]; w_WaitPrivat the status label
	/// [7], back [12]; w_Lost exit [11].
	/// </summary>
	public static STEAM_AWE_multiplayer Online()
	{
		A_menu_map map = Object.FindObjectOfType<A_menu_map>();
		STEAM_AWE_multiplayer lobby = map != null ? map.STEAM_multiplayer : Object.FindObjectOfType<STEAM_AWE_multiplayer>();
		if (lobby != null) return lobby;
		Stage.Add<AWE_multiplayer>("AWE_multiplayer", m => m.gameObject.AddComponent<PhotonView>());
		lobby = Stage.Add<STEAM_AWE_multiplayer>("STEAM_multiplayer", l =>
		{
			l.gameObject.AddComponent<PhotonView>();
			l.AllMultiplayerGroup = new GameObject("AllMultiplayerGroup");
			Transform g = l.AllMultiplayerGroup.transform;
			l.w_Main = Stage.Window("w_Main", false, g);
			l.w_Privat = Stage.Window("w_Privat", false, g);
			l.w_Friend = Stage.Window("w_Friend", false, g);
			l.w_Random = Stage.Window("w_Random", false, g);
			l.w_WaitPrivat = Stage.Window("w_WaitPrivat", false, g);
			l.w_Lost = Stage.Window("w_Lost", false, g);
			l.MultBG = MapOff(Stage.Image("MultBG", g));
			AWE_window[] inWin = { l.w_Main, l.w_Main, l.w_Main, l.w_Random, l.w_Friend, l.w_Friend, l.w_Main, l.w_Friend, l.w_Friend, l.w_Friend, l.w_Friend, l.w_Lost, l.w_WaitPrivat };
			l.Buttona = new AWE_guiProc_button[13];
			for (int i = 0; i < 13; i++) l.Buttona[i] = MapBtn("Buttona" + i, inWin[i].transform, 2 + i, 5);
			l.Labella = new AWE_guiProcText[8];
			for (int i = 0; i < 8; i++) l.Labella[i] = Stage.Label("Labella" + i, (i == 0 ? l.w_Random : i == 7 ? l.w_WaitPrivat : l.w_Main).transform);
			for (int i = 0; i < 2; i++)
			{
				l.MultText[i] = Stage.Add<AWE_guiProcTextBar>(i == 0 ? "NameBar" : "RoomBar", b => { b.Enabled = true; b.AllowEnter = false; b.text = ""; }, l.w_Friend.transform).gameObject;
			}
		});
		if (map != null)
		{
			map.STEAM_multiplayer = lobby;
			Place(map.SteamRandomPlay, 6);
			Place(map.SteamFriendPlay, 9);
		}
		return lobby;
	}

	static void Place(AWE_guiProc_button b, int col)
	{
		b.PercentWidth = b.PercentHeight = 0.04f;
		b.alignHorizontal = -0.9f + col * 0.12f;
		b.alignVertical = 0.9f - 8 * 0.2f;
		b.gameObject.SetActive(false);
		b.gameObject.SetActive(true);
	}
}
