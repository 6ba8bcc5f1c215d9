/*
 * Two init-only client flags, plus a constant Name string for this options type.
 */
namespace LanviTia.Gen7.Swimming.WpfCommon.Services.ClientOptions;

public class ClientOptions
{
    public const string Name = "ClientOptions";

    public bool DisableMeetMgmtUsbToUsb { get; init; }
    public bool HideVersionInTitle { get; init; }
}
