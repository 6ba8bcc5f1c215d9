/*
 * Wraps a payload for the CAN bus behind a five-byte header: device id high byte, device id low
 * byte, bus id, priority and bus address. The public constructor fills default header values
 * (serial backplane device id, bus 0, priority 4, address 0). The private constructor is used by
 * Copy to rebuild a message with every header field carried over.
 */
using System.Collections.Generic;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.HardwareModule;
using LanviTia.Gen7.Swimming.HardwareModule.Models;

namespace LanviTia.Gen7.Swimming.HardwareModule.Models
{
    public partial class CanBusInterfaceMessage : IInterfaceMessage
    {
        #region constructors

        private CanBusInterfaceMessage(ushort deviceId, byte busId, byte priority, byte busAddress, byte[] payload)
        {
            DeviceId = deviceId;
            Payload = payload;
            BusId = busId;
            Priority = priority;
            BusAddress = busAddress;
        }

        public CanBusInterfaceMessage(byte[] payload)
        {
            DeviceId = (ushort)ProductTypeGen7.SerialBackplane;
            Payload = payload;
            BusId = 0x00;
            Priority = 0x04;
            BusAddress = 0x00;
        }

        #endregion

        public byte BusAddress { get; set; }

        public byte BusId { get; set; }

        public ushort DeviceId { get; set; }

        public byte Priority { get; set; }

        public IEnumerable<byte> AllData
        {
            get
            {
                // The device id is split with masks and shifts, so 0x1234 yields 0x12 then 0x34
                // ahead of the other header bytes.
                var val = new List<byte>
                              {
                                  (byte)((DeviceId & 0xFF00) >> 8),
                                  (byte)(DeviceId & 0x00FF),
                                  BusId,
                                  Priority,
                                  BusAddress
                              };
                val.AddRange(Payload);
                return val;
            }
        }

        public IInterfaceMessage Copy()
        {
            // A fresh array is made so that later edits to one message's payload array do not
            // reach the copy.
            var newPayload = new byte[Payload.Length];
            Payload.CopyTo(newPayload, 0);

            return new CanBusInterfaceMessage(DeviceId, BusId, Priority, BusAddress, newPayload);
        }

        /// <summary>
        /// The cast wraps past 255, so a 251-byte payload gives 256, which becomes 0.
        /// </summary>
        public byte Length => (byte)(Payload.Length + 5);

        public byte[] Payload { get; set; }

        /// <summary>
        /// The given array is stored as is; the caller still holds it and can change it.
        /// </summary>
        public void SetPayload(byte[] newPayload)
        {
            Payload = newPayload;
        }
    }
}
