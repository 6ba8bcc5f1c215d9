/*
 * View states for the license window; None is zero, the default value.
 */
namespace LanviTia.Gen7.Swimming.WpfCommon.LicenseWindowModule.Enums;

public enum LicenseWindowViewState
{
    None = default,
    Features,
    Offline
}
