/*
 * One test sends protobuf messages from a named-pipe client to a VirtualMeetPipeServer and then
 * reads them back through the static VirtualDataStore getters. The other two round-trip single
 * messages through the same length-prefixed framing in a MemoryStream. The store is static, so
 * values stay between tests. The Collection attribute keeps xUnit from running this class in
 * parallel with others in the "protobuf pipes" collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Threading.Tasks;
using LanviTia.StreamingScoreboard.Common;
using LanviTia.VirtualMeets.Common;
using ProtoBuf;
using Welvanix.DisplayLink.Inputs.EvraBex;
using Xunit;

namespace Plugins.Tests
{
    /// <summary>
    /// 040's virtual meet pipe server (behind the MelteNix Connector's key gate): what the virtual
    /// meet client sends lands in the store the SCBD_SW_* items are read from.
    /// </summary>
    [Collection("protobuf pipes")]
    public class VirtualMeetPipeServerTests
    {
        [Fact]
        public async Task Client_messages_reach_the_data_store()
        {
            // Server and client share the pipe name constant; the server is disposed only after
            // the polling loop ends.
            using (new VirtualMeetPipeServer(VirtualMeetConstants.PipeName))
            using (var client = new NamedPipeClientStream(".", VirtualMeetConstants.PipeName, PipeDirection.InOut))
            {
                // Connect waits up to 5000 ms for the server and throws TimeoutException if it
                // never listens.
                client.Connect(5000);
                foreach (MessageBase message in new MessageBase[]
                {
                    new LaneDataMessage { PoolNumber = 1, RealLaneNumber = 3, LaneNumber = "3", Place = "2", Time = "0:58.10",
                        LastName = "Smith", FirstName = "Anna", NameFormat = NameFormat.LastNameFirstName, Team = "NHS" },
                    new LaneDataMessage { PoolNumber = 1, RealLaneNumber = 4, LaneNumber = "4", ShowRunningTime = true },
                    new RunningTimeMessage { PoolNumber = 1, RunningTime = "1:02.3" },
                    new EventHeatMessage { PoolNumber = 1, EventNumber = "7", HeatNumber = "2", EventTitle = "100 Free", MeetTitle = "Dual" },
                    new NumericTeamScoresMessage { HomeScore = "40", GuestScore1 = "35", GuestScore2 = "12", GuestScore3 = "9" },
                })
                {
                    // Each message is written with a Base128 length prefix as a MessageBase, the
                    // same framing OverThePipe uses.
                    Serializer.SerializeWithLengthPrefix(client, message, PrefixStyle.Base128);
                }

                // The last message carries guest score 9, so the loop waits for that value, capped
                // at 100 x 50 ms = 5 s; after that the asserts run anyway and fail.
                for (int i = 0; i < 100 && VirtualDataStore.Guest3Score != "9"; i++)
                {
                    await Task.Delay(50);
                }
            }

            // Lane 3's name is asserted as last name, comma, first name, the order its NameFormat
            // asks for.
            Assert.Equal(new[] { "3", "2", "0:58.10", "Smith, Anna", "NHS" },
                new[] { "SCBD_SW_LN", "SCBD_SW_PL", "SCBD_SW_TM", "SCBD_SW_NM", "SCBD_SW_AF" }.Select(code => VirtualDataStore.GetLaneDataItem(1, 3, code)));
            Assert.Equal("4", VirtualDataStore.GetLaneDataItem(1, 4, "SCBD_SW_LN"));
            // Lane 4 shows the pool's running clock.
            Assert.Equal("1:02.3", VirtualDataStore.GetLaneDataItem(1, 4, "SCBD_SW_TM"));
            // Event, heat and title are read per pool, the meet title from one store-wide
            // property.
            Assert.Equal(new[] { "7", "2", "100 Free", "Dual" }, new[]
                { VirtualDataStore.GetEventNumber(1), VirtualDataStore.GetHeatNumber(1), VirtualDataStore.GetEventTitle(1), VirtualDataStore.MeetTitle });
            // Slot 1 holds the home score and slots 2 to 4 the three guest scores.
            Assert.Equal(new[] { "40", "35", "12", "9" }, new[] { 1, 2, 3, 4 }.Select(slot => VirtualDataStore.GetNumericTeamScore(1, slot)));
        }

        /// <summary>
        /// The message written and read back with the pipe's framing (length-prefixed MessageBase).
        /// </summary>
        private static MessageBase OverThePipe(MessageBase sent)
        {
            var stream = new MemoryStream();
            Serializer.SerializeWithLengthPrefix(stream, sent, PrefixStyle.Base128);
            // The stream is rewound so deserialization starts at the length prefix.
            stream.Position = 0;
            return Serializer.DeserializeWithLengthPrefix<MessageBase>(stream, PrefixStyle.Base128);
        }

        [Fact]
        public void Start_message_keeps_its_pool_and_times_on_the_pipe()
        {
            // The two times differ by one second, so swapped fields would fail the assert.
            var sent = new StartMessage { PoolNumber = 2, LocalStartTime = new DateTime(2024, 5, 1, 10, 0, 0), ServerReceiveTime = new DateTime(2024, 5, 1, 10, 0, 1) };

            var received = (StartMessage)OverThePipe(sent);

            Assert.Equal(new object[] { 2, sent.LocalStartTime, sent.ServerReceiveTime },
                new object[] { received.PoolNumber, received.LocalStartTime, received.ServerReceiveTime });
        }

        [Fact]
        public void Alpha_team_scores_keep_their_rows_on_the_pipe()
        {
            var sent = new AlphaTeamScoresMessage { ScoresData = new List<AlphaTeamScoreDatumMessage> { new AlphaTeamScoreDatumMessage { Rank = "1", Abbreviation = "NHS", Score = 42.5 } } };

            var received = (AlphaTeamScoresMessage)OverThePipe(sent);

            // If ScoresData comes back null, ?. yields null and Equal fails rather than throwing.
            Assert.Equal(new object[] { "1", "NHS", 42.5 }, received.ScoresData?.SelectMany(d => new object[] { d.Rank, d.Abbreviation, d.Score }));
        }
    }
}
