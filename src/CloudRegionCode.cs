/*
 * Region codes with explicit values. none is 4, sitting between jp (3) and au (5) rather than at
 * 0, so a default-initialised field of this type reads as eu, not none.
 */
using UnityEngine;

public enum CloudRegionCode
{
    /// <summary>Value for "not set" or "none".</summary>
    none = 4,

    /// <summary>Europe, Middle East and Africa.</summary>
    eu = 0,

    /// <summary>United States of America, East.</summary>
    us = 1,

    /// <summary>Asia.</summary>
    asia = 2,

    /// <summary>Japan.</summary>
    jp = 3,

    /// <summary>Australia.</summary>
    au = 5,

    /// <summary>United States of America, West.</summary>
    usw = 6,

    /// <summary>South America.</summary>
    sa = 7,

    /// <summary>Canada, East.</summary>
    cae = 8,

    /// <summary>Korea.</summary>
    kr = 9,

    /// <summary>India.</summary>
    @in = 10,
}
