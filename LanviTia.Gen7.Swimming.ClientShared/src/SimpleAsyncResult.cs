using System;
using System.Threading;

// ReSharper disable CommentTypo
// ReSharper disable IdentifierTypo

namespace LanviTia.Gen7.Swimming.ClientShared
{
    /// <summary>
    /// Completion handle that a waiter can block on until Finish is called.
    /// </summary>
    public class SimpleAsyncResult : IAsyncResult, IDisposable
    {
        private readonly ManualResetEvent _manualResetEvent = new(false);

        public object     AsyncState            { get; set; }
        public WaitHandle AsyncWaitHandle       => _manualResetEvent;
        public bool       CompletedSynchronously { get; set; }

        // Field set when operation completes
        public bool IsCompleted { get; private set; }

        public void Dispose()
        {
            _manualResetEvent.Dispose();
        }

        /// <summary>
        /// Sets the flag before signalling so a woken waiter sees IsCompleted as true. The wait
        /// handle stays set, so a later waiter returns at once, until Dispose releases it.
        /// </summary>
        public void Finish()
        {
            IsCompleted = true;

            _manualResetEvent.Set();
        }
    }
}
