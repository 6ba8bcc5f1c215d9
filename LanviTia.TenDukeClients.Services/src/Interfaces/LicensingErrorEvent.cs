/*
 * Carries an error message and its exception as event data; both are set once in the constructor
 * and are read-only afterwards.
 */
using System;

namespace LanviTia.TenDukeClients.Services.Interfaces
{
    public class LicensingErrorEvent : EventArgs
    {
        public LicensingErrorEvent(string errorMessage, Exception exception)
        {
            ErrorMessage = errorMessage;
            Exception = exception;
        }

        public string ErrorMessage { get; }

        public Exception Exception { get; }
    }
}
