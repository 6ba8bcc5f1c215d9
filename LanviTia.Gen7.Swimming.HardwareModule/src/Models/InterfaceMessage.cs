/*
 * Prefixes a payload with two bytes taken from the device id through the Hi and Lo helpers. Length
 * counts those two bytes plus the payload. Copy duplicates the payload array so the two messages
 * do not share it.
 */
using System;
using System.Collections.Generic;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.HardwareModule;
using LanviTia.Gen7.Swimming.HardwareModule.Models;

// ReSharper disable once CheckNamespace
namespace LanviTia.Gen7.Swimming.HardwareModule.Models
{
    public class InterfaceMessage : IInterfaceMessage
    {
        public InterfaceMessage(ushort deviceId, byte[] payload)
        {
            DeviceId = deviceId;
            Payload = payload;
        }

        /// <summary>
        /// Lets callers pass a product type, which is cast to its ushort value for the device id.
        /// </summary>
        public InterfaceMessage(ProductTypeGen7 deviceType, byte[] payload)
            : this((ushort)deviceType, payload)
        { }

        public ushort DeviceId { get; set; }
        
        public IEnumerable<byte> AllData
        {
            get
            {
                // The Hi byte comes before the Lo byte, then the payload follows.
                var val = new List<byte> {DeviceId.Hi(), DeviceId.Lo()};
                val.AddRange(Payload);
                return val;
            }
        }

        public IInterfaceMessage Copy()
        {
            var newPayload = new byte[Payload.Length];
            Payload.CopyTo(newPayload, 0);

            return new InterfaceMessage(DeviceId, newPayload);
        }

        /// <summary>
        /// The byte cast wraps once the payload reaches 254 bytes (254 + 2 = 256 becomes 0).
        /// </summary>
        public byte Length => (byte)(Payload.Length + 2);

        public byte[] Payload { get; set; }

        public void SetPayload(byte[] newPayload)
        {
            Payload = newPayload;
        }
    }
}
