using UnityEngine;

/// <summary>
/// Photon side of the online mode: connects on the online map, joins the SQL lobby that
/// STEAM_AWE_multiplayer matches in, keeps the room's player count and takes the host's settings.
/// </summary>
public class AWE_multiplayer : Photon.MonoBehaviour {
	/// <summary>
	/// Players in the room, kept from the Photon player list every frame; 0 outside a room.
	/// </summary>
	public static int PlayersCount = 0;

	void Start () {
		if(AWE_trueGlobal.MapMenuMode==2 && !PhotonNetwork.connected)
		{
			PhotonNetwork.ConnectUsingSettings("1.0");
		}
	}
	void Update () {
		PlayersCount=0;
		if(PhotonNetwork.connectionStateDetailed==PeerState.Joined)
		{
			PlayersCount=PhotonNetwork.playerList.Length;
			// Set again after A_AbilProc.Awake clears it in the match scene.
			AWE_trueGlobal.PhotonMaster=PhotonNetwork.isMasterClient;
		}
	}
	// Also called after leaving a room, so the lobby is joined again.
	public void OnConnectedToMaster()
	{
		PhotonNetwork.JoinLobby(new TypedLobby("myLobby",LobbyType.SqlLobby));
	}
	/// <summary>
	/// Sent by the master (STEAM_AWE_multiplayer) to the other player. The master plays team 1 on
	/// both screens (A_AbilProc gives this client's guard to team 2 and inverts its result), so its
	/// look dresses team 1 and the own look team 2, the saved own look left as it is. This client's
	/// goals are the master's own ones, reached by team 2, as A_AbilProc judges the exact score, so
	/// the small targets swap. The floats (grades 4 and 5) and the eyes have no use here.
	/// </summary>
	[PunRPC]
	void SendServerInfo(float grade4, float grade5a, float grade5b, int country, int hat, int eye, int t1Small1, int t2Small1, int t1Small2, int t2Small2)
	{
		A_AbilProc.SetTeamsVisual(country, hat, AWE_trueGlobal.CountrySelectedTeam1, AWE_trueGlobal.hatSelectedTeam1);
		AWE_trueGlobal.team1_TargSmall1=t2Small1;
		AWE_trueGlobal.team2_TargSmall1=t1Small1;
		AWE_trueGlobal.team1_TargSmall2=t2Small2;
		AWE_trueGlobal.team2_TargSmall2=t1Small2;
	}
}
