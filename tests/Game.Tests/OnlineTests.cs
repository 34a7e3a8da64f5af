/*
 * Drives the online mode against a stubbed room service, from the online map's lobby through
 * random and by-name joins to the match and its outcomes. Lobby puts a returning player on the
 * online map and waits for the lobby. JoinRandom presses random play and waits until a room is
 * joined. Match then fakes a second player and waits for the kickoff. The helpers share static
 * game state in AWE_trueGlobal and PlayerPrefs, so a join needs Lobby first and a faked remote
 * player needs a joined room. In these assertions level 2 is the map scene and level 3 the match
 * scene.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

public class OnlineTests : GameTest
{
	/// <summary>
	/// A returning player on the online map, in the lobby of the room service; each screen the game
	/// loads is built with its online parts.
	/// </summary>
	static STEAM_AWE_multiplayer Lobby()
	{
		PlayerPrefs.SetInt("Firstrun", 1);
		Screens.LoadMap(2);
		// The hook is installed after the map has loaded, so it covers only later loads; from then
		// on each loaded scene also gets its online parts, which the match scene needs once a room
		// starts.
		EngineHost.LevelLoaded = l => { Screens.Build(l); Screens.Online(); };
		STEAM_AWE_multiplayer lobby = Screens.Online();
		// RunUntil steps the engine until the condition holds or the time budget runs out, and its
		// result is asserted, so a lobby not reached within one simulated second fails the test
		// here.
		Assert.True(Stage.RunUntil(() => PhotonNetwork.connectionStateDetailed == PeerState.JoinedLobby, 1f));
		return lobby;
	}

	static void JoinRandom()
	{
		Stage.Click(A_menu_map.Singletone.SteamRandomPlay);
		Assert.True(Stage.RunUntil(() => PhotonNetwork.connectionStateDetailed == PeerState.Joined, 1f));
	}

	/// <summary>
	/// The player's random room fills, the match starts and its countdown ends.
	/// </summary>
	static STEAM_AWE_multiplayer Match()
	{
		Lobby();
		JoinRandom();
		// The random room holds only the local player, so the host fakes the second join that
		// fills it; the countdown before BeginMatch is given up to six seconds.
		PhotonNetwork.HostRemotePlayerJoins();
		Assert.True(Stage.RunUntil(() => AWE_trueGlobal.BeginMatch, 6f));
		// Looked up afresh because the match scene is loaded by now, rather than reusing the
		// object Lobby returned.
		return Object.FindObjectOfType<STEAM_AWE_multiplayer>();
	}

	static void Type(string bar, string text)
	{
		GUI.FocusControl(bar);
		EngineHost.TypedText = text;
		EngineHost.Step();
	}

	[Fact]
	public void J34_RandomRoomStartsWhenTheSecondPlayerJoins()
	{
		STEAM_AWE_multiplayer lobby = Lobby();
		// The country chosen here comes back as argument 3 of the first RPC the master sends.
		AWE_trueGlobal.CountrySelectedTeam1 = 7;
		// On the map the lobby component stays inactive until a join opens its window.
		Assert.False(lobby.gameObject.activeSelf);
		JoinRandom();
		// No room existed, so the random join made one, and its creator is the master.
		Assert.True(lobby.w_Random.isVisible);
		Assert.True(PhotonNetwork.isMasterClient);
		EngineHost.RunSeconds(1f);
		// One second in, the waiting label's last line reads 2:59, so the room timer is counting
		// down.
		Assert.EndsWith("\n2:59", lobby.Labella[0].GetComponent<GUIText>().text);
		Assert.Equal(2, Application.loadedLevel);

		PhotonNetwork.HostRemotePlayerJoins();
		Assert.True(Stage.RunUntil(() => Application.loadedLevel == 3, 1f));
		Assert.Equal("SendServerInfo", PhotonNetwork.SentRPCs[0].Key);
		Assert.Equal(7, PhotonNetwork.SentRPCs[0].Value[3]);
		// On the master the match leaves IsMultiplayer false, whereas the joining client in the
		// next test sees it true.
		Assert.False(A_AbilProc.IsMultiplayer);
		Assert.Equal(PeerState.Joined, PhotonNetwork.connectionStateDetailed);
		Assert.True(Stage.RunUntil(() => AWE_trueGlobal.BeginMatch, 5f));
		Assert.Equal(2, AWE_multiplayer.PlayersCount);
		NoErrors();
	}

	[Fact]
	public void RandomJoinTakesOnlyARoomOfTheSameMode()
	{
		Lobby();
		// Two remote rooms differ only in C0, set to 0 and to 3.
		PhotonNetwork.HostCreateRemoteRoom("flRnkz2_1111", new Hashtable { { "C0", 0 } }, 2);
		PhotonNetwork.HostCreateRemoteRoom("flRnkz2_2222", new Hashtable { { "C0", 3 } }, 2);
		Stage.Click(GameObject.Find("GameMode_4").GetComponent<AWE_guiProc_button>());
		// The GameMode_4 button sets mode 3, so the random join must pick the room whose C0 is 3.
		Assert.Equal(3, AWE_trueGlobal.GameModeType);
		JoinRandom();
		Assert.Equal("flRnkz2_2222", PhotonNetwork.room.name);
		Assert.False(PhotonNetwork.isMasterClient);
		Assert.True(Stage.RunUntil(() => Application.loadedLevel == 3, 1f));
		EngineHost.Step(2);
		Assert.True(A_AbilProc.IsMultiplayer);
		// The client sends no RPCs of its own; it only receives SendServerInfo.
		Assert.Empty(PhotonNetwork.SentRPCs);

		// The master's look (country 16, second row of flags) dresses its team 1; the client's own
		// goals are the master's own ones, seen from team 2.
		PhotonNetwork.HostRemoteRPC("SendServerInfo", 0.35f, 0.1f, 0.9f, 16, -1, 0, 1, 2, 3, 4);
		EngineHost.Step();
		A_AbilProc match = Object.FindObjectOfType<A_AbilProc>();
		Assert.Equal(0.75f, match.Team1_Mtrl.mainTextureOffset.y);
		Assert.Equal(1f, match.Team2_Mtrl.mainTextureOffset.y);
		// The last four RPC arguments, 1, 2, 3, 4, arrive swapped within each team pair: team 1
		// gets 2 and 4, and team 2 gets 1 and 3.
		Assert.Equal(new[] { 2, 1, 4, 3 }, new[] { AWE_trueGlobal.team1_TargSmall1, AWE_trueGlobal.team2_TargSmall1, AWE_trueGlobal.team1_TargSmall2, AWE_trueGlobal.team2_TargSmall2 });
		NoErrors();
	}

	[Fact]
	public void FailedRandomJoinCreatesARoomAndCancelLeavesIt()
	{
		STEAM_AWE_multiplayer lobby = Lobby();
		// The only room is a mode-3 room, while the lobby mode is still 0, so the random join
		// finds no match and creates a room.
		PhotonNetwork.HostCreateRemoteRoom("flRnkz2_2222", new Hashtable { { "C0", 3 } }, 2);
		JoinRandom();
		Room room = PhotonNetwork.room;
		// The created name is the prefix followed by four digits with no leading zero, 1000 to
		// 9999.
		Assert.Matches("^flRnkz2_[1-9][0-9]{3}$", room.name);
		Assert.Equal(2, room.maxPlayers);
		// The new room stores the lobby's mode, 0, under C0, and that key is what later random
		// joins filter on.
		Assert.Equal(0, room.customProperties["C0"]);
		Assert.True(PhotonNetwork.isMasterClient);

		// Buttona[3] cancels the wait, leaves the room and returns to the lobby; afterwards the
		// room is gone from the list and the player count is back to 0.
		Stage.Click(lobby.Buttona[3]);
		Assert.True(Stage.RunUntil(() => PhotonNetwork.connectionStateDetailed == PeerState.JoinedLobby, 1f));
		Assert.DoesNotContain(room, PhotonNetwork.rooms);
		Assert.False(lobby.w_Random.isVisible);
		Assert.Equal(0, STEAM_AWE_multiplayer.PlayersCount);
		NoErrors();
	}

	[Fact]
	public void OpponentLeavingLateGivesTheWinAndTheNextRoomStartsFromTheMap()
	{
		Match();
		// The clock is set to 1:50 before the opponent leaves; the early-leave test below leaves
		// the clock as the kickoff set it and gets a loss instead.
		AWE_trueGlobal.min = 1;
		AWE_trueGlobal.sec = 50f;
		PhotonNetwork.HostRemotePlayerLeaves();
		// WinLose 1 is the win this leave awards.
		Assert.True(Stage.RunUntil(() => AWE_trueGlobal.WinLose == 1, 1f));

		A_AbilProc match = Object.FindObjectOfType<A_AbilProc>();
		Assert.True(Stage.RunUntil(() => match.WinLoseWin.isVisible, 5f));
		Stage.Click(match.Win_next);
		Assert.True(Stage.RunUntil(() => Application.loadedLevel == 2, 1f));
		Assert.True(Stage.RunUntil(() => PhotonNetwork.connectionStateDetailed == PeerState.JoinedLobby, 1f));
		PhotonNetwork.HostCreateRemoteRoom("Kilo99", null, 2);
		STEAM_AWE_multiplayer lobby = A_menu_map.Singletone.STEAM_multiplayer;
		// Friend play opens the by-name form; the room name is typed into RoomBar and Buttona[4]
		// joins.
		Stage.Click(A_menu_map.Singletone.SteamFriendPlay);
		Type("RoomBar", "Kilo99");
		Stage.Click(lobby.Buttona[4]);
		Assert.True(Stage.RunUntil(() => Application.loadedLevel == 3, 1f));
		// The joined room name is stored as the first recent name.
		Assert.Equal("Kilo99", PlayerPrefs.GetString("NameRec1"));
		NoErrors();
	}

	[Fact]
	public void OpponentLeavingEarlyShowsLostAndExitGoesBackToTheMap()
	{
		STEAM_AWE_multiplayer lobby = Match();
		PhotonNetwork.HostRemotePlayerLeaves();
		Assert.True(Stage.RunUntil(() => lobby.w_Lost.isVisible, 1f));
		// The early leave sets no result (WinLose 0) and stops the match (BeginMatch false).
		Assert.Equal(0, AWE_trueGlobal.WinLose);
		Assert.False(AWE_trueGlobal.BeginMatch);

		// Buttona[11] on the lost window goes back to the map, and from there to the lobby.
		Stage.Click(lobby.Buttona[11]);
		Assert.True(Stage.RunUntil(() => Application.loadedLevel == 2, 1f));
		Assert.True(Stage.RunUntil(() => PhotonNetwork.connectionStateDetailed == PeerState.JoinedLobby, 1f));
		NoErrors();
	}

	[Fact]
	public void TheLastFreeOnlineMatchLeftByMenuLandsInTheMenuWithOnlinePlayLocked()
	{
		// Strings.Properties is shared, so the finally block puts the flag back to 0 even when an
		// assertion fails.
		HeroCraft.SDK.Tools.Strings.Properties["FreemiumOptions"] = "1";
		try
		{
			// The counter under this key goes from 2 to 3 when the match is left through the menu;
			// after that, the menu disables online play.
			PlayerPrefs.SetInt("N69J6TLR", 2);
			AWE.Freemium = AWE_trueGlobal.FreemiumOptions = true;
			Match();
			A_AbilProc match = Object.FindObjectOfType<A_AbilProc>();
			Stage.Click(match.Pause_Pause);
			Stage.Click(match.Pause_Menu);
			EngineHost.RunSeconds(1f);
			// Level 1 is the main menu, reached one second after Pause then Menu.
			Assert.Equal(1, Application.loadedLevel);
			Assert.Equal(3, PlayerPrefs.GetInt("N69J6TLR"));
			A_MainMenuProc m = Object.FindObjectOfType<A_MainMenuProc>();
			Stage.Click(m.Play);
			Assert.False(m.PlayMulty.Enabled);
			NoErrors();
		}
		finally
		{
			HeroCraft.SDK.Tools.Strings.Properties["FreemiumOptions"] = "0";
		}
	}

	[Fact]
	public void RecentRoomNamesRoundTripThroughSaveAndLoad()
	{
		// Three saved recent names are read by the lobby load, as the RecentName3 check shows.
		PlayerPrefs.SetString("NameRec1", "Alpha1");
		PlayerPrefs.SetString("NameRec2", "Bravo2");
		PlayerPrefs.SetString("NameRec3", "Charl3");
		STEAM_AWE_multiplayer lobby = Lobby();
		Assert.Equal("Charl3", AWE_trueGlobal.RecentName3);
		PhotonNetwork.HostCreateRemoteRoom("Delta4", null, 2);

		Stage.Click(A_menu_map.Singletone.SteamFriendPlay);
		Type("NameBar", "Bob");
		Stage.Click(lobby.Buttona[5]);
		// The three-letter name leaves Name empty, but the bar keeps its text, so typing bie next
		// gives the six-letter Bobbie, which is saved.
		Assert.Equal("", AWE_trueGlobal.Name);
		Stage.Click(A_menu_map.Singletone.SteamFriendPlay);
		Type("NameBar", "bie");
		Stage.Click(lobby.Buttona[5]);
		Assert.Equal("Bobbie", PlayerPrefs.GetString("Name"));

		Stage.Click(A_menu_map.Singletone.SteamFriendPlay);
		Type("RoomBar", "Delta");
		Stage.Click(lobby.Buttona[4]);
		// Delta matches no room (only Delta4 exists), so Labella[7] shows a message ending in the
		// typed name; Buttona[12] closes it.
		Assert.True(Stage.RunUntil(() => lobby.Labella[7].GetComponent<GUIText>().text.EndsWith("\nDelta"), 1f));
		Stage.Click(lobby.Buttona[12]);
		Stage.Click(A_menu_map.Singletone.SteamFriendPlay);
		// The bar still holds Delta, so typing 4 makes Delta4, which exists and joins.
		Type("RoomBar", "4");
		Stage.Click(lobby.Buttona[4]);
		Assert.True(Stage.RunUntil(() => Application.loadedLevel == 3, 1f));

		// Clearing the names in memory before LOAD proves they come back from PlayerPrefs: the
		// oldest, Alpha1, is dropped and Delta4 is appended as the third name.
		AWE_trueGlobal.RecentName1 = AWE_trueGlobal.RecentName2 = AWE_trueGlobal.RecentName3 = "";
		A_menu_map.LOAD();
		Assert.Equal(new[] { "Bravo2", "Charl3", "Delta4" }, new[] { AWE_trueGlobal.RecentName1, AWE_trueGlobal.RecentName2, AWE_trueGlobal.RecentName3 });
		NoErrors();
	}
}
