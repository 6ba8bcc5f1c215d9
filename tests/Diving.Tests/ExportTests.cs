/*
 * Checks that a diving event's CSV and XML exports both list its divers by their Order value
 * rather than by the order they were added, and that a CSV field containing a comma comes out
 * quoted.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Models;
using Xunit;

namespace Diving.Tests;

/// <summary>
/// The operations screen's exports (027 ExportCSVNames, ExportDisplayLinkNames) hand
/// the current event to these calls.
/// </summary>
public class ExportTests
{
    [Fact]
    public void NamesExportsListTheDiversInDivingOrder()
    {
        var evt = new DivingEvent { EventNumber = 4, EventGender = Gender.Girls, EventType = EventType.OneMeter, DivingBoard = DivingBoard.OneMeter, JudgePattern = new JudgePattern() };
        var team = new Team { Name = "North, East" };
        evt.Divers.Add(new Diver { DivingEvent = evt, Order = 2, Athlete = new Athlete { Name = "Bo Kim", Team = team } });
        // Adding order 2 before order 1 makes the sort visible: an unsorted export would start
        // with Bo Kim.
        evt.Divers.Add(new Diver { DivingEvent = evt, Order = 1, Athlete = new Athlete { Name = "Ann Lee", Team = team } });

        var csv = new StringWriter();
        evt.ExportToCsv(csv);
        // The first line is skipped as a header, leaving one row per diver. RemoveEmptyEntries
        // drops the empty piece after the final newline.
        var rows = csv.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Skip(1).ToList();
        Assert.Equal(2, rows.Count);
        Assert.StartsWith("1,", rows[0]);
        // Splitting on '\n' alone leaves a '\r' on CRLF lines, which would break EndsWith.
        Assert.EndsWith("\"North, East\"", rows[1].TrimEnd('\r'));   // a comma in a field is quoted

        var xml = new StringWriter();
        evt.ExportToXml(xml);
        var divers = XDocument.Parse(xml.ToString()).Root!.Elements("diver").ToList();
        Assert.Equal(new[] { "1", "2" }, divers.Select(d => (string)d.Attribute("order")));
    }
}
