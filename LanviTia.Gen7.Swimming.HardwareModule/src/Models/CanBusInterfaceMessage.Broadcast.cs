using System.Collections.Generic;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;

namespace LanviTia.Gen7.Swimming.HardwareModule.Models
{
    /// <summary>
    /// The broadcast form of the bus messages (inventory, serial info and performance results): the
    /// payload is the message type and its parameter.
    /// </summary>
    public partial class CanBusInterfaceMessage
    {
        /// <summary>
        /// Destination address of messages sent to every listener.
        /// </summary>
        public const byte BroadcastAddress = 0xFF;

        /// <summary>
        /// Parameter byte of a broadcast message.
        /// </summary>
        public enum MessageParameter : byte
        {
            None = 0x00,
            TimingInventoryResult = 0x10,
            HardwareSerialInfoResult = 0x11,
            PerfResult = 0x12
        }

        /// <summary>
        /// A message of the given type and parameter to one bus address, on the given bus and
        /// priority.
        /// </summary>
        public CanBusInterfaceMessage(byte busAddress, MessageType messageType, MessageParameter parameter, byte busId, byte priority)
            : this((ushort)ProductTypeGen7.SerialBackplane, busId, priority, busAddress, new[] { (byte)messageType, (byte)parameter })
        {
        }
    }
}
