using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Client for reading and advancing Google Play Games events for the signed-in player.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetches all events for the associated player.
        /// </summary>
        /// <param name="source">Whether to load from local cache or ask the network.</param>
        /// <param name="callback">A callback to receive the status and a list of all available
        /// events.</param>
        void FetchAllEvents(DataSource source,
                                 Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches the specified event with eventId.
        /// </summary>
        /// <param name="source">Whether to load from local cache or ask the network.</param>
        /// <param name="eventId">The id of the event that should be fetched.</param>
        /// <param name="callback">A callback to receive the status and the event information.
        /// </param>
        void FetchEvent(DataSource source, string eventId,
                        System.Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments an event by the specified number of steps.
        /// An event's value can be incremented any number of times to represent progression.
        /// </summary>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }  // interface IEventsClient
}  // namespace GooglePlayGames.BasicApi.Events
