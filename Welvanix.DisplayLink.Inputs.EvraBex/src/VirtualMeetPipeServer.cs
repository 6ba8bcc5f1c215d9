using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using LanviTia.VirtualMeets.Common;
using ProtoBuf;
using Welvanix.DisplayLink.Inputs.EvraBex;

namespace LanviTia.StreamingScoreboard.Common
{
    /// <summary>
    /// The pipe end that the virtual meet client connects to. A read thread accepts one client at a
    /// time and reads its length-prefixed messages as NdiScoreboardPipeServer reads its own, handing
    /// each on to VirtualDataStore; IsConnected tells whether that client is there.
    /// </summary>
    public sealed class VirtualMeetPipeServer : IDisposable
    {
        private readonly string _pipeName;
        private NamedPipeServerStream _pipe;
        private bool _closing;

        public VirtualMeetPipeServer(string pipeName)
        {
            _pipeName = pipeName;
            new Thread(PipeReadThread) { IsBackground = true }.Start();
        }

        public bool IsConnected => _pipe?.IsConnected ?? false;

        public void Dispose()
        {
            _closing = true;
            _pipe?.Dispose();
        }

        private void PipeReadThread()
        {
            while (!_closing)
            {
                try
                {
                    _pipe = new NamedPipeServerStream(_pipeName, PipeDirection.InOut, 1,
                        Environment.OSVersion.Platform == PlatformID.Win32NT ? PipeTransmissionMode.Message : PipeTransmissionMode.Byte,
                        PipeOptions.Asynchronous);
                }
                catch (IOException)
                {
                    // The previous instance still holds the name; try again shortly.
                    Thread.Sleep(500);
                    continue;
                }

                try
                {
                    // Dispose closing the pipe releases this wait and ends the thread.
                    _pipe.WaitForConnection();
                }
                catch
                {
                    break;
                }

                try
                {
                    MessageBase message;
                    // A null message means the client closed its end.
                    while ((message = Serializer.DeserializeWithLengthPrefix<MessageBase>(_pipe, PrefixStyle.Base128)) != null)
                    {
                        ProcessMessage(message);
                    }
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (IOException)
                {
                    // The client went away in the middle of a message; wait for the next one.
                }

                _pipe.Dispose();
            }
        }

        private static void ProcessMessage(MessageBase message)
        {
            if (message is LaneDataMessage lane)
            {
                int pool = lane.PoolNumber, laneNumber = lane.RealLaneNumber;
                VirtualDataStore.SetLaneDataItem(pool, laneNumber, "SCBD_SW_LN", lane.LaneNumber);
                VirtualDataStore.SetLaneDataItem(pool, laneNumber, "SCBD_SW_PL", lane.Place);
                VirtualDataStore.SetLaneDataItem(pool, laneNumber, "SCBD_SW_TM", lane.Time);
                VirtualDataStore.SetLaneDataItem(pool, laneNumber, "SCBD_SW_SPL", lane.SplitTime);
                VirtualDataStore.SetLaneDataItem(pool, laneNumber, "SCBD_SW_LNM", lane.LastName);
                VirtualDataStore.SetLaneDataItem(pool, laneNumber, "SCBD_SW_FNM", lane.FirstName);
                VirtualDataStore.SetLaneDataItem(pool, laneNumber, "SCBD_SW_AF", lane.Team);
                VirtualDataStore.SetLaneDataItem(pool, laneNumber, "SCBD_SW_NF", lane.NameFormat);
                VirtualDataStore.SetLaneDataItem(pool, laneNumber, "SCBD_SW_NC", lane.NameCasing);
                VirtualDataStore.SetLaneDataItem(pool, laneNumber, "SCBD_SW_SRT", lane.ShowRunningTime);
            }
            else if (message is RunningTimeMessage runningTime)
            {
                VirtualDataStore.SetRunningTime(runningTime.PoolNumber, runningTime.RunningTime);
            }
            else if (message is EventHeatMessage eventHeat)
            {
                VirtualDataStore.SetEventNumber(eventHeat.PoolNumber, eventHeat.EventNumber);
                VirtualDataStore.SetHeatNumber(eventHeat.PoolNumber, eventHeat.HeatNumber);
                VirtualDataStore.SetEventTitle(eventHeat.PoolNumber, eventHeat.EventTitle);
                VirtualDataStore.MeetTitle = eventHeat.MeetTitle;
            }
            else if (message is NumericTeamScoresMessage scores)
            {
                VirtualDataStore.HomeScore = scores.HomeScore;
                VirtualDataStore.Guest1Score = scores.GuestScore1;
                VirtualDataStore.Guest2Score = scores.GuestScore2;
                VirtualDataStore.Guest3Score = scores.GuestScore3;
            }
        }
    }
}
