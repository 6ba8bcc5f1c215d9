using System.Text;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.MMConnections.Services;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace Server.Network.Tests;

public class MeetMgmtStartListTests
{
    /// <summary>
    /// The smallest subclass of the abstract UDP service: datagrams go to ParseData as the timer's
    /// UDP listener passes them; saved start lists are kept.
    /// </summary>
    private sealed class CapturingService() : BaseMeetMgmtAlphaService(NullLogger<BaseMeetMgmtAlphaService>.Instance)
    {
        public List<StartList> StartLists { get; } = new();
        public List<string> Written { get; } = new();

        public void Receive(byte[] datagram) => ParseData(datagram);

        public override Task<bool> ChangePort(int port, bool reopen = false) => Task.FromResult(true);
        public override Task<bool> Close() => Task.FromResult(true);
        public override Task<bool> Open() => Task.FromResult(true);
        protected override void SaveCompleteResults(MeetMgmtEventResults results) { }
        protected override void SaveStartList(StartList startList) => StartLists.Add(startList);
        protected override void SaveTeamScores(MeetMgmtTeamScores scores) { }
        protected override void Write(string data) => Written.Add(data);
    }

    private static void Put(char[] packet, int offset, string text) => text.CopyTo(0, packet, offset, text.Length);

    /// <summary>
    /// A 502-character start-list packet: CR, format digit '1' at index 3, title at 8, record and
    /// qualifying times at 98 and 107, ten 38-character lanes from 116, event and heat at 496 and 499.
    /// </summary>
    private static byte[] StartListPacket()
    {
        var packet = Enumerable.Repeat(' ', 502).ToArray();
        packet[0] = '\r';
        Put(packet, 1, "001");
        Put(packet, 8, "Girls 100 Yard Freestyle");
        Put(packet, 98, "   52.3");
        Put(packet, 107, " 1:00.5");
        Put(packet, 116 + 1, "Smith, Anna");
        Put(packet, 116 + 21, "ABC");
        Put(packet, 116 + 38 * 3 + 1, "O'Neil-Ray");
        Put(packet, 496, " 12");
        Put(packet, 499, "  3");
        return Encoding.ASCII.GetBytes(packet);
    }

    [Fact]
    public void Start_list_packet_split_over_two_datagrams_is_parsed_into_one_start_list()
    {
        var service = new CapturingService();
        var packet = StartListPacket();

        // Noise before the CR is dropped; the packet ends by length, not by 0x04.
        service.Receive(new byte[] { 0x41, 0x04 }.Concat(packet.Take(200)).ToArray());
        service.Receive(packet.Skip(200).ToArray());

        var startList = Assert.Single(service.StartLists);
        Assert.Equal((12, 3), (startList.EventNumber, startList.HeatNumber));
        Assert.Equal("Girls 100 Yard Freestyle", startList.EventTitle);
        Assert.Equal(TimeSpan.FromSeconds(52.3), startList.RecordTime1);
        Assert.Equal(TimeSpan.FromSeconds(60.5), startList.RecordTime2);
        Assert.Equal(10, startList.Lanes.Count);
        Assert.Equal((1, "Smith", "Anna", "ABC"), (startList.Lanes[0].LaneNumber, startList.Lanes[0].LastName, startList.Lanes[0].FirstName, startList.Lanes[0].Team));
        Assert.Equal(("O'Neil-Ray", ""), (startList.Lanes[3].LastName, startList.Lanes[3].FirstName));
        Assert.Equal("", startList.Lanes[1].LastName);
    }

    [Fact]
    public void Boys_team_scores_are_requested_with_the_code_the_parser_reads_as_boys()
    {
        var service = new CapturingService();

        service.RequestAllTeamScores(12, Gender.Boys);

        Assert.Equal("\u000201201" + "7\u0004", Assert.Single(service.Written));
    }
}
