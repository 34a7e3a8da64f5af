/*
 * Runs the online menu and match start over Photon. Each frame, Update reads the menu buttons
 * (Buttona) while the map menu mode is 2 and opens windows through MultiplayerWin, which also
 * starts a random room search. The Photon callbacks keep the static PlayersCount in step with the
 * room and write failure text into Labella[7]. When the joiner is in a room, or the master has two
 * players, Update starts the match: it unpauses, and the master sends its settings to the other
 * player by RPC. If the connection or the opponent drops mid-match, the clock decides between a
 * win and the lost window.
 */
using UnityEngine;
using System.Collections;
using ExitGames.Client.Photon.Lite;
using Photon;

public class STEAM_AWE_multiplayer : Photon.MonoBehaviour {
	private int WasPoints_1;
	private int WasPoints_2;
	// Storage location (prefab) for all meteors and other objects
	public GameObject MinePref,ShldPref,SpedPref,SpeedPrefFX,GluePref,BallPref,BlokPref,MeteorPref,MeteorSmokePref,PortalPref, FirewallPref,  RainPref, FansPrefab, SpartaPref, CagePref, CanonPref, CowPref, UfoPref, PlanePref, RocketPref, TornadoPref, TurretPref;
	public GUIText targetsub1; public GUIText targetsub2;
	public GUITexture Pause_Menu,Pause_Pause;
	/// <summary>
	/// Copied from the room's player list on join, connect and disconnect, and set to 0 when
	/// leaving or disconnecting; the master only starts when it is exactly 2.
	/// </summary>
	public static int PlayersCount = 0;
	public Material EyesHappy,CastomEyes1,CastomEyes2;

	public AudioClip[] RedCard=new AudioClip[3];

	// Multiplayer
	private PhotonView photonView;

	public GameObject AllMultiplayerGroup;
	public AWE_window w_Main, w_Privat, w_Friend, w_Random, w_WaitPrivat, w_Lost;
	public AWE_guiProc_image MultBG;
	public AWE_guiProcText[] Labella;
	public AWE_guiProc_button[] Buttona;
	/// <summary>
	/// Seconds left on the search countdown shown in Labella[0]; at 0 the countdown stops unless
	/// MulWinMode is 1.
	/// </summary>
	public static float WaitRandomGame;
	/// <summary>
	/// SaveRecentRequest marks a join by a typed room name, so a match that starts stores that name
	/// among the recent three; ConnectRecent picks which failure text OnPhotonJoinRoomFailed shows.
	/// </summary>
	bool RandomGameCreated, SaveRecentRequest,ConnectRecent;
	public GameObject[] MultText=new GameObject[2];
	public GameObject[] playersTeams=new GameObject[14];
	/// <summary>
	/// Open window: 1 random search, 2 lost, 4 waiting, 1001 friend, -1 none.
	/// </summary>
	int MulWinMode=-1;

	// steamanagement
	static bool WasGuardMy=false;
	int WasClientEyes=-1;

