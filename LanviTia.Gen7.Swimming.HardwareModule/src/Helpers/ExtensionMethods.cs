using System;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.HardwareModule.Models;

namespace LanviTia.Gen7.Swimming.HardwareModule.Helpers {
    /// <summary>
    /// Extension Methods for <see cref="IInterfaceMessage"/>
    /// </summary>
    public static class ExtensionMethods {
        /// <summary>
        /// Create a new (cloned) message with a new Destination ID
        /// </summary>
        /// <param name="message">Base message</param>
        /// <param name="newDestination">New Device ID</param>
        /// <returns>New message Object</returns>
        public static InterfaceMessage ChangeDestination(this IInterfaceMessage message, ushort newDestination) {
            // The "as" cast gives null when the copy is not an InterfaceMessage, and the next line
            // then throws a NullReferenceException.
            InterfaceMessage retVal = message.Copy() as InterfaceMessage;
            retVal.DeviceId = newDestination;
            return retVal;
        }

        /// <summary>
        /// Create a new (cloned) message with a new Destination ID
        /// </summary>
        /// <param name="message">Base message</param>
        /// <param name="newDestination">ProductTypeGen7</param>
        /// <returns>New message Object</returns>
        public static InterfaceMessage ChangeDestination(this IInterfaceMessage message, ProductTypeGen7 newDestination) {
            InterfaceMessage retVal = message.Copy() as InterfaceMessage;
            // The enum value is used directly as the device ID, so it has to fit in a ushort.
            retVal.DeviceId = (ushort)newDestination;
            return retVal;
        }

        /// <summary>
        /// Create a new message with the Data Byte changed
        /// </summary>
        /// <param name="message">Original Message</param>
        /// <param name="index">Byte index to replace</param>
        /// <param name="newData">New byte to replace</param>
        /// <returns>New (cloned) message object</returns>
        public static IInterfaceMessage ReplaceByte(this IInterfaceMessage message, int index, byte newData) {
            // The change goes into the copy so the caller's message stays as it was; on a bad
            // index the copy is dropped and nothing changes.
            IInterfaceMessage retVal = message.Copy();
            // A negative index passes this check and fails when the payload is indexed.
            if(retVal.Payload.Length > index) {
                retVal.Payload[index] = newData;
                return retVal;
            }
            else {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
        }

        /// <summary>
        /// Create a new message with the Data Word changed
        /// </summary>
        /// <param name="message">Original Message</param>
        /// <param name="index">Byte index to replace</param>
        /// <param name="newData">New word to replace</param>
        /// <returns>New (cloned) message object</returns>
        public static IInterfaceMessage ReplaceWord(this IInterfaceMessage message, int index, ushort newData) {
            IInterfaceMessage retVal = message.Copy();
            // Both bytes must fit, so a 4-byte payload accepts index 0 to 2. A negative index
            // passes this check and fails on the write below.
            if(retVal.Payload.Length > index + 1) {
                // The word is written big-endian: high byte at index, low byte at index + 1, so
                // 0x1234 puts 0x12 then 0x34.
                retVal.Payload[index] = (byte)(newData >> 8);
                retVal.Payload[index + 1] = (byte)(newData & 0xFF);
                return retVal;
            }
            else {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
        }

        /// <summary>
        /// Create a new (cloned) message with a new CAN Address
        /// </summary>
        /// <param name="message">Base message</param>
        /// <param name="newAddress">New CAN Address</param>
        /// <returns>New message Object</returns>
        public static IInterfaceMessage SetCanAddress(this CanBusInterfaceMessage message, byte newAddress) {
            // If the copy is not a CanBusInterfaceMessage, the cast gives null and setting the
            // address throws.
            CanBusInterfaceMessage retVal = message.Copy() as CanBusInterfaceMessage;
            retVal.BusAddress = newAddress;
            return retVal;
        }

        /// <summary>
        /// Create a new (cloned) message with a new CAN Bus
        /// </summary>
        /// <param name="message">Base message</param>
        /// <param name="newBus">New CAN Bus</param>
        /// <returns>New message Object</returns>
        public static CanBusInterfaceMessage SetCanBus(this CanBusInterfaceMessage message, byte newBus) {
            // Only the bus number changes; the address and payload carry over from the copy.
            CanBusInterfaceMessage retVal = message.Copy() as CanBusInterfaceMessage;
            retVal.BusId = newBus;
            return retVal;
        }
    }
}
