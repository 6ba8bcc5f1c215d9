/*
 * Decodes one incoming bus message for the timing controller and acts on it according to the
 * status byte at index 3, but only when the address-type byte is 0x06. Depending on that status,
 * it does one of several things: updates entries in the shared _connectedDevices list, records
 * head nodes, or sets on-deck connection status. It can also publish sensor, serial-number, EEPROM
 * and slow-step events through EventAggregator, or write threshold samples into the ADC stream
 * channels. Firmware-update messages and moisture readings hand off to
 * ProcessFirmwareUpdateMessage or EnqueueMessage and return that task instead. Many branches find
 * the node by address and drop the message when no match exists, so a node's 0x4D announcement has
 * to be processed before its other messages have any effect.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading.Channels;
using System.Threading.Tasks;
using LanviTia.FtdiWrapper;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.HardwareModule.Helpers;
using LanviTia.Gen7.Swimming.ServerCommon;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using MoreLinq;
using Nito.AsyncEx;
using Prism.Events;
using Unity;
using LanviTia.Gen7.Swimming.ServerCommon.Helpers;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;
using Formatting = Newtonsoft.Json.Formatting;

namespace LanviTia.Gen7.Swimming.HardwareModule;

public partial class TimingControllerInterface : InterfaceBase, ITimingControllerInterface, ITimerboardDevice, IDisposable
{
    /// <summary>
    /// Returns the task of a follow-up action when one is started (command enqueue or
    /// firmware-update handling), otherwise a completed task; the decoding itself is synchronous.
    /// </summary>
    private Task ProcessCanMessage(IList<byte> message)
    {
        // Indexes 0 to 2 are read for every message, so the caller has to supply at least three
        // bytes; byte 3 is read only inside the 0x06 branch.
        var messageType = message[0];
        var addressType = message[1];
        var nodeAddress = message[2];

        // Messages with any other address-type byte fall straight through to the completed task at
        // the end.
        if (addressType == 0x06)
        {
            var deviceStatus = message[3];

            switch (deviceStatus)
            {
                case 0x01:
                {
                    Version tempVersion;
                    // Longer messages carry the four version parts at indexes 6 to 9, shorter ones
                    // at 4 to 7. For example, a 13-byte message takes its version from bytes 6 to
                    // 9.
                    if (message.Count > 12)
                    {
                        tempVersion = new Version(message[6], message[7], message[8], message[9]);
                    }
                    else
                    {
                        tempVersion = new Version(message[4], message[5], message[6], message[7]);
                    }

                    // A node address of zero is ignored after the version has been built, so
                    // nothing is updated for it.
                    if (nodeAddress <= 0)
                    {
                        break;
                    }

                    // The list is searched under a lock on itself, as the 0x4D branch adds to it
                    // under the same lock.
                    lock (_connectedDevices)
                    {
                        var connectedDevice = _connectedDevices.FirstOrDefault(n => n is Gen7DeviceNodeSerial serial
                                                                                    && serial.Address == nodeAddress);

                        if (connectedDevice is not null)
                        {
                            // Only a node that is already known gets the version; an unknown
                            // address is dropped without logging.
                            connectedDevice.FirmwareVersion = tempVersion;
                        }
                    }

                    break;
                }
                case 0x08:
                {
                    // At least seven bytes are needed before the value at index 5 and the type at
                    // index 4 are read.
                    if (message.Count <= 6)
                    {
                        break;
                    }

                    var value = message.GetUShort12FromArray(5);
                    var adcType = message[4];

                    // Any byte that is not a defined NodeAdcTypes value is dropped before the cast
                    // in the switch below.
                    if (!Enum.IsDefined(typeof(NodeAdcTypes), adcType))
                    {
                        break;
                    }

                    Gen7DeviceNodeSerial? serialDevice;
                    lock (_connectedDevices)
                    {
                        serialDevice = _connectedDevices?.OfType<Gen7DeviceNodeSerial>().FirstOrDefault(d => d.Address == nodeAddress);
                    }

                    // ADC readings from a node that has not been announced through 0x4D are not
                    // published.
                    if (serialDevice is null)
                    {
                        break;
                    }

                    switch ((NodeAdcTypes)adcType)
                    {
                        // GyroX is published only for these four product types. For any other
                        // product the guard fails, no other case matches GyroX, and the switch has
                        // no default, so the reading is dropped.
                        case NodeAdcTypes.GyroX when serialDevice.ProductType is
                            ProductTypeGen7.Finish
                            or ProductTypeGen7.FinishPortrait
                            or ProductTypeGen7.BullHorn
                            or ProductTypeGen7.BullHornOutDoor:
                            EventAggregator.GetEvent<NodeAdcReceivedEvent>().Publish(new NodeAdcReceivedEventInfo(nodeAddress, (NodeAdcTypes)adcType, value, InterfaceName));
                            break;
                        // GyroY accepts the same products as GyroX plus the two Finish2Face
                        // variants.
                        case NodeAdcTypes.GyroY when serialDevice.ProductType is ProductTypeGen7.Finish or ProductTypeGen7.FinishPortrait or ProductTypeGen7.BullHorn
                            or ProductTypeGen7.BullHornOutDoor or ProductTypeGen7.Finish2Face or ProductTypeGen7.Finish2FaceOutDoor:
                            EventAggregator.GetEvent<NodeAdcReceivedEvent>().Publish(new NodeAdcReceivedEventInfo(nodeAddress, (NodeAdcTypes)adcType, value, InterfaceName));
                            break;
                        case NodeAdcTypes.MoistureSensor:
                            EventAggregator.GetEvent<NodeAdcReceivedEvent>().Publish(new NodeAdcReceivedEventInfo(nodeAddress, (NodeAdcTypes)adcType, value, InterfaceName));
                            // After the reading is published, a command built from
                            // SetSerialNodeMoisturePinCommand for this node, with byte 2 set to
                            // 0x00, is queued. Its task is returned instead of the completed task
                            // at the end.
                            return EnqueueMessage(SetSerialNodeMoisturePinCommand.SetCanAddress(nodeAddress).ReplaceByte(2, 0x00), true);
                        // These six types are published for any product type.
                        case NodeAdcTypes.GyroZ:
                        case NodeAdcTypes.Temperature:
                        case NodeAdcTypes.CapacitiveTouch:
                        case NodeAdcTypes.ColorLight:
                        case NodeAdcTypes.MotionPir:
                        case NodeAdcTypes.BatteryVoltage:
                            EventAggregator.GetEvent<NodeAdcReceivedEvent>().Publish(new NodeAdcReceivedEventInfo(nodeAddress, (NodeAdcTypes)adcType, value, InterfaceName));
                            break;
                        case NodeAdcTypes.GyroXQuat:
                        case NodeAdcTypes.GyroYQuat:
                            // The quaternion gyro values are kept only for Finish and BullHorn;
                            // FinishPortrait and the outdoor variants accepted for GyroX/GyroY are
                            // not included here.
                            if (serialDevice.ProductType is ProductTypeGen7.Finish or ProductTypeGen7.BullHorn)
                            {
                                EventAggregator.GetEvent<NodeAdcReceivedEvent>().Publish(new NodeAdcReceivedEventInfo(nodeAddress, (NodeAdcTypes)adcType, value, InterfaceName));
                            }

                            break;
                    }

                    break;
                }
                case 0x0B:
                    // Message type 0x01 feeds _adcStreamChannel with raw stream events. Any other
                    // message type is handled in the else branch as a bonus-timer sample on
                    // _serialAdcStreamChannel.
                    if (messageType == 0x01)
                    {
                        // A 0xFE marker at index 4 marks a single-sample message, whose event byte
                        // is at index 5 and threshold at index 7. Messages without the marker are
                        // read as a list of pairs in the else-if branch.
                        if (message[4] == 0xFE && message.Count > 9)
                        {
                            Gen7DeviceNodeSerial? serialDevice;
                            lock (_connectedDevices)
                            {
                                serialDevice = _connectedDevices?.OfType<Gen7DeviceNodeSerial>().FirstOrDefault(d => d.Address == nodeAddress);
                            }

                            if (serialDevice is not null)
                            {
                                // For the two harness product types, the 0x4000 bit is added to
                                // the combined event code built below.
                                var isHarness = serialDevice.ProductType is ProductTypeGen7.LaneEquipmentSerialConnectedHarness or ProductTypeGen7.LaneEquipmentSerialConnectedHarnessV2;

                                if (message[5] == 0x05)
                                {
                                    // Event byte 0x05 from a harness whose HasStart is false is
                                    // dropped entirely, so the method returns before any stream
                                    // event is built.
                                    if (serialDevice is Gen7DeviceNodeSerialHarness { HasStart: false })
                                    {
                                        return Task.CompletedTask;
                                    }
                                }

                                int? tempMessageType = null;

                                // The event byte is combined with the end-station flag that
                                // matches the node's End. Near gets FinishEndStation and Far gets
                                // StartEndStation. Any other End value leaves tempMessageType
                                // null, and nothing is written.
                                if (serialDevice.End == TimingEventEnd.Near)
                                {
                                    tempMessageType = message[5] | (int)CanAddressFlags.FinishEndStation | (isHarness ? 0x4000 : 0);
                                }
                                else if (serialDevice.End == TimingEventEnd.Far)
                                {
                                    tempMessageType = message[5] | (int)CanAddressFlags.StartEndStation | (isHarness ? 0x4000 : 0);
                                }

                                if (tempMessageType.HasValue)
                                {
                                    // The combined code is cast to ushort, so only its low 16 bits
                                    // reach the stream event; the threshold byte at index 7
                                    // travels with it.
                                    var adcMessage = new AdcStreamEvent((ushort)tempMessageType.Value, message[7]);

                                    // When _adcStreamChannel is null, no event is written, but the
                                    // trace log below still runs.
                                    _adcStreamChannel?.Writer.TryWrite(adcMessage);

                                    _logger.LogTrace("{MessageType} {ThresholdValue}", $"{tempMessageType.Value:X4}", message[7].ToString());
                                }
                            }
                        }
                        else if (message.Count > 12)
                        {
                            Gen7DeviceNodeSerial? serialDevice;
                            lock (_connectedDevices)
                            {
                                serialDevice = _connectedDevices?.OfType<Gen7DeviceNodeSerial>().FirstOrDefault(d => d.Address == nodeAddress);
                            }

                            if (serialDevice is not null)
                            {
                                var isHarness = serialDevice.ProductType is ProductTypeGen7.LaneEquipmentSerialConnectedHarness or ProductTypeGen7.LaneEquipmentSerialConnectedHarnessV2;
                                // Bytes from index 4 are read as (event, threshold) pairs while i
                                // is less than Count - 4. For a 13-byte message, i takes the
                                // values 4, 6 and 8, giving the pairs 4/5, 6/7 and 8/9.
                                for (var i = 4; i < message.Count - 4; i += 2)
                                {
                                    if (message[i] == 0x05)
                                    {
                                        // Only this pair is skipped for a harness without start;
                                        // the remaining pairs are still processed.
                                        if (serialDevice is Gen7DeviceNodeSerialHarness { HasStart: false })
                                        {
                                            continue;
                                        }
                                    }

                                    // Here the end station comes from the node address range
                                    // rather than from the device's End. Addresses 249 to 253 get
                                    // FinishEndStation, 244 to 248 get StartEndStation, and other
                                    // addresses produce no event.
                                    if (nodeAddress is >= 249 and <= 253)
                                    {
                                        var adcStreamEvent = new AdcStreamEvent((ushort)(message[i] | (int)CanAddressFlags.FinishEndStation | (isHarness ? 0x4000 : 0)), message[i + 1]);
                                        _adcStreamChannel?.Writer.TryWrite(adcStreamEvent);
                                    }
                                    else if (nodeAddress is >= 244 and <= 248)
                                    {
                                        var adcStreamEvent = new AdcStreamEvent((ushort)(message[i] | (int)CanAddressFlags.StartEndStation | (isHarness ? 0x4000 : 0)), message[i + 1]);
                                        _adcStreamChannel?.Writer.TryWrite(adcStreamEvent);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // This path needs the 0xFE marker and at least ten bytes; anything else is
                        // ignored.
                        if (message[4] != 0xFE || message.Count <= 9)
                        {
                            break;
                        }

                        // The entry is built from the node address byte and the event and
                        // threshold bytes, always flagged as a non-harness BonusTimer sample.
                        var serialAdcStreamInfo = new SerialAdcStreamInfo
                        {
                            NodeAddress = message[2],
                            IsSerialHarness = false,
                            MessageType = SerialAdcStreamMessageType.BonusTimer,
                            EventType = ToSlowStepEventType(message[5]),
                            ThresholdValue = message[7]
                        };

                        // SetValueFromThreshold runs before the write, so the entry is complete
                        // before it enters the channel.
                        serialAdcStreamInfo.SetValueFromThreshold();
                        _serialAdcStreamChannel?.Writer.TryWrite(serialAdcStreamInfo);
                    }

                    break;
                case 0x0C:
                    if (message.Count > 9)
                    {
                        // Each reading is two big-endian bytes shifted left by four and truncated
                        // to ushort. For example, bytes 0x01,0x23 give 0x0123 << 4 = 0x1230, while
                        // 0x12,0x34 give 0x12340, which truncates to 0x2340.
                        var tempCapacitiveTouch = (ushort)((ushort)((message[4] << 8) + message[5]) << 4);
                        var tempColorLight = (ushort)((ushort)((message[6] << 8) + message[7]) << 4);
                        var tempTemperature = (ushort)((ushort)((message[8] << 8) + message[9]) << 4);

                        // The three values are published in the order temperature, capacitive
                        // touch, colour light, which differs from their byte order in the message.
                        EventAggregator.GetEvent<NodeAdcReceivedEvent>().Publish(new NodeAdcReceivedEventInfo(nodeAddress, NodeAdcTypes.Temperature, tempTemperature, InterfaceName));
                        EventAggregator.GetEvent<NodeAdcReceivedEvent>().Publish(new NodeAdcReceivedEventInfo(nodeAddress, NodeAdcTypes.CapacitiveTouch, tempCapacitiveTouch, InterfaceName));
                        EventAggregator.GetEvent<NodeAdcReceivedEvent>().Publish(new NodeAdcReceivedEventInfo(nodeAddress, NodeAdcTypes.ColorLight, tempColorLight, InterfaceName));
                    }

                    break;
                case 0x0D:
                {
                    // Moisture is read from index 6, battery voltage from index 4 and gyro Z from
                    // index 8, each published as a separate event.
                    var moisture = message.GetUShort12FromArray(6);

                    EventAggregator.GetEvent<NodeAdcReceivedEvent>().Publish(new NodeAdcReceivedEventInfo(nodeAddress, NodeAdcTypes.MoistureSensor, moisture, InterfaceName));

                    var batteryVoltage = message.GetUShort12FromArray(4);

                    EventAggregator.GetEvent<NodeAdcReceivedEvent>().Publish(new NodeAdcReceivedEventInfo(nodeAddress, NodeAdcTypes.BatteryVoltage, batteryVoltage, InterfaceName));

                    var gyroZ = message.GetUShort12FromArray(8);

                    EventAggregator.GetEvent<NodeAdcReceivedEvent>().Publish(new NodeAdcReceivedEventInfo(nodeAddress, NodeAdcTypes.GyroZ, gyroZ, InterfaceName));

                    // Like the 0x08 moisture case, this queues the moisture-pin command for the
                    // node and returns that task.
                    return EnqueueMessage(SetSerialNodeMoisturePinCommand.SetCanAddress(nodeAddress).ReplaceByte(2, 0x00), true);
                }
                case 0x0E:
                {
                    // The byte at index 4 is converted through ToSlowStepEventType. The response
                    // payload is up to six bytes from index 5, fewer if the message is shorter,
                    // since Skip and Take do not throw.
                    var deviceType = ToSlowStepEventType(message[4]);
                    var messageCore = message.Skip(5).Take(6).ToList();

                    var slowStepResponseInfo = new SlowStepResponseInfo(nodeAddress, deviceType, messageCore);

                    EventAggregator.GetEvent<SlowStepResponseEvent>().Publish(slowStepResponseInfo);
                    break;
                }
                case 0x14:
                {
                    Gen7DeviceNodeSerialConnect? connectedDevice;
                    lock (_connectedDevices)
                    {
                        connectedDevice = _connectedDevices.OfType<Gen7DeviceNodeSerialConnect>().FirstOrDefault(n => n.Address == nodeAddress);
                    }

                    // Plug state is only updated when byte 4 is 0xC2 and the node is a known
                    // Gen7DeviceNodeSerialConnect; byte 5 equal to 0x01 means connected.
                    if (connectedDevice is not null && message[4] == 0xC2)
                    {
                        connectedDevice.IsPlugConnected = message[5] == 0x01;
                    }

                    break;
                }
                case 0x1C:
                    // The relay report is only logged, with the address in two hex digits and the
                    // two pin bytes as received.
                    _logger.LogInformation("Rcvd Speaker Relay: {Address} {Pin1} {Pin2}", $"{nodeAddress:X2}", message[4], message[5]);
                    break;
                case 0x21:
                {
                    // The device id is read from index 4, the length from index 6, and the data is
                    // the next dataLength bytes starting at index 7.
                    var deviceId = message.GetUShortFromArray(4);
                    var dataLength = message[6];
                    var data = message.Slice(7, dataLength).ToList();

                    if (deviceId == 0x1448)
                    {
                        // This search goes through SerialConnectedDevices, not _connectedDevices,
                        // so no lock is taken here.
                        var device = SerialConnectedDevices.Values.FirstOrDefault(n => n.Address == nodeAddress);

                        if (device is not null)
                        {
                            // The stored list is created on first use, then cleared on later
                            // messages, so it always holds only the most recent data.
                            if (device.SerialNumberList is null)
                            {
                                device.SerialNumberList = [];
                            }
                            else
                            {
                                device.SerialNumberList.Clear();
                            }

                            device.SerialNumberList.AddRange(data);
                        }

                        // The first three data bytes form a 24-bit big-endian value, so
                        // 0x12,0x34,0x56 gives 0x123456.
                        var serialNumber = ((uint)data[0] << 16) | ((uint)data[1] << 8) | data[2];

                        // A value of 0xFFFFFF is not published, although the device's
                        // SerialNumberList has already been overwritten above.
                        if (serialNumber == 0xFFFFFF)
                        {
                            break;
                        }

                        EventAggregator.GetEvent<NodSerialNumberReceivedEvent>().Publish(
                            new NodSerialNumberReceivedEventInfo(nodeAddress, serialNumber));
                    }
                    else if (deviceId is 0x144B or 0x144E)
                    {
                        // These two device ids forward their data unchanged to
                        // EepromDataReceivedEvent subscribers.
                        EventAggregator.GetEvent<EepromDataReceivedEvent>().Publish(new EepromDataReceivedEventInfo(nodeAddress, deviceId, data));
                    }

                    break;
                }
                case 0x39:
                case 0x3B:
                case 0x3D:
                case 0x3E:
                case 0x3F:
                {
                    Gen7DeviceNode? device;
                    lock (_connectedDevices)
                    {
                        // The update key combines the message type, the node address and the
                        // DeviceId recorded when the node was announced. A node not yet in
                        // _connectedDevices is skipped.
                        device = _connectedDevices.FirstOrDefault(d => d is Gen7DeviceNodeSerial serial
                                                                       && serial.Address == nodeAddress);
                    }

                    if (device is not null)
                    {
                        var key = new FirmwareUpdateKey(messageType, nodeAddress, device.DeviceId);

                        // Firmware-update handling takes over here, and its task is returned to
                        // the caller.
                        return ProcessFirmwareUpdateMessage(key, message);
                    }

                    break;
                }
                case 0x45:
                {
                    // The serial number is bytes 5 to 9; the device id reuses bytes 5 and 6. For
                    // example, 0x12,0x34 gives 0x1234.
                    var serialNumber = message.Skip(5).Take(5).ToList();
                    var deviceId = (ushort)((message[5] << 8) + message[6]);

                    // A head node whose serial number is already recorded is not added again, so
                    // repeated announcements create no duplicates.
                    if (HeadNodes.Any(n => n.SerialNumberList.SequenceEqual(serialNumber)))
                    {
                        break;
                    }

                    _logger.LogInformation("Head Node - SN: {SerialNumber}", serialNumber.ToHexString());

                    HeadNodes.Add(new Gen7DeviceNodeSerial
                    {
                        SerialNumberList = serialNumber,
                        ProductType = (ProductTypeGen7)deviceId
                    });
                    break;
                }
                case 0x4D:
                {
                    Gen7DeviceNodeSerial newDevice;
                    ushort deviceId;

                    // Addresses 244 to 253 carry the device id at indexes 5 and 6; other addresses
                    // carry it at indexes 4 and 5.
                    if (nodeAddress is >= 244 and <= 253)
                    {
                        deviceId = (ushort)((message[5] << 8) + message[6]);
                    }
                    else
                    {
                        deviceId = (ushort)((message[4] << 8) + message[5]);

                        // When byte 4 is above 1, its value is subtracted back out, which leaves
                        // only byte 5. For example, 0x03,0x10 gives 0x0310 - 0x0300 = 0x0010,
                        // while 0x01,0x10 stays 0x0110.
                        if (message[4] > 1)
                        {
                            deviceId -= (ushort)(message[4] << 8);
                        }
                    }

                    // The device id picks the node class. Connect and start ids read plug state
                    // from byte 9 and the EEPROM address from byte 10. Harness ids read start and
                    // lane count from the same bytes. Every other id reads only an EEPROM address
                    // from byte 8.
                    if (LanviTia.Gen7.Swimming.Common.Helpers.SwimmingConstants.ConnectNodeDeviceTypes.Contains(deviceId)
                        || LanviTia.Gen7.Swimming.Common.Helpers.SwimmingConstants.StartNodeDeviceTypes.Contains(deviceId))
                    {
                        newDevice = new Gen7DeviceNodeSerialConnect
                        {
                            IsPlugConnected = message[9] == 0x01,
                            EepRomAddress = message[10]
                        };
                    }
                    else if (LanviTia.Gen7.Swimming.Common.Helpers.SwimmingConstants.LaneHarnessDeviceTypes.Contains(deviceId))
                    {
                        newDevice = new Gen7DeviceNodeSerialHarness(nodeAddress, (ProductTypeGen7)deviceId)
                        {
                            End = (message[4] & (int)CanAddressFlags.TimingEvent) == (int)CanAddressFlags.TimingEvent ? TimingEventEnd.Far : TimingEventEnd.Near,
                            HasStart = message[9] == 0x01,
                            LaneCount = message[10]
                        };
                    }
                    else
                    {
                        newDevice = new Gen7DeviceNodeSerial
                        {
                            EepRomAddress = message[8]
                        };
                    }

                    newDevice.Address = nodeAddress;
                    // The message type byte is stored as the node's Bus.
                    newDevice.Bus = messageType;
                    // ProductType is set from the device id here for every class, after the object
                    // initializers above have run.
                    newDevice.ProductType = ServerConstants.GetProductTypeFromDeviceId(deviceId);
                    newDevice.DeviceId = deviceId;

                    if (!PowerOnComplete)
                    {
                        _logger.LogInformation("Got Node {Type}: {Address}", newDevice.ProductType, $"{newDevice.Address:X2}");
                    }

                    lock (_connectedDevices)
                    {
                        // A node already known at this address is updated in place, so the same
                        // object stays in the list and no second entry is added.
                        var existingDevice = _connectedDevices.OfType<Gen7DeviceNodeSerial>().FirstOrDefault(d => d.Address == nodeAddress);

                        if (existingDevice is null)
                        {
                            _connectedDevices.Add(newDevice);
                        }
                        else
                        {
                            existingDevice.Address = newDevice.Address;
                            existingDevice.Bus = newDevice.Bus;
                            existingDevice.ProductType = newDevice.ProductType;
                            existingDevice.DeviceId = newDevice.DeviceId;

                            if (LanviTia.Gen7.Swimming.Common.Helpers.SwimmingConstants.ConnectNodeDeviceTypes.Contains(deviceId)
                                || LanviTia.Gen7.Swimming.Common.Helpers.SwimmingConstants.StartNodeDeviceTypes.Contains(deviceId))
                            {
                                // When the stored object is of a different class than the new id
                                // implies, only a log line is written; the object's class is not
                                // replaced. The EEPROM address from byte 10 is still applied
                                // below.
                                if (existingDevice is Gen7DeviceNodeSerialConnect connectedNode)
                                {
                                    connectedNode.IsPlugConnected = message[9] == 0x01;
                                }
                                else
                                {
                                    _logger.LogInformation("Something changed types {DeviceId} {Address}", existingDevice.DeviceId, existingDevice.Address);
                                }

                                existingDevice.EepRomAddress = message[10];
                            }
                            else if (LanviTia.Gen7.Swimming.Common.Helpers.SwimmingConstants.LaneHarnessDeviceTypes.Contains(deviceId))
                            {
                                if (existingDevice is Gen7DeviceNodeSerialHarness connectedHarness)
                                {
                                    connectedHarness.HasStart = message[9] == 0x01;
                                    connectedHarness.LaneCount = message[10];
                                }
                                else
                                {
                                    _logger.LogInformation("Something changed types {DeviceId} {Address}", existingDevice.DeviceId, existingDevice.Address);
                                }
                            }
                            else
                            {
                                existingDevice.EepRomAddress = message[8];
                            }
                        }
                    }

                    // This call runs for every 0x4D message, after the lock is released, whether a
                    // node was added or updated.
                    UpdateSerialConnectedDevices();
                    break;
                }
                case 0x4E:
                    // If both search flags are set, only the near end is marked connected; if
                    // neither is set, the message changes nothing.
                    if (_lookingForNearEnd)
                    {
                        _nearEndOnDeckConnectionStatus = OnDeckConnectionStatus.Connected;
                    }
                    else if (_lookingForFarEnd)
                    {
                        _farEndOnDeckConnectionStatus = OnDeckConnectionStatus.Connected;
                    }

                    break;
                case 0x5D:

                    // Power-on reports arriving before PowerOnComplete are expected and ignored;
                    // later ones are logged as a warning with the node address in hex.
                    if (!PowerOnComplete)
                    {
                        break;
                    }

                    _logger.LogWarning("Received Power On {Address}", nodeAddress.ToString("X2"));
                    break;
                case 0xD1:
                {
                    var serialNumberByte = message[4];

                    // Same plug-state rule as status 0x14: byte 4 must be 0xC2 and byte 5 equal to
                    // 0x01 means connected.
                    if (serialNumberByte == 0xC2)
                    {
                        Gen7DeviceNodeSerialConnect? connectedDevice;
                        lock (_connectedDevices)
                        {
                            connectedDevice = _connectedDevices.OfType<Gen7DeviceNodeSerialConnect>().FirstOrDefault(n => n.Address == nodeAddress);
                        }

                        if (connectedDevice is not null)
                        {
                            connectedDevice.IsPlugConnected = message[5] == 0x01;
                        }
                    }

                    break;
                }
                case 0xDF:
                    // The whole raw message is handed to PrintErrorMessage.
                    PrintErrorMessage(message);
                    break;
            }
        }

        // Reached by every branch that did not start a follow-up task, by unknown status bytes,
        // and by messages with another address type.
        return Task.CompletedTask;
    }
}
