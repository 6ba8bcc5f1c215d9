using System;

namespace LanviTia.Gen7.Swimming.Common.Exceptions
{
    /// <summary>
    /// An exception the timer server threw while running a hub call, as the client reads it back
    /// from the HubException's message (see ExceptionNewtsonsoftConverter). ClassName names the
    /// server's exception type, e.g. "System.ArgumentOutOfRangeException".
    /// </summary>
    public class HubServerSideException : Exception
    {
        public HubServerSideException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public string ClassName { get; set; }
    }
}
