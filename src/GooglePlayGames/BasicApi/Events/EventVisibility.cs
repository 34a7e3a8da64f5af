namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Togglable visibility options for the event once fetched.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// The event should be hidden and not shown to players.
        /// </summary>
        Hidden = 1,
        /// <summary>
        /// The event should be shown to the player.
        /// </summary>
        Revealed = 2,
    }
}
