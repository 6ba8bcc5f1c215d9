/*
 * Holds the firmware list address and the product name queried on the update server.
 */
namespace LanviTia.Gen7.Swimming.ClientShared.Services;

public class FirmwareUpdateServiceOptions
{
  public const string Name = "FirmwareUpdateService";

  public string FirmwareRequestUri { get; init; } = null!;

  public string SwimSoftwareProductName { get; init; } = null!;
}
