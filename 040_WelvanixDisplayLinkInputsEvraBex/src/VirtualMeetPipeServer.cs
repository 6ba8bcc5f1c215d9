using System;
using System.IO.Pipes;

namespace LanviTia.StreamingScoreboard.Common
{
    /// <summary>
    /// The pipe end that the virtual meet client connects to. It waits for one client in the
    /// background; IsConnected tells whether that client is there.
    /// </summary>
    public sealed class VirtualMeetPipeServer : IDisposable
    {
        private readonly NamedPipeServerStream _pipe;

        public VirtualMeetPipeServer(string pipeName)
        {
            _pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte,
                PipeOptions.Asynchronous);
            _pipe.BeginWaitForConnection(OnConnected, null);
        }

        public bool IsConnected => _pipe.IsConnected;

        public void Dispose()
        {
            _pipe.Dispose();
        }

        private void OnConnected(IAsyncResult result)
        {
            try
            {
                _pipe.EndWaitForConnection(result);
            }
            catch (ObjectDisposedException)
            {
                // Disposed before a client came.
            }
        }
    }
}
