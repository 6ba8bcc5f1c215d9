using System;
using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.Common.OtherModels;

/// <summary>
/// The licence file read from JSON. Callers enable only the features whose Expiration lies in the
/// future.
/// </summary>
public class License
{
    public List<LicenseFeature> FeatureCollection { get; set; }
}

/// <summary>
/// One licensed feature: its name (see SwimmingConstants.ScoreboardLicensedFeatures) and when it
/// expires.
/// </summary>
public class LicenseFeature
{
    public DateTimeOffset Expiration { get; set; }

    public string Name { get; set; }
}
