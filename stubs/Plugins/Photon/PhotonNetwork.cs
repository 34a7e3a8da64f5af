// Stand-in for the Photon PUN classic client: an in-process room service, no server.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using ExitGames.Client.Photon;

public enum PeerState { PeerCreated, ConnectingToMasterserver, ConnectedToMaster, JoinedLobby, Joining, Joined, Leaving, Disconnected }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered }

public class PunRPC : Attribute { }

public class TypedLobby
{
	public string name;
	public LobbyType type;
	public TypedLobby(string name, LobbyType type) { this.name = name; this.type = type; }
}

public class RoomOptions
{
	public bool isOpen = true, isVisible = true;
	public int maxPlayers;
	public Hashtable customRoomProperties;
	public string[] customRoomPropertiesForLobby;
}

public class PhotonPlayer
{
	public int ID = -1;
	public bool isLocal;
}

public class PhotonStream { }

public class PhotonMessageInfo { }

public class Room
{
	public string name;
	public int maxPlayers;
	public bool open = true, visible = true;
	public Hashtable customProperties = new Hashtable();
	public List<PhotonPlayer> players = new List<PhotonPlayer>();
	int lastId;
	public int playerCount { get { return players.Count; } }
	internal bool CanJoin { get { return open && (maxPlayers == 0 || players.Count < maxPlayers); } }
	internal PhotonPlayer Add(PhotonPlayer p) { p.ID = ++lastId; players.Add(p); return p; }
}

public static class PhotonNetwork
{
	/// <summary>Every room on the service, the local one and those other players made.</summary>
	public static List<Room> rooms = new List<Room>();
	/// <summary>RPCs sent by local PhotonViews: method name and arguments.</summary>
	public static List<KeyValuePair<string, object[]>> SentRPCs = new List<KeyValuePair<string, object[]>>();
	public static PeerState connectionStateDetailed { get; private set; }
	public static Room room { get; private set; }
	public static PhotonPlayer player = new PhotonPlayer { isLocal = true };

	struct Pending { public int frame; public Action act; }
	static List<Pending> queue = new List<Pending>();
	static PhotonMono mono;

	public static bool connected { get { return state != PeerState.PeerCreated && state != PeerState.ConnectingToMasterserver && state != PeerState.Disconnected; } }
	public static bool isMasterClient { get { return room != null && room.players[0] == player; } }
	public static PhotonPlayer[] playerList { get { return room != null ? room.players.ToArray() : new PhotonPlayer[0]; } }

	static PeerState state { get { return connectionStateDetailed; } set { connectionStateDetailed = value; } }
	static bool OnMaster { get { return state == PeerState.ConnectedToMaster || state == PeerState.JoinedLobby; } }

