/// <summary>
/// Defines how the room list should be fetched and delivered by the server based on the SQL filter.
/// </summary>
public enum MatchmakingMode : byte
{
    /// <summary>
    /// Fills up rooms (oldest first) to get players together as fast as possible. Default.
    /// </summary>
    FillRoom,

    /// <summary>
    /// Distributes players across available rooms sequentially but takes filter into account. Without filter, rooms get players evenly distributed.
    /// </summary>
    SerialMatching,

    /// <summary>
    /// Joins a (fully) random room. Expected filter value: empty Hashtable.
    /// </summary>
    RandomMatching
}
