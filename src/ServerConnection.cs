/// <summary>
/// The currently used server in PhotonNetwork.Server (used in PUN).
/// </summary>
public enum ServerConnection
{
    /// <summary>The client is/was connected to the Master Server (matchmaking).</summary>
    MasterServer,
    /// <summary>The client is/was connected to a Game Server (room).</summary>
    GameServer,
    /// <summary>The client is/was connected to the Name Server and doesn't switch to another server.</summary>
    NameServer
}
