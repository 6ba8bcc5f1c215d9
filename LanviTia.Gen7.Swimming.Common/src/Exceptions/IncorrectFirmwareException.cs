using System;

namespace LanviTia.Gen7.Swimming.Common.Exceptions
{
    /// <summary>
    /// A board's firmware is older than a feature needs (the pace clock needs scoreboard firmware
    /// 0.0.10.0 or later).
    /// </summary>
    public class IncorrectFirmwareException : Exception
    {
        public IncorrectFirmwareException(string message)
            : base(message)
        {
        }
    }
}
