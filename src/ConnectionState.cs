/// <summary>
/// Values follow declaration order, so InitializingApplication is last even though it happens
/// before any connection.
/// </summary>
public enum ConnectionState
    {
        /// <summary>Offline or not connected to Photon. Connect to continue.</summary>
        Disconnected,
        /// <summary>Contacting Photon. Usually the act of connecting.</summary>
        Connecting,
        /// <summary>The client is connected to a Master Server or Game Server (use State for details).</summary>
        Connected,
        /// <summary> Connection is being closed.</summary>
        Disconnecting,
        /// <summary> Initializing Unity application (no connection established, yet).</summary>
        InitializingApplication,
    }
