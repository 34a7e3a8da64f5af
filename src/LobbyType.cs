/// <summary>Defines the types of lobbies available. For now defines how matchmaking is handled.</summary>
public enum LobbyType : byte
{
    /// <summary>This lobby is used unless another is defined by game or matchmaking code.</summary>
    Default = 0,
    /// <summary>Matchmaking can filter for properties and string matches.</summary>
    SqlLobby = 2
}