	/// <summary>
	/// The gameVersion argument is ignored here, so clients of every version meet in one room list,
	/// unlike Photon, which keeps players of different game versions apart.
	/// </summary>
	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (state != PeerState.PeerCreated && state != PeerState.Disconnected) return false;
		state = PeerState.ConnectingToMasterserver;
		Later(delegate { state = PeerState.ConnectedToMaster; Send("OnConnectedToPhoton"); Send("OnConnectedToMaster"); });
		return true;
	}

	/// <summary>
	/// The typedLobby argument is ignored here and by CreateRoom, so every room sits in one shared
	/// list, unlike Photon, where a room is listed only in the lobby it was made in.
	/// </summary>
	public static bool JoinLobby(TypedLobby typedLobby)
	{
		if (state != PeerState.ConnectedToMaster) return false;
		Later(delegate { if (state == PeerState.ConnectedToMaster) { state = PeerState.JoinedLobby; Send("OnJoinedLobby"); } });
		return true;
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		return Join(delegate {
			if (rooms.Exists(r => r.name == roomName)) return "OnPhotonCreateRoomFailed";
			Room n = new Room { name = roomName ?? Guid.NewGuid().ToString(), maxPlayers = roomOptions.maxPlayers, open = roomOptions.isOpen, visible = roomOptions.isVisible };
			if (roomOptions.customRoomProperties != null) n.customProperties = roomOptions.customRoomProperties;
			rooms.Add(n);
			Enter(n);
			Send("OnCreatedRoom");
			return "OnJoinedRoom";
		});
	}

	/// <summary>
	/// The matchingType and expectedUsers arguments are ignored here: the first room in list order
	/// that passes every check is joined, whereas Photon's RandomMatching mode picks at random
	/// among the matching rooms.
	/// </summary>
	public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers, MatchmakingMode matchingType, TypedLobby typedLobby, string sqlLobbyFilter, string[] expectedUsers = null)
	{
		return Join(delegate {
			foreach (Room r in rooms)
			{
				bool ok = r.CanJoin && r.visible && (expectedMaxPlayers == 0 || r.maxPlayers == expectedMaxPlayers) && SqlFilter.Matches(sqlLobbyFilter, r.customProperties);
				if (expectedCustomRoomProperties != null)
					foreach (KeyValuePair<object, object> e in expectedCustomRoomProperties)
						ok &= r.customProperties.ContainsKey(e.Key) && Equals(r.customProperties[e.Key], e.Value);
				if (ok) { Enter(r); return "OnJoinedRoom"; }
			}
			return "OnPhotonRandomJoinFailed";
		});
	}

	public static bool JoinRoom(string roomName)
	{
		return Join(delegate {
			Room r = rooms.Find(x => x.name == roomName);
			if (r == null || !r.CanJoin) return "OnPhotonJoinRoomFailed";
			Enter(r);
			return "OnJoinedRoom";
		});
	}

	// A join is answered on the next frame; the answer names the callback, a failure goes back to where it came from.
	static bool Join(Func<string> answer)
	{
		if (!OnMaster) return false;
		PeerState back = state;
		state = PeerState.Joining;
		Later(delegate {
			if (state != PeerState.Joining) return;
			state = back;
			Send(answer());
		});
		return true;
	}

	static void Enter(Room r) { room = r; r.Add(player); state = PeerState.Joined; }

	static void Leave()
	{
		if (room == null) return;
		room.players.Remove(player);
		if (room.players.Count == 0) rooms.Remove(room);
		room = null;
	}

	public static bool LeaveRoom()
	{
		if (state != PeerState.Joined && state != PeerState.Joining) return false;
		state = PeerState.Leaving;
		Later(delegate { Leave(); state = PeerState.ConnectedToMaster; Send("OnLeftRoom"); Send("OnConnectedToMaster"); });
		return true;
	}

	public static void Disconnect()
	{
		if (state == PeerState.PeerCreated || state == PeerState.Disconnected) return;
		Leave();
		queue.Clear();
		state = PeerState.Disconnected;
		Later(delegate { Send("OnDisconnectedFromPhoton"); });
	}

	// No buffered RPCs and no network-instantiated objects exist here, so there is nothing to remove.
	public static void RemoveRPCs(PhotonPlayer targetPlayer) { }
	public static void DestroyPlayerObjects(PhotonPlayer targetPlayer) { }

	/// <summary>Host: a room another player made, with that player in it.</summary>
	public static void HostCreateRemoteRoom(string name, Hashtable props, int maxPlayers)
	{
		Room r = new Room { name = name, maxPlayers = maxPlayers };
		if (props != null) r.customProperties = props;
		r.Add(new PhotonPlayer());
		rooms.Add(r);
	}

	/// <summary>Host: a second player joins the local room (if it has space); OnPhotonPlayerConnected next frame.</summary>
	public static void HostRemotePlayerJoins()
	{
		Room r = room;
		Later(delegate { if (r != null && room == r && r.CanJoin) Send("OnPhotonPlayerConnected", r.Add(new PhotonPlayer())); });
	}

	/// <summary>Host: the last remote player leaves the local room; OnPhotonPlayerDisconnected next frame.</summary>
	public static void HostRemotePlayerLeaves()
	{
		Room r = room;
		Later(delegate {
			PhotonPlayer p = r != null && room == r ? r.players.FindLast(x => !x.isLocal) : null;
			if (p != null) { r.players.Remove(p); Send("OnPhotonPlayerDisconnected", p); }
		});
	}

	/// <summary>Host: an RPC from the other side, delivered to every local PhotonView's [PunRPC] method.</summary>
	public static void HostRemoteRPC(string methodName, params object[] parameters)
	{
		foreach (PhotonView v in UnityEngine.Object.FindObjectsOfType<PhotonView>()) Deliver(v.gameObject, methodName, parameters);
	}

	public static void HostReset()
	{
		rooms.Clear();
		queue.Clear();
		SentRPCs.Clear();
		room = null;
		player = new PhotonPlayer { isLocal = true };
		state = PeerState.PeerCreated;
	}

	static void Later(Action act)
	{
		if (mono == null)
		{
			GameObject go = new GameObject("PhotonMono");
			UnityEngine.Object.DontDestroyOnLoad(go);
			mono = go.AddComponent<PhotonMono>();
		}
		queue.Add(new Pending { frame = Time.frameCount, act = act });
	}

	internal static void Pump()
	{
		for (int i = 0; i < queue.Count; )
		{
			if (queue[i].frame >= Time.frameCount) { i++; continue; }
			Action a = queue[i].act;
			queue.RemoveAt(i);
			a();
		}
	}

	// PUN calls its callbacks by name on every active behaviour.
	static void Send(string method, params object[] args)
	{
		foreach (UnityEngine.MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>())
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && b != null) m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
		}
	}

	internal static void Deliver(GameObject go, string method, object[] args)
	{
		foreach (UnityEngine.MonoBehaviour b in go.GetComponents<UnityEngine.MonoBehaviour>())
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.IsDefined(typeof(PunRPC), true)) m.Invoke(b, args);
		}
	}
}

class PhotonMono : UnityEngine.MonoBehaviour
{
	void Update() { PhotonNetwork.Pump(); }
}
