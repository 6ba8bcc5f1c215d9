/*
 * Init-only settings for the firmware update service, plus a constant Name string.
 */
namespace LanviTia.Gen7.Swimming.WpfCommon.Services.FirmwareUpdateService;

public class FirmwareUpdateServiceOptions
{
    public const string Name = "FirmwareUpdateService";

    public string FirmwareRequestUri { get; init; }
    public string SwimSoftwareProductName { get; init; }
}
