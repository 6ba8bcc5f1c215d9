/*
 * Polls the server through the Client for two kinds of queued updates and turns each one into a
 * typed .NET event on ServerCommRouter. PollRaceUpdates fetches a batch of race updates and
 * decodes each message's raw Data bytes at fixed offsets chosen by its UpdateType before raising
 * the matching event. PollDiagnosticMessages does the same for node diagnostic updates, keeping
 * only those whose type maps to NodeAdcTypes. Both calls go through
 * ExecuteInPolicyWithContextName, and both log failures instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Thrift.Types;
using Microsoft.Extensions.Logging;
using System.Text;
using Polly;
using Polly.Wrap;
using LanviTia.CommonData.Messaging.Interfaces;
using LanviTia.Gen7.Swimming.Common.Messaging;

namespace LanviTia.Gen7.Swimming.Thrift.ServerComm
{
    public abstract partial class ServerCommRouter
    {
        private async Task PollRaceUpdates()
        {
            // The whole batch loop sits inside this try, so a short or malformed Data array throws
            // from BitConverter and stops the remaining messages of that batch from being raised.
            try
            {
                // The context name passed here is nameof(PollCurrentRaceUpdates), so that is the
                // label the policy call sees for this poll.
                var responses =
                    await ExecuteInPolicyWithContextName(async () => await Client.GetCurrentRaceUpdatesAsync(),
                        nameof(PollCurrentRaceUpdates));
                // A null batch raises no events at all.
                if (responses == null) return;
                foreach (var message in responses)
                {
                    // UpdateType values with no case below are skipped silently.
                    switch (message.UpdateType)
                    {
                        // Byte 8 is read as a flag that is true only when it equals 1, and bytes 4
                        // to 7 are read as an Int32 in the machine's byte order.
                        case ThriftRaceUpdateType.Reset:
                            RaceReset?.Invoke(this,
                                new GenericEventArgs<bool, int>(message.Data[8] == 1,
                                    BitConverter.ToInt32(message.Data, 4)));
                            // SimulatorReset is raised after RaceReset with null event args, so
                            // its handlers run second and get no payload.
                            SimulatorReset?.Invoke(this, null);
                            break;
                        case ThriftRaceUpdateType.Finished:
                            RaceFinished?.Invoke(this, new GenericEventArgs<bool>(message.Data[1] == 1));
                            break;
                        case ThriftRaceUpdateType.Started:
                            RaceStarted?.Invoke(this,
                                new GenericEventArgs<RaceStartedEventInfo>(
                                    RaceStartedEventInfo.FromBinary(message.Data)));
                            break;
                        // Byte 4 is the timing end, bytes 5 to 12 are DateTime ticks, and bytes 17
                        // to 20 are a UInt32, so Data must be at least 21 bytes long.
                        case ThriftRaceUpdateType.StartWithoutReset:
                            StartWithoutReset?.Invoke(this,
                                new GenericEventArgs<TimingEventEnd, DateTime, uint>((TimingEventEnd) message.Data[4],
                                    new DateTime(BitConverter.ToInt64(message.Data, 5)),
                                    BitConverter.ToUInt32(message.Data, 17)));
                            break;
                        // This case decodes the same byte layout as StartWithoutReset and raises a
                        // different event.
                        case ThriftRaceUpdateType.StartFromWrongEnd:
                            StartWrongEnd?.Invoke(this,
                                new GenericEventArgs<TimingEventEnd, DateTime, uint>((TimingEventEnd) message.Data[4],
                                    new DateTime(BitConverter.ToInt64(message.Data, 5)),
                                    BitConverter.ToUInt32(message.Data, 17)));
                            break;
                        case ThriftRaceUpdateType.UpdatePlaces:
                            UpdateLanePlaces?.Invoke(this,
                                new GenericEventArgs<List<LanePlaceInfo>>(
                                    UpdateLanePlaceEventInfo.FromBinary(message.Data).LanePlaces));
                            break;
                        case ThriftRaceUpdateType.DistanceChanged:
                            CurrentRaceDistanceChanged?.Invoke(this,
                                new GenericEventArgs<int>(BitConverter.ToInt32(message.Data, 4)));
                            break;
                        // Two Int32 values are read from bytes 4 to 7 and 8 to 11, and byte 12 is
                        // a flag, so Data must be at least 13 bytes long.
                        case ThriftRaceUpdateType.EventHeatChanged:
                            CurrentEventHeat?.Invoke(this,
                                new GenericEventArgs<int, int, bool>(BitConverter.ToInt32(message.Data, 4),
                                    BitConverter.ToInt32(message.Data, 8), message.Data[12] == 1));
                            break;
                        case ThriftRaceUpdateType.RaceOptionsChanged:
                            CurrentRaceOptionsChanged?.Invoke(this,
                                new GenericEventArgs<RaceOptions>((RaceOptions) message.Data[1]));
                            break;
                        // The second event argument is always true for updates that arrive through
                        // this poll.
                        case ThriftRaceUpdateType.SessionChanged:
                            CurrentSessionChanged?.Invoke(this,
                                new GenericEventArgs<int, bool>(BitConverter.ToInt32(message.Data, 4), true));
                            break;
                        case ThriftRaceUpdateType.SettingsChanged:
                            SettingsChanged?.Invoke(this, EventArgs.Empty);
                            break;
                        case ThriftRaceUpdateType.EventSequenceUpdates:
                            EventSequenceUpdated?.Invoke(this,
                                new GenericEventArgs<bool>(message.Data[0] == 1));
                            break;
                        // Unlike most other types, this payload starts at offset 0: an Int32 in
                        // bytes 0 to 3, a raw byte at 4 and a flag at 5.
                        case ThriftRaceUpdateType.BulkheadStatusChanged:
                            BulkheadStatusChanged?.Invoke(this,
                                new GenericEventArgs<int, byte, bool>(BitConverter.ToInt32(message.Data, 0),
                                    message.Data[4], message.Data[5] == 1));
                            break;
                        // The Int64 is read from offset 1, so bytes 1 to 8 are used.
                        case ThriftRaceUpdateType.RunningTimeUpdate:
                            RunningTimeUpdated?.Invoke(this,
                                new GenericEventArgs<long>((BitConverter.ToInt64(message.Data, 1))));
                            break;
                        // The whole payload is decoded as UTF-8 text, and an empty array yields an
                        // empty string.
                        case ThriftRaceUpdateType.MeetPropertiesUpdate:
                            MeetPropertiesUpdated?.Invoke(this,
                                new GenericEventArgs<string>(Encoding.UTF8.GetString(message.Data, 0,
                                    message.Data.Length)));
                            break;
                        case ThriftRaceUpdateType.SessionPropertiesUpdate:
                            SessionPropertiesUpdated?.Invoke(this,
                                new GenericEventArgs<int>((BitConverter.ToInt32(message.Data, 0))));
                            break;
                        case ThriftRaceUpdateType.StartListUpdated:
                            StartListUpdated?.Invoke(this,
                                new GenericEventArgs<int, int>(BitConverter.ToInt32(message.Data, 4),
                                    BitConverter.ToInt32(message.Data, 8)));
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Logs at Critical level and joins any values carried in the exception's Data
                // dictionary into the message.
                Logger.LogCritical(e, "Error Polling Race Updates {updateTypes}", string.Join(", ", e.Data.Values));
            }
        }

        private async Task PollDiagnosticMessages()
        {
            try
            {
                // Uses the same policy wrapper as the race poll, under its own context name.
                var responses = await ExecuteInPolicyWithContextName(async () => await Client.GetNodeInfoUpdatesAsync(), "PollNodeDiagnosticMessages");
                if (responses != null)
                {
                    // UpdateType is cast to byte before the NodeAdcTypes check, so only values
                    // that fit a defined byte member pass the filter.
                    foreach (var message in responses.Where(message =>
                                 Enum.IsDefined(typeof(NodeAdcTypes), (byte) message.UpdateType)))
                    {
                        // Address is cast to byte, and the reading comes from GetUShortFromArray
                        // at offset 0 and is passed boxed as object.
                        NodeAdcReceived.Invoke(this,
                            new GenericEventArgs<byte, NodeAdcTypes, object>((byte) message.Address,
                                (NodeAdcTypes) (byte) message.UpdateType,
                                message.Data.GetUShortFromArray(0)));
                    }
                }
            }
            catch (Exception e)
            {
                // Diagnostic failures are logged only at Trace level, unlike the Critical level
                // used for race updates.
                Logger.LogTrace(e, "Error Polling Diagnostic Messages {updateTypes}", string.Join(", ", e.Data.Values));
            }
        }
    }
}
