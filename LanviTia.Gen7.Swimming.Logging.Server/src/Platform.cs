using System;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Logging;

/// <summary>
/// What the server runs on.
/// </summary>
public static class Platform
{
    /// <summary>
    /// True only under the Mono runtime (the timer's own Linux install); false under .NET.
    /// </summary>
    public static bool IsRunningOnMono() => Type.GetType("Mono.Runtime") != null;

    /// <summary>
    /// The operating system; anything that is neither Windows nor macOS counts as Linux.
    /// </summary>
    public static PlatformType RunningPlatform() =>
        OperatingSystem.IsWindows() ? PlatformType.Windows
        : OperatingSystem.IsMacOS() ? PlatformType.Mac
        : PlatformType.Linux;
}
