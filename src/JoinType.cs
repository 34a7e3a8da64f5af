/// <summary>Used as parameter in OpJoinRoom() to define how this join should work.</summary>
internal enum JoinType
{
    /// <summary>Sample: The room options will be applied and if the room already existed the creation will fail. Rejoins to normal room.</summary>
    CreateGame,

    /// <summary>Sample: Usual join. Will only work if room is found.</summary>
    JoinGame,

    /// <summary>Sample: Finds a cheap room, picks up amounts if players set (for team amounts).</summary>
    JoinRandomGame,

    /// <summary>Sample: Used in matchmaking. This will create missing rooms on demand.</summary>
    JoinOrCreateOnDemand
}
