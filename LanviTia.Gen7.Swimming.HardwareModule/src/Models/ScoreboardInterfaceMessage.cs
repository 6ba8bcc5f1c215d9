/*
 * Builds scoreboard command messages whose bytes are the two device id bytes, a command byte, a
 * course number and then the payload. The device id is fixed to the scoreboard data commands
 * product type and the course number starts at 8. Callers can override both through their setters.
 * Copy duplicates the payload array and carries over command, course and device id.
 */
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.Helpers;
using System;
using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.HardwareModule.Models
{
    public class ScoreboardInterfaceMessage : IInterfaceMessage
    {
        /// <summary>
        /// Set only by the constructor; it has no property, so Copy passes it to the new instance.
        /// </summary>
        byte _cmd;

        public ScoreboardInterfaceMessage(byte cmd, byte[] payload)
        {
            _cmd = cmd;
            Payload = payload;
            DeviceId = (ushort)ProductTypeGen7.ScoreboardDataCommands;
            // Eight is only a starting value; the public setter can replace it before AllData is
            // read.
            CourseNumber = 8;
        }

        public byte CourseNumber { get; set; }
        
        public ushort DeviceId { get; set; }

        public IEnumerable<byte> AllData
        {
            get
            {
                // Header order is fixed: Hi, Lo, command, course, then payload.
                var val = new List<byte> { DeviceId.Hi(), DeviceId.Lo(), _cmd, CourseNumber};
                val.AddRange(Payload);
                return val;
            }
        }

        public IInterfaceMessage Copy()
        {
            var newPayload = new byte[Payload.Length];
            Payload.CopyTo(newPayload, 0);

            // The copy keeps the command, CourseNumber and DeviceId of this message.
            return new ScoreboardInterfaceMessage(_cmd, newPayload) { CourseNumber = CourseNumber, DeviceId = DeviceId };
        }

        /// <summary>
        /// Matches AllData: id, command and course bytes plus payload.
        /// </summary>
        public byte Length => (byte)(Payload.Length + 4);

        /// <summary>
        /// The setter is private, so outside code replaces the payload only through SetPayload,
        /// which keeps the caller's array rather than a copy.
        /// </summary>
        public byte[] Payload { get; private set; }

        public void SetPayload(byte[] newPayload)
        {
            Payload = newPayload;
        }
    }
}
