using System.Collections.Generic;
using System.Linq;
using System.Text;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Services;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace Diving.Tests;

/// <summary>The meet-management link's packet parser (031 DivingMeetManagement, linked in).</summary>
public class MeetManagementTests
{
    /// <summary>
    /// A protocol 4 packet: version, one sub-event (1 round, 1 diver, 1 m individual, men),
    /// three judges, one 62-byte diver record, the 20-byte trailer, then the checksum (0xFF minus
    /// the version minus every following byte).
    /// </summary>
    private static byte[] Packet(int checksumError)
    {
        var diver = new byte[62];
        Encoding.ASCII.GetBytes("John Smith".PadRight(32)).CopyTo(diver, 1);
        Encoding.ASCII.GetBytes("ABC  ").CopyTo(diver, 33);
        Encoding.ASCII.GetBytes("M1".PadRight(10)).CopyTo(diver, 38);
        Encoding.ASCII.GetBytes("0105B").CopyTo(diver, 50);
        diver[60] = 16;                                                   // DD 1.6
        var body = new List<byte> { 1, 1, 1, 1, 3, 0x03 };
        body.AddRange(diver);
        body.AddRange(Encoding.ASCII.GetBytes("finals".PadRight(10) + "".PadRight(10)));
        var checksum = (byte)(0xFF - 4 - body.Sum(b => b) + checksumError);
        return new byte[] { 4 }.Concat(body).Append(checksum).ToArray();
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void AnEventPacketIsImportedOnlyWithItsChecksum(int checksumError)
    {
        using var meetManagement = new DivingMeetManagement(NullLogger<DivingMeetManagement>.Instance);
        var received = new List<MeetManagementReceivedEventArgs>();
        meetManagement.NewEventReceived += (_, args) => received.Add(args);

        meetManagement.ProcessMeetManagementData(Packet(checksumError));

        var args = Assert.Single(received);
        if (checksumError != 0)
        {
            Assert.Equal(IncomingDataFailure.ChecksumFailure, args.IncomingDataFailure);
            Assert.Null(args.DivingEvent);
            return;
        }

        var evt = args.DivingEvent;
        Assert.Equal((EventType.OneMeter, DivingBoard.OneMeter, Gender.Mens, EventRound.Finals), (evt.EventType, evt.DivingBoard, evt.EventGender, evt.EventRound));
        Assert.Equal(3, evt.JudgePattern.NumberOfJudges);
        var diver = Assert.Single(evt.Divers);
        Assert.Equal(("John SMITH", "ABC", "M1"), (diver.Athlete.Name, diver.Athlete.Team.Name, diver.MeetManagementId));
        var dive = Assert.Single(diver.Dives);
        Assert.Equal(("105B", 1.6m), (dive.DiveNumber, dive.DegreeOfDifficulty));
    }
}
