#pragma warning disable 1591

/// <summary>
/// Options for authentication modes. Login via: Custom, Steam, Facebook or None (to join the default "Guest" user's account).
/// </summary>
public enum CustomAuthenticationType : byte
{
    /// <summary>Use a custom authentification service.</summary>
    Custom = 0,
    /// <summary>Authenticates users by their Steam Account. Set auth values accordingly!</summary>
    Steam = 1,
    /// <summary>Authenticates users by their Facebook Account. Set auth values accordingly!</summary>
    Facebook = 2,
    /// <summary>Disables authentication.</summary>
    None = byte.MaxValue
}
