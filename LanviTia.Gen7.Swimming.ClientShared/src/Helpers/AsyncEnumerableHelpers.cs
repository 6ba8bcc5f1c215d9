/*
 * Streams a file as a sequence of DataPacket chunks for async consumers.
 * StreamFileAsAsyncEnumerable opens the file for shared async reading and passes the stream to
 * ToAsyncEnumerable. That method reads bufferSize bytes at a time and numbers each chunk from zero
 * alongside the total chunk count. It reports position and length progress before the first read
 * and after each chunk. The stream is disposed when enumeration ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using LanviTia.Gen7.Swimming.Common;

// ReSharper disable InconsistentNaming

namespace LanviTia.Gen7.Swimming.ClientShared.Helpers
{
    public static class AsyncEnumerableHelpers
    {
        public static async IAsyncEnumerable<DataPacket> StreamFileAsAsyncEnumerable(string? fileName,
                                                                                     int bufferSize,
                                                                                     IProgress<(long, long)>? progress = null,
                                                                                     [EnumeratorCancellation] CancellationToken ct = default)
        {
            // A null or empty name yields an empty sequence instead of throwing.
            if (string.IsNullOrEmpty(fileName)) yield break;

            await using FileStream fStream = new(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, bufferSize, true);

            await foreach (DataPacket dataPacket in fStream.ToAsyncEnumerable(bufferSize, progress, ct))
            {
                yield return dataPacket;
            }
        }


        public static async IAsyncEnumerable<DataPacket> ToAsyncEnumerable(this FileStream fsSource,
                                                                           int              bufferSize,
                                                                           IProgress<(long, long)>? progress = null,
                                                                           [EnumeratorCancellation] CancellationToken ct = default)
        {
            if (fsSource == null) throw new ArgumentNullException(nameof(fsSource));

            // Takes ownership: the caller's stream is disposed when the loop ends, even if the
            // consumer stops enumerating early.
            await using (fsSource)
            {
                byte[] bytes = new byte[bufferSize];
                int    i     = 0;

                progress?.Report((fsSource.Position, fsSource.Length));

                int bytesRead;

                while ((bytesRead = await fsSource.ReadAsync(bytes, 0, bytes.Length, ct)) != 0)
                {
                    ct.ThrowIfCancellationRequested();

                    // Only bytesRead bytes count, so a short final read, such as 1000 bytes left
                    // with a 4096 buffer, gives a 1000-byte packet.
                    IEnumerable<byte> curBytes = bytes.Take(bytesRead);
                    // Total count is Length / bufferSize rounded up, so 8192 bytes at 4096 gives 2
                    // and packets 0 and 1 are sent.
                    var               dp       = new DataPacket(i, (fsSource.Length + bufferSize - 1) / bufferSize, curBytes);

                    progress?.Report((fsSource.Position, fsSource.Length));
                    yield return dp;

                    i++;
                }
            }
        }
    }
}
