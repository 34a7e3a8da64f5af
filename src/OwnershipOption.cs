/// <summary>Options for how ownership of a networked object is handled.</summary>
public enum OwnershipOption
{
    /// <summary>Ownership is fixed.</summary>
    Fixed,
    /// <summary>Ownership can be taken over.</summary>
    Takeover,
    /// <summary>Ownership has to be requested.</summary>
    Request
}
