using CsvHelper.Configuration;

namespace LanviTia.Gen7.Diving.OperationsModule.Helpers;

/// <summary>
/// One row of a myIHSAA dive file: one dive of one diver. The import groups rows by diver and
/// school; the export writes one row per dive with the judges' awards and the dive's status. Every
/// field is kept as text, as it stands in the file.
/// </summary>
public class ImportDataMyIhsaa
{
    public string MeetDate { get; set; }
    public string Host { get; set; }
    public string Diver { get; set; }
    public string School { get; set; }
    public string Alternate { get; set; }
    public string Order { get; set; }
    public string DiveID { get; set; }
    public string DiveNumber { get; set; }
    public string DD { get; set; }
    public string VolOpt { get; set; }
    public string ScoresCount { get; set; }
    public string J1 { get; set; }
    public string J2 { get; set; }
    public string J3 { get; set; }
    public string J4 { get; set; }
    public string J5 { get; set; }
    public string J6 { get; set; }
    public string J7 { get; set; }
    public string Status { get; set; }
}

/// <summary>
/// The column layout of a myIHSAA dive file, used both to read an import and to write the export,
/// so an exported file reads back the same way. Columns are taken by position (the header row is
/// skipped on reading and written with these names on export).
/// </summary>
public sealed class ImportDataMyIhsaaMap : ClassMap<ImportDataMyIhsaa>
{
    public ImportDataMyIhsaaMap()
    {
        Map(m => m.MeetDate).Index(0);
        Map(m => m.Host).Index(1);
        Map(m => m.Diver).Index(2);
        Map(m => m.School).Index(3);
        Map(m => m.Alternate).Index(4);
        Map(m => m.Order).Index(5);
        Map(m => m.DiveID).Index(6);
        Map(m => m.DiveNumber).Index(7);
        Map(m => m.DD).Index(8);
        Map(m => m.VolOpt).Index(9);
        Map(m => m.ScoresCount).Index(10);
        Map(m => m.J1).Index(11);
        Map(m => m.J2).Index(12);
        Map(m => m.J3).Index(13);
        Map(m => m.J4).Index(14);
        Map(m => m.J5).Index(15);
        Map(m => m.J6).Index(16);
        Map(m => m.J7).Index(17);
        Map(m => m.Status).Index(18);
    }
}
