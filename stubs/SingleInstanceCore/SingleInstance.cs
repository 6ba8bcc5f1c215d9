// Stand-in for SingleInstanceCore (not served): a named mutex tells whether this is the first instance; the
// first one listens on a named pipe, and a later start sends its command line there and gives way.
using System.IO;
using System.IO.Pipes;
using System.Text.Json;

namespace SingleInstanceCore
{
    public interface ISingleInstance
    {
        void OnInstanceInvoked(string[] args);
    }

    public static class SingleInstance
    {
        private static Mutex _mutex;
        private static CancellationTokenSource _listening;

        /// <summary>
        /// True for the first instance of the name (for this user), which then receives the arguments of later
        /// starts through OnInstanceInvoked; false for a later start, whose arguments are sent to the first.
        /// </summary>
        public static bool InitializeAsFirstInstance<T>(this T instance, string uniqueName) where T : ISingleInstance
        {
            var name = uniqueName + Environment.UserName;
            var mutex = new Mutex(true, name, out var createdNew);
            if (createdNew)
            {
                _mutex = mutex;
                _listening = new CancellationTokenSource();
                _ = ListenAsync(instance, name, _listening.Token);
                return true;
            }

            mutex.Dispose();
            SendArguments(name, Environment.GetCommandLineArgs());
            return false;
        }

        public static void Cleanup()
        {
            _listening?.Cancel();
            _listening = null;
            if (_mutex != null)
            {
                try { _mutex.ReleaseMutex(); }
                catch (ApplicationException) { } // released already, or owned by another thread
                _mutex.Dispose();
                _mutex = null;
            }
        }

        private static async Task ListenAsync(ISingleInstance instance, string pipeName, CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    await using var server = new NamedPipeServerStream(pipeName, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                    await server.WaitForConnectionAsync(token);
                    var args = await JsonSerializer.DeserializeAsync<string[]>(server, cancellationToken: token);
                    instance.OnInstanceInvoked(args ?? Array.Empty<string>());
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                catch (Exception e) when (e is IOException or JsonException)
                {
                    // A broken message from a later start is dropped; the next one is awaited.
                }
            }
        }

        private static void SendArguments(string pipeName, string[] args)
        {
            try
            {
                using var client = new NamedPipeClientStream(".", pipeName, PipeDirection.Out);
                client.Connect(3000);
                JsonSerializer.Serialize(client, args);
            }
            catch (Exception e) when (e is IOException or TimeoutException)
            {
                // The first instance does not listen (it is closing); this start gives way all the same.
            }
        }
    }
}