	public void OnJoinedRoom()
	{
		AWE.log_out("Joined to Room");
		PlayersCount = PhotonNetwork.playerList.Length;
				if(MulWinMode==3)
				{
					AWE.log_out("joinedPrivate");
					return;
				}
	}
	/// <summary>
	/// Random.Range on ints excludes the maximum, so room names end in 1000 to 9998; C0 is listed
	/// for the SQL lobby so the "C0 = mode" filter in MultiplayerWin can match this room.
	/// </summary>
	public void OnPhotonRandomJoinFailed()
	{
		AWE.log_out("fail rand");
		PhotonNetwork.CreateRoom("flRnkz2_"+UnityEngine.Random.Range(1000,9999).ToString(),new RoomOptions() { isOpen = true, isVisible = true, maxPlayers = 2 ,customRoomProperties = new ExitGames.Client.Photon.Hashtable() { { "C0",AWE_trueGlobal.GameModeType} }, customRoomPropertiesForLobby=new string[] { "C0" } }, new TypedLobby("myLobby", LobbyType.SqlLobby));
		SaveRecentRequest=false;
	}
	public void OnPhotonJoinRoomFailed()
	{
		AWE.log_out("fail");
		if(ConnectRecent)
		{
			Labella[7].GetComponent<GUIText>().text=Buttona[7].TextLANG[AWE.LANG];
		}
		else
		{Labella[7].GetComponent<GUIText>().text=Buttona[10].TextLANG[AWE.LANG]+'\n'+MultText[1].GetComponent<AWE_guiProcTextBar>().text;}
	}
	public void OnPhotonCreateRoomFailed()
	{
		AWE.log_out("fail");
		Labella[7].GetComponent<GUIText>().text=MultText[0].GetComponent<AWE_guiProcTextBar>().text+'\n'+Buttona[6].TextLANG[AWE.LANG];
	}
	public void OnPhotonPlayerConnected(PhotonPlayer player)
	{
		// A third player is not refused; their buffered RPCs and objects are removed, but they
		// still count in PlayersCount.
		if(PhotonNetwork.playerList.Length<=2)
		{AWE.log_out("Clients="+PhotonNetwork.playerList.Length.ToString());}
		else
		{PhotonNetwork.RemoveRPCs(player);PhotonNetwork.DestroyPlayerObjects(player);}
		PlayersCount=PhotonNetwork.playerList.Length;
	}
	public void OnPhotonPlayerDisconnected(PhotonPlayer player)
	{
		PlayersCount=PhotonNetwork.playerList.Length;
		AWE.log_out("Clients="+PlayersCount.ToString());
		PhotonNetwork.RemoveRPCs(player);
		PhotonNetwork.DestroyPlayerObjects(player);
	}
	public void OnLeftRoom()
	{
		PlayersCount=0;
	}
	public void OnDisconnectedFromPhoton()
	{
		PlayersCount=0;
	}
	/// <summary>
	/// Every window except w_Main and w_Privat is hidden on both paths; zeroing WaitRandomGame
	/// first means only mode 1 restarts the 180 s countdown.
	/// </summary>
	public void MultiplayerWin(bool Visiblity,int WinMode)
	{
		WaitRandomGame=0;
		MulWinMode=WinMode;
		MultBG.SetVisible(Visiblity);
		if(Visiblity)
		{
			w_Main.SetVisible(false);
			w_Privat.SetVisible(false);
			w_Random.SetVisible(false);
			w_Friend.SetVisible(false);
			w_Lost.SetVisible(false);
			w_WaitPrivat.SetVisible(false);
			if(WinMode==1001)
			{
				w_Friend.SetVisible(true);
			}
			else if(WinMode==1)
			{
				SaveRecentRequest=false;
				WaitRandomGame=180;
				w_Random.SetVisible(true);
				ConnectRecent=false;
				// The random join is sent only from the lobby; in any other state the window opens
				// but nothing is requested.
				if(PhotonNetwork.connectionStateDetailed==PeerState.JoinedLobby)
				{
					TypedLobby Lobby1=new TypedLobby("myLobby",LobbyType.SqlLobby);
					string sqlFilter="C0 = "+AWE_trueGlobal.GameModeType;Debug.Log("C0 = "+AWE_trueGlobal.GameModeType);
					PhotonNetwork.JoinRandomRoom(null,0,MatchmakingMode.FillRoom,Lobby1,sqlFilter);
				}
			}
			else if(WinMode==2)
			{
				w_Lost.SetVisible(true);
			}
			else if(WinMode==4)
			{
				w_WaitPrivat.SetVisible(true);
			}
		}
		else
		{
			MulWinMode=-1;
			w_Friend.SetVisible(false);w_Random.SetVisible(false);w_Lost.SetVisible(false);w_WaitPrivat.SetVisible(false);
		}
	}

