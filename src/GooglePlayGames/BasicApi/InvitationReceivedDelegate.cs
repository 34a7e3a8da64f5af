using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Event handler sort of delegate that receives notifications for when an invitation to
    /// a multiplayer game is received.
    /// </summary>
    public delegate void InvitationReceivedDelegate(
        GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, 
        bool shouldAutoAccept);
}
