using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.SemVer;

using Microsoft.Extensions.Logging;

using Newtonsoft.Json;

namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
///     Provides key information about the operation of the Swimming server.
/// </summary>
/// <param name="Version">The version number of the server software corresponding to this information.</param>
/// <param name="PlatformType">The kind of board or "platform" under which the server application is running.</param>
/// <param name="SemanticVersion">
///     Full SemVer notation of the server application's version number, with major, minor and
///     patch information as well as (optionally) any release candidate or official release indicator.
/// </param>
/// <param name="SerialNumber">The five-digit serial number of the backplane, expressed as a string.</param>
/// <param name="BackplaneType">The design of the WRC-Backplane in use by the server application.</param>
/// <param name="LogLevel">
///     The maximum logging level in effect when this information was gathered. A null value indicates
///     that the client is not authorized to change this level.
/// </param>
public record ServerInfo([JsonProperty] System.Version Version, PlatformType PlatformType, SemanticVersion SemanticVersion,
                         string                 SerialNumber, BackplaneType BackplaneType, LogLevel? LogLevel);