	private void OnDestroy()
	{
		if(AWE.NewRenderMode!=3)
		{
			if(PhotonNetwork.connectionStateDetailed==PeerState.Joined)
			{
				PhotonNetwork.LeaveRoom();AWE.log_out("Leave Room");
			}
			PhotonNetwork.Disconnect();AWE.log_out("Photon Dissconnect!");
		}
	}
	void Start () {
		photonView=PhotonView.Get(this);
		// On the map it waits switched off until the menu enables it; in the match it runs on.
		if(AWE.RenderMode!=3)
		gameObject.SetActive(false);

	}
	void Update () {
		if(AWE_trueGlobal.MapMenuMode==2)
		{
			if(Buttona[1].Action)
			{
				MultiplayerWin(true,1);
			}
			// Example: 125.4 s rounds to 125, so Sec/60 is 2 and Sec%60 is 5, which takes the ":0"
			// branch and shows 2:05.
			if(MulWinMode==1 || WaitRandomGame>0)
			{
				WaitRandomGame-=Time.deltaTime;
				int Sec=Mathf.RoundToInt(WaitRandomGame);
				if(Sec%60>=10)
				{
				Labella[0].GetComponent<GUIText>().text=Labella[0].TextLANG[AWE.LANG]+'\n'+(Sec/60).ToString()+":"+(Sec%60).ToString()+Buttona[3].TextLANG[AWE.LANG];
				}
				else
				{
				Labella[0].GetComponent<GUIText>().text=Labella[0].TextLANG[AWE.LANG]+'\n'+(Sec/60).ToString()+":0"+(Sec%60).ToString()+Buttona[3].TextLANG[AWE.LANG];
				}
				if(WaitRandomGame<=0)
				{
					WaitRandomGame=180;
				}
			}
			// Button 5 also stores the name typed in MultText[0], but only if it has six or more
			// characters.
			if(Buttona[3].Action || Buttona[5].Action)
			{
				WaitRandomGame=0;
				MultiplayerWin(false,0);
				if(Buttona[5].Action)
				{
					string wasName=MultText[0].GetComponent<AWE_guiProcTextBar>().text;
					if(wasName.Length>=6)
					{
						AWE_trueGlobal.Name=wasName;
						AWE.SAVE_string("Name", AWE_trueGlobal.Name);
					}
				}
				if(PhotonNetwork.connectionStateDetailed==PeerState.Joined || PhotonNetwork.connectionStateDetailed==PeerState.Joining)
				{
					PhotonNetwork.LeaveRoom();AWE.log_out("Leave Room");
				}
			}
			if(Buttona[7].Action || Buttona[12].Action)
			{
				WaitRandomGame=0;
				MultiplayerWin(false,1001);
				AWE_trueGlobal.SteamLobbyCreated=false;
				A_menu_map.Singletone.SteamRandomPlay.GetComponent<AWE_gui>().SetVisible(true);
				A_menu_map.Singletone.SteamFriendPlay.GetComponent<AWE_gui>().SetVisible(true);
				if(PhotonNetwork.connectionStateDetailed==PeerState.Joined || PhotonNetwork.connectionStateDetailed==PeerState.Joining)
				{
					PhotonNetwork.LeaveRoom();AWE.log_out("Leave Room");
				}
			}
			// The MulWinMode!=4 test keeps this from reopening the waiting window on every frame
			// while the Steam lobby waits.
			if(A_menu_map.Singletone!=null && MulWinMode!=4 && AWE_trueGlobal.SteamLobbyCreated && !AWE_trueGlobal.SteamLobbyJoinServer)
			{
				MultiplayerWin(true,4);
				MultBG.GetComponent<GUITexture>().texture=A_menu_map.Singletone.BackWaiting;
				MultBG.PercentWidth=0.5f;MultBG.PercentHeight=0.25f;
			}
			if(Buttona[4].Action)
			{
				Labella[7].Refreh_Text_Lang();

				MultiplayerWin(true,4);
				ConnectRecent=false;
				if(PhotonNetwork.connectionStateDetailed==PeerState.JoinedLobby)
				{
					// SaveRecentRequest is set only when the join is actually sent, so the typed
					// name is saved only for a real attempt.
					PhotonNetwork.JoinRoom(MultText[1].GetComponent<AWE_guiProcTextBar>().text);
					SaveRecentRequest=true;
				}
			}
			// Buttons 8, 9 and 10 rejoin RecentName1, RecentName2 and RecentName3.
			if(Buttona[8].Action)
			{
				MultiplayerWin(true,4);
				ConnectRecent=true;
				if(PhotonNetwork.connectionStateDetailed==PeerState.JoinedLobby)
				{
					PhotonNetwork.JoinRoom(AWE_trueGlobal.RecentName1);
				}
			}
			if(Buttona[9].Action)
			{
				MultiplayerWin(true,4);
				ConnectRecent=true;
				if(PhotonNetwork.connectionStateDetailed==PeerState.JoinedLobby)
				{
					PhotonNetwork.JoinRoom(AWE_trueGlobal.RecentName2);
				}
			}
			if(Buttona[10].Action)
			{
				MultiplayerWin(true,4);
				ConnectRecent=true;
				if(PhotonNetwork.connectionStateDetailed==PeerState.JoinedLobby)
				{
					PhotonNetwork.JoinRoom(AWE_trueGlobal.RecentName3);
				}
			}
			if(Buttona[11].Action)
			{
				if(PhotonNetwork.connectionStateDetailed==PeerState.Joined)
				{
				PhotonNetwork.LeaveRoom();
				PhotonNetwork.Disconnect();
				}
				AWE.SetRenderMode(2);
			}
			if(A_AbilProc.BeginWaitTimer==7 && MulWinMode!=2)
			{
				// The joiner may start as soon as it is in the room; the master must also have
				// exactly two players.
				if(!PhotonNetwork.isMasterClient && PhotonNetwork.connectionStateDetailed == PeerState.Joined || (PlayersCount==2 && PhotonNetwork.isMasterClient && PhotonNetwork.connectionStateDetailed == PeerState.Joined))
				{
					MultiplayerWin(false,0);
					if(SaveRecentRequest)
					{
						SaveRecentRequest=false;
						string WasName=MultText[1].GetComponent<AWE_guiProcTextBar>().text;
						// The new name fills the first slot holding fewer than six characters;
						// with all three full, the list shifts and drops RecentName1, so A, B, C
						// plus D becomes B, C, D.
						if(WasName!=AWE_trueGlobal.RecentName1 && WasName!=AWE_trueGlobal.RecentName2 && WasName!=AWE_trueGlobal.RecentName3)
						{
							if(AWE_trueGlobal.RecentName1.Length<6)
							{
								AWE_trueGlobal.RecentName1=WasName;
							}
							else if(AWE_trueGlobal.RecentName2.Length<6)
							{
								AWE_trueGlobal.RecentName2=WasName;
							}
							else if(AWE_trueGlobal.RecentName3.Length<6)
							{
								AWE_trueGlobal.RecentName3=WasName;
							}
							else
							{
								AWE_trueGlobal.RecentName1=AWE_trueGlobal.RecentName2;
								AWE_trueGlobal.RecentName2=AWE_trueGlobal.RecentName3;
								AWE_trueGlobal.RecentName3=WasName;
							}
							A_menu_map.SAVE();
						}
					}
					// Moving the timer off 7 makes this start block run only once.
					A_AbilProc.BeginWaitTimer=3;
					if(PlayersCount==2 && PhotonNetwork.isMasterClient && PhotonNetwork.connectionStateDetailed == PeerState.Joined)
					{
						A_AbilProc.IsMultiplayer=false;

						// Example: GradesCur[4]=5 sends 0.35; GradesCur[5]=5 sends 0.06 and 1.0.
						photonView.RPC("SendServerInfo", PhotonTargets.Others, 0.25f+AWE_trueGlobal.GradesCur[4]*0.02f, 0.1f-AWE_trueGlobal.GradesCur[5]*0.008f, 0.9f+AWE_trueGlobal.GradesCur[5]*0.02f, AWE_trueGlobal.CountrySelectedTeam1, AWE_trueGlobal.hatSelectedTeam1, AWE_trueGlobal.eyeSelectedTeam1, AWE_trueGlobal.team1_TargSmall1, AWE_trueGlobal.team2_TargSmall1, AWE_trueGlobal.team1_TargSmall2, AWE_trueGlobal.team2_TargSmall2);

						foreach(GameObject EnemyNetTeam in GameObject.FindGameObjectsWithTag("team2"))
						{
							DestroyImmediate(EnemyNetTeam.GetComponent<A_PlayerAI>().Greenlight);
						}
					}
					else
					{
						A_AbilProc.IsMultiplayer=true;
					}
					AWE_trueGlobal.Pause=false;
				}
			}
			// In a running match, losing the server, leaving the room, or a master without exactly
			// two players ends it.
			if(AWE_trueGlobal.WinLose==0 && AWE_trueGlobal.BeginMatch)
			{
				if(!PhotonNetwork.connected || PhotonNetwork.connectionStateDetailed!=PeerState.Joined || (PhotonNetwork.isMasterClient && PlayersCount!=2))
				{
					A_AbilProc.InstrumentSlot=-1;
					A_AbilProc.InstrumentType=-1;
					// Only acts with no window open; once the lost window sets MulWinMode to 2,
					// this block and the start block both stay idle.
					if(MulWinMode==-1)
					{
					PhotonNetwork.LeaveRoom();
					// The clock is tested as a whole: under 2:45 left (15 s of the 3:00 played),
					// e.g. 1:50, the drop gives the win; earlier it shows the lost window.
					if(AWE_trueGlobal.min*60+AWE_trueGlobal.sec<165)
					{
						AWE_trueGlobal.WinLose=1;
						AWE_trueGlobal.min=0;
						AWE_trueGlobal.sec=0;
					}
					else
					{
						MultiplayerWin(true,2);AWE_trueGlobal.BeginMatch=false;
						A_AbilProc.BeginWaitTimer=7;
					}
					}
				}
			}
			// Checked on every frame, so the match starts as soon as the start conditions hold,
			// even before the wait timer reaches 7.
			if(PhotonNetwork.connectionStateDetailed == PeerState.Joined && (PlayersCount==2 && PhotonNetwork.isMasterClient || !PhotonNetwork.isMasterClient))
			{
				AWE_trueGlobal.BeginSteamRandom=true;
				AWE.SetRenderMode(3);
			}
		}
	}
	/// <summary>
	/// Photon calls this for synced views; nothing is written or read here.
	/// </summary>
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
	}
}
