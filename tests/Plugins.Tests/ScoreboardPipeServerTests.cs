using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Pipes;
using System.Linq;
using System.Threading.Tasks;
using LanviTia.StreamingScoreboard.CommonNetStd;
using ProtoBuf;
using Welvanix.DisplayLink.CentralCore;
using Welvanix.DisplayLink.Inputs.EvraBex;
using Welvanix.DisplayLink.Interfaces.DataInput;
using Welvanix.DisplayLink.Interfaces.Inputs;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace Plugins.Tests
{
    /// <summary>
    /// 040's scoreboard pipe server (behind the MelteNix Connector's key gate): a client activates a
    /// pool of a timer and gets its running time, heat and lanes, read from the aquatic input.
    /// </summary>
    // Mono can fail ("Method has zero rva") when two threads first call protobuf-net at once,
    // so the two pipe test classes run one after the other.
    [Collection("protobuf pipes")]
    public class ScoreboardPipeServerTests
    {
        [Fact]
        public async Task Activated_pool_gets_running_time_heat_and_lane_messages()
        {
            DisplayLinkCore.GetDisplayLinkCore().RegisterInput("WELVANIX Aquatic Sports", new AquaticInput());

            using (var server = new NdiScoreboardPipeServer())
            {
                server.StartPipeThread();
                var received = new List<MessageBase>();
                using (var client = new NamedPipeClientStream(".", "LanviTia.StreamingScoreboard.DLPipe", PipeDirection.InOut))
                {
                    client.Connect(5000);
                    Serializer.SerializeWithLengthPrefix<MessageBase>(client,
                        new ActivatePoolMessage { PoolId = PoolIdentifier.Pool1, TimerNumber = 1, IsActive = true },
                        PrefixStyle.Base128);

                    // The running time is first sent 5 s after the server starts.
                    var reading = Task.Run(() =>
                    {
                        while (!received.OfType<RunningTimeMessage>().Any() || received.OfType<LaneDataMessage>().Count() < 12)
                        {
                            received.Add(Serializer.DeserializeWithLengthPrefix<MessageBase>(client, PrefixStyle.Base128));
                        }
                    });
                    Assert.Same(reading, await Task.WhenAny(reading, Task.Delay(TimeSpan.FromSeconds(20))));

                    Serializer.SerializeWithLengthPrefix(client, new MessageBase { Data = "quit" }, PrefixStyle.Base128);
                }

                var runningTime = received.OfType<RunningTimeMessage>().First();
                Assert.Equal(PoolIdentifier.Pool1, runningTime.PoolId);
                Assert.Equal(1, runningTime.TimerNumber);
                Assert.Equal("1:02.3", runningTime.RunningTime);
                Assert.Equal("5", received.OfType<SwimmingDataMessage>().First().EventNumber);

                var lanes = received.OfType<LaneDataMessage>().Take(12).ToList();
                Assert.Equal(Enumerable.Range(1, 12), lanes.Select(l => l.RealLaneNumber));
                // Lanes 11 and 12 are read from columns 23 and 24.
                Assert.Equal(new[] { "1", "10", "23", "24" }, new[] { lanes[0], lanes[9], lanes[10], lanes[11] }.Select(l => l.DisplayLaneNumber));
                Assert.Equal("0:53.00", lanes[2].Time);
                Assert.True(lanes[2].IsFinishArmed);
                Assert.False(lanes[3].IsFinishArmed);
            }
        }

        /// <summary>
        /// Stands in for the aquatic timer input: a swimming heat on pool 1 of the first timer
        /// (source 1, repeat offset 0); anything else is blank.
        /// </summary>
        private sealed class AquaticInput : IDataInput
        {
            public string GetDataItem(string code, int? source, int? index, int? repeatOffset, string options)
            {
                if (source != 1 || repeatOffset != 0)
                {
                    return null;
                }

                switch (code)
                {
                    case "SCBD_SW_HIDDEN_SPORT": return "Swimming";
                    case "SCBD_SW_RUN": return "1:02.3";
                    case "SCBD_SW_EV": return "5";
                    case "SCBD_SW_LN": return index.ToString();
                    case "SCBD_SW_HIDDEN_TM": return "0:5" + index + ".00";
                    case "SCBD_SW_HIDDEN_FARM": return index == 3 ? "A" : string.Empty;
                    default: return string.Empty;
                }
            }

            public Dictionary<string, TemplateDataItem> ItemList => new Dictionary<string, TemplateDataItem>();
            public List<string> OptionPanelList => new List<string>();
            public List<string> WindowList => new List<string>();
            public string Authenticate(string hostAuth) => string.Empty;
            public TemplateDataFormat? GetDataFormat(string code) => null;
            public Bitmap GetDataItemBMP(string code, int? source, int? index, int? repeatOffset, string options) => null;
            public string GetDataItemDefault(string code, int? source, int? index, int? repeatOffset, string options) => string.Empty;
            public string GetItemDescription(string code) => string.Empty;
            public Bitmap GetModuleIcon(string module) => null;
            public OptionPanel GetOptionPanel(string optionPanel) => null;
            public void LoadDataFromDisk() { }
            public void SaveDataToDisk() { }
            public void ShowWindow(string winToShow, DockPanel dockPanel) { }
        }
    }
}
