/*
 * Queues sensor-reading commands for serial nodes on a starting-timer backplane. The public method
 * copies the connected nodes, skipping harness nodes, and picks a command set for each from its
 * product type and firmware version. It then queues a moisture-pin command and schedules a
 * moisture read 1.5 s later. A busy flag stops overlapping runs, and both methods return early
 * unless VersionsOk is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.DataAccess;
using LanviTia.Gen7.Swimming.HardwareModule.Helpers;
using LanviTia.Gen7.Swimming.Logging;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using MoreLinq.Extensions;
using Newtonsoft.Json;
using Nito.AsyncEx;
using Nito.AsyncEx.Synchronous;
using Prism.Events;

namespace LanviTia.Gen7.Swimming.HardwareModule
{
    public partial class TimingControllerInterface : InterfaceBase, ITimingControllerInterface, ITimerboardDevice, IDisposable
    {
        #region [  ///---METHODS---///  ]
        /// <summary>
        /// Collects node voltages, temps, moisture
        /// </summary>
        public async Task RequestNodeTempVoltageMoistureAsync()
        {
            // These guards return before the busy flag is set, so they never leave it stuck at
            // true.
            if (!VersionsOk) return;
            if (BackplaneType != BackplaneType.StartingTimer) return;
            // A call made while an earlier run is still in progress, including its final 5 s wait,
            // returns at once.
            if (_currentlyRequestingNodeTempVoltageMoisture) return;
            _currentlyRequestingNodeTempVoltageMoisture = true;
            List<Gen7DeviceNodeSerial> nodes;
            // The nodes are copied inside the lock because C# does not allow an await inside a
            // lock block, and every enqueue below is awaited.
            lock (_connectedDevices) nodes = _connectedDevices
                .OfType<Gen7DeviceNodeSerial>()
                .Where(n => n is not Gen7DeviceNodeSerialHarness)
                .ToList();

            foreach (var node in nodes)
            {
                if ((SwimmingConstants.ConnectNodeDeviceTypes.Contains((ushort)node.ProductType)) || (SwimmingConstants.StartNodeDeviceTypes.Contains((ushort)node.ProductType) && node.FirmwareVersion > new Version(0, 0, 8, 0)))
                {
                    // Each of the seven commands is the same template set to the node's CAN
                    // address, with only byte 1 changed.
                    await EnqueueMessage(GetConnectNodeAdcValueCommand.SetCanAddress(node.Address).ReplaceByte(1, 0xD7), true);
                    await EnqueueMessage(GetConnectNodeAdcValueCommand.SetCanAddress(node.Address).ReplaceByte(1, 0xD8), true);
                    await EnqueueMessage(GetConnectNodeAdcValueCommand.SetCanAddress(node.Address).ReplaceByte(1, 0xA0), true);
                    await EnqueueMessage(GetConnectNodeAdcValueCommand.SetCanAddress(node.Address).ReplaceByte(1, 0xA1), true);
                    await EnqueueMessage(GetConnectNodeAdcValueCommand.SetCanAddress(node.Address).ReplaceByte(1, 0xA2), true);
                    await EnqueueMessage(GetConnectNodeAdcValueCommand.SetCanAddress(node.Address).ReplaceByte(1, 0xA3), true);
                    await EnqueueMessage(GetConnectNodeAdcValueCommand.SetCanAddress(node.Address).ReplaceByte(1, 0xE0), true);
                }
                else if (SwimmingConstants.StartNodeDeviceTypes.Contains((ushort)node.ProductType))
                {
                    await EnqueueMessage(GetSerialNodeTempAndVoltageCommand.SetCanAddress(node.Address), true);
                }
                await EnqueueMessage(SetSerialNodeMoisturePinCommand.SetCanAddress(node.Address).ReplaceByte(2, 1), true);
                // This delayed read runs without being awaited, so the loop moves on to the next
                // node.
                _ = Task.Delay(1500).ContinueWith(async _ => {
                    await EnqueueMessage(GetSerialNodeMoistureVoltageCommand.SetCanAddress(node.Address), true);
                });
            }
            // The wait is longer than the 1.5 s read delay, so reads scheduled in this run are
            // queued before the flag clears.
            await Task.Delay(5000);
            _currentlyRequestingNodeTempVoltageMoisture = false;
        }

        /// <summary>
        /// Requests the sensor readings of a single node
        /// </summary>
        private async Task RequestNodeSensorValuesAsync(Gen7DeviceNodeSerial node)
        {
            if (!VersionsOk) return;
            // Connect nodes get two ADC commands, and every other type gets the moisture read
            // without first setting the moisture pin.
            if (SwimmingConstants.ConnectNodeDeviceTypes.Contains((ushort)node.ProductType))
            {
                await EnqueueMessage(GetConnectNodeAdcValueCommand.SetCanAddress(node.Address).ReplaceByte(1, 0xD9), true);
                await EnqueueMessage(GetConnectNodeAdcValueCommand.SetCanAddress(node.Address).ReplaceByte(1, 0xE0), true);
            }
            else
            {
                await EnqueueMessage(GetSerialNodeMoistureVoltageCommand.SetCanAddress(node.Address), true);
            }
        }
        #endregion
    }
}
