/// <summary>Options for "logging level": ErrorsOnly, Informational, Full.</summary>
public enum PhotonLogLevel
{
    /// <summary>Shows errors only.</summary>
    ErrorsOnly,

    /// <summary>Shows some info.</summary>
    Informational,

    /// <summary>Shows all.</summary>
    Full
}
