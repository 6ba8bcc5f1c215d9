using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.Gen7.Swimming.WpfCommon.Settings;
using LanviTia.ReportingData;

namespace LanviTia.Gen7.Swimming.WpfCommon.Models;

/// <summary>
/// The client's own settings: one row of the Settings table in the client settings database
/// (defaults in SettingsDbContext). Instance is that row, loaded or created on first use;
/// SaveSettings writes changes back. IsDemo and IsDiagMode come from the command line and are not
/// stored.
/// </summary>
public class ClientSettings : IClientSettings
{
    private static ClientSettings? _instance;

    public static ClientSettings Instance
    {
        get
        {
            lock (ClientSettingsStore.SyncRoot)
            {
                if (_instance == null)
                {
                    var context = ClientSettingsStore.Context;
                    var settings = context.Settings.OrderBy(s => s.Id).FirstOrDefault();
                    if (settings == null)
                    {
                        settings = new ClientSettings();
                        context.Settings.Add(settings);
                        context.SaveChanges();
                    }

                    _instance = settings;
                }

                return _instance;
            }
        }
    }

    // The flags that default to true start true here too: EF Core stores a new row's false
    // explicitly, so only the text columns left null take their database defaults.
    public int Id { get; set; }

    public string? Accent { get; set; }

    public bool AutoPrintOnReset { get; set; }

    public string? Culture { get; set; }

    public bool DisableClientMm { get; set; }

    public bool EnableAnimations { get; set; } = true;

    public bool EnableMeetMgmtExport { get; set; }

    public bool HideVersionInTitle { get; set; }

    [NotMapped]
    public bool IsDemo { get; set; }

    [NotMapped]
    public bool IsDiagMode { get; set; }

    public int LastCourseSelected { get; set; }

    /// <summary>
    /// Timer addresses added by hand, separated by ';'.
    /// </summary>
    public string? ManuallyAddedIpAddresses { get; set; }

    public string? MeetMgmtExportPath { get; set; }

    public LaneMapping OnScreenLaneOrder { get; set; }

    public PaperSizes PaperSize { get; set; }

    public string? SelectedPrinter { get; set; }

    public string? Server { get; set; }

    public bool ShowLengthsCompleted { get; set; } = true;

    public bool ShowPrintPreview { get; set; } = true;

    public bool ShowStartReaction { get; set; } = true;

    public string? Theme { get; set; }

    public void SaveSettings()
    {
        ClientSettingsStore.Save();
    }
}
