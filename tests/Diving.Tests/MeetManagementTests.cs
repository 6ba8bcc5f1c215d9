using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Services;
using Microsoft.Extensions.Logging.Abstractions;
using NetworkConfig.Tests;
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

    /// <summary>
    /// Over a socat pseudo-terminal pair: the meet computer asks for the version ("W" between ENQ
    /// and EOT), gets the reply, and no failure follows once the 3 s timeout has passed.
    /// </summary>
    [Fact]
    public void AnEnquiryClosedByEotRaisesNoTimeout()
    {
        using var pty = new PtyPair();
        using var peer = new SerialPort(pty.B, 9600, Parity.None, 8, StopBits.One);
        peer.Open();
        using var meetManagement = new DivingMeetManagement(NullLogger<DivingMeetManagement>.Instance) { PortName = pty.A };
        Assert.True(meetManagement.Initialize());
        var received = new List<MeetManagementReceivedEventArgs>();
        meetManagement.NewEventReceived += (_, args) => received.Add(args);

        peer.Write(new byte[] { 0x05, (byte)'W', 0x04 }, 0, 3);
        Thread.Sleep(3500);

        Assert.StartsWith("Gen7 Diving v", peer.ReadExisting());
        Assert.Empty(received);
    }
}
