/// <summary>
/// Values follow declaration order. Keep members in place, since none already sits between jp and
/// au.
/// </summary>
public enum CloudRegionCode
{
    /// <summary>The best region was europe.</summary>
    eu,
    /// <summary>Best region is North America.</summary>
    us,
    /// <summary>The best region was asia.</summary>
    asia,
    /// <summary>The best region was japan.</summary>
    jp,
    /// <summary>Unset - Reserved for internal use.</summary>
    none,
    /// <summary>The best region was australia.</summary>
    au
}
