using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.SharedData;
using JetBrains.Annotations;

namespace LanviTia.Gen7.Swimming.ServerCommon.Helpers;

/// <summary>
///     Provides extension methods for streaming files as
///     <see cref="T:System.Collections.Generic.IAsyncEnumerable`1" />.
/// </summary>
public static class AsyncEnumerableHelpers {
    /// <summary>
    ///     Stream contents of a file as an AsyncEnumerable.
    ///     File should not be modified while streaming takes place or an error will likely occur.
    /// </summary>
    /// <param name="fileName">File to stream</param>
    /// <param name="bufferSize">Size of read buffer</param>
    /// <param name="ct">Cancellation token to cancel read operation.</param>
    /// <param name="encrypt">Should packets be encrypted while read in.</param>
    /// <returns>IAsyncEnumerable that produces packets of file contents.</returns>
    public static IAsyncEnumerable<DataPacket> StreamFileAsAsyncEnumerable(
        [NotNull] string fileName,
        int bufferSize, CancellationToken ct, bool encrypt = false) {
        // This method is not an iterator, so this check and opening the file run at call time; a
        // missing file throws here.
        if (string.IsNullOrEmpty(fileName)) throw new ArgumentException("File name not provided");

        // The stream opens for async I/O and is shared for reading only. ToAsyncEnumerable takes
        // ownership and disposes it.
        return new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, bufferSize,
            true).ToAsyncEnumerable(bufferSize, ct, encrypt);
    }


    /// <summary>
    ///     Read a <see cref="T:System.IO.FileStream" /> as a <see cref="T:LanviTia.Gen7.Swimming.Common.DataPacket" />
    ///     asynchronous sequence.
    /// </summary>
    /// <param name="fsSource">The file stream to process.</param>
    /// <param name="bufferSize">Size of one block of data</param>
    /// <param name="ct">Cancellation token to be utilized while reading data from the file system.</param>
    /// <param name="encrypt">Should packets be encrypted while read in.</param>
    /// <returns>An IAsyncEnumerable that can be enumerated via IAsyncEnumerator or Linq.AsyncEnumerable.</returns>
    public static async IAsyncEnumerable<DataPacket> ToAsyncEnumerable(
        [NotNull] this FileStream fsSource, int bufferSize, [EnumeratorCancellation] CancellationToken ct = default,
        bool encrypt = false) {
        // Inside an async iterator, this check runs only when enumeration begins, not at call
        // time.
        if (fsSource == null) throw new ArgumentNullException(nameof(fsSource));

        try {
            var buffer = new byte[bufferSize];
            var iteration = 0;
            int bytesRead;
            // A read of 0 means end of file; a short final read is trimmed by Take(bytesRead).
            while ((bytesRead = await fsSource.ReadAsync(buffer, 0, buffer.Length, ct)) != 0) {
                ct.ThrowIfCancellationRequested();
                var enumerable = encrypt
                    ? CryptoService.EncryptArray(buffer.Take(bytesRead).ToArray())
                    : buffer.Take(bytesRead);

                // The total is Length / bufferSize rounded up, so 10000 bytes with 4096 per block reports
                // 3, with indices 0 to 2.
                yield return new DataPacket(iteration, (fsSource.Length + bufferSize - 1) / bufferSize,
                    enumerable);
                iteration++;
            }
        }
        finally {
            // Once enumeration has started, this runs on completion, exception, cancellation or
            // early disposal by the consumer.
            await fsSource.DisposeAsync();
        }
    }
}
