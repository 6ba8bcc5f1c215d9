using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace LanviTia.Gen7.Swimming.ClientShared.Helpers;

public static class HttpClientExtensions
{
    /// <summary>
    /// Downloads the file asynchronous.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="requestUri">The request URI.</param>
    /// <param name="filePath">The file path.</param>
    /// <param name="progress">The progress.</param>
    /// <param name="ct">The ct.</param>
    /// <param name="bufferSize">Size of the buffer.</param>
    /// <returns></returns>
    public static Task DownloadFileAsync(
        this HttpClient client,
        string requestUri,
        string filePath,
        IProgress<(long streamBytes, long streamLength)> progress = null,
        CancellationToken ct = default,
        int bufferSize = 1024)
    {
        // The string must be an absolute URI, or this constructor throws UriFormatException; a
        // relative path does not fall back to the client's BaseAddress.
        var uri = new Uri(requestUri);
        return client.DownloadFileAsync(uri, filePath, progress, ct, bufferSize: bufferSize);
    }

    /// <summary>
    /// Downloads the file asynchronous.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="requestUri">The request URI.</param>
    /// <param name="filePath">The file path.</param>
    /// <param name="progress">The progress.</param>
    /// <param name="ct">The ct.</param>
    /// <param name="bufferSize">Size of the buffer.</param>
    /// <returns></returns>
    public static async Task DownloadFileAsync(
        this HttpClient client,
        Uri requestUri,
        string filePath,
        IProgress<(long streamBytes, long streamLength)> progress = null,
        CancellationToken ct = default,
        int bufferSize = 1024)
    {
        // Downloads the response body to filePath in bufferSize chunks. The whole response is
        // buffered by GetAsync before streaming starts, and a non-success status throws before the
        // file is created.
        var buffer = new byte[bufferSize];
        using var response = await client.GetAsync(requestUri, ct);
        response.EnsureSuccessStatusCode();
        await using var stream = await response.Content.ReadAsStreamAsync();
        // File.Create truncates an existing file at that path.
        await using var destinationStream = File.Create(filePath);
        int bytesRead;
        // A read of 0 marks end of stream. Each chunk is written before progress is reported.
        while ((bytesRead = await stream.ReadAsync(buffer.AsMemory(0,bufferSize), ct)) != 0)
        {
            ct.ThrowIfCancellationRequested();
            await destinationStream.WriteAsync(buffer.Take(bytesRead).ToArray(), 0, bytesRead, ct);
            // Reports stream.Position and stream.Length; on a stream that cannot seek, these
            // throw.
            progress?.Report((stream.Position, stream.Length));
        }
    }

    /// <summary>
    /// Uploads the file asynchronous.
    /// </summary>
    /// <param name="httpClient">The HTTP client.</param>
    /// <param name="filePath">The file path.</param>
    /// <param name="url">The URL.</param>
    /// <param name="onProgressAction">The on progress action.</param>
    /// <param name="ct">The ct.</param>
    /// <returns>The <see cref="Task"/>.</returns>
    /// <exception cref="ArgumentNullException">filePath</exception>
    /// <exception cref="FileNotFoundException"></exception>
    public static async Task<bool> UploadFileAsync(
        this HttpClient httpClient,
        string filePath,
        string url,
        Action<(long streamBytes, long streamLength)> onProgressAction = null,
        CancellationToken ct = default)
    {
        // Validated before any stream is opened, so bad input throws without touching the network.
        if (string.IsNullOrWhiteSpace(filePath))
        {
            throw new ArgumentNullException(nameof(filePath));
        }

        if (!File.Exists(filePath))
        {
            throw new FileNotFoundException("File [" + filePath + "] not found.");
        }

        using var form = new MultipartFormDataContent();
        var fileStream = File.OpenRead(filePath);
        using var fileContent = new StreamContent(fileStream);
        // The part is labelled multipart/form-data itself, not the file's own type; a server that
        // checks the part type sees that.
        fileContent.Headers.ContentType = MediaTypeHeaderValue.Parse("multipart/form-data");
        form.Add(fileContent, "file", Path.GetFileName(filePath));
        // This token stops the progress poller once the POST finishes. The caller's ct stops it
        // early through the linked source.
        var progressCancellationTokenSource = new CancellationTokenSource();
        var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(ct, progressCancellationTokenSource.Token);
        // Deliberately not awaited. The poller reads fileStream.Position while HttpClient consumes
        // the stream, and any exception it throws is never observed.
        _ = fileStream.ReportProgress(onProgressAction, linkedTokenSource.Token);
        var response = await httpClient.PostAsync(url, form, ct);
        progressCancellationTokenSource.Cancel();

        // Throws on a non-success status, so the returned value is only ever true.
        response.EnsureSuccessStatusCode();
        return response.IsSuccessStatusCode;
    }

    /// <summary>
    /// Reports the progress of a file upload on a separate thread.
    /// </summary>
    /// <param name="streamToTrack">The stream to track.</param>
    /// <param name="onProgressAction">The on progress action.</param>
    /// <param name="ct">The ct.</param>
    private static async Task ReportProgress(
        this Stream streamToTrack,
        Action<(long streamBytes, long streamLength)> onProgressAction = null,
        CancellationToken ct = default)
    {
        // Holds the last reported whole percent, not a byte position. Starting at -1 makes sure
        // the first poll always reports.
        var prevPos = -1;
        while (!ct.IsCancellationRequested)
        {
            // Once the stream is disposed, CanRead is false and polling ends quietly instead of
            // throwing.
            var curPos = streamToTrack.CanRead ? streamToTrack.Position : long.MinValue;
            var curLen = streamToTrack.CanRead ? streamToTrack.Length : long.MinValue;
            if (curPos == long.MinValue || curLen == long.MinValue)
            {
                return;
            }

            // A zero-length file divides by zero, giving NaN; the cast to int then yields an
            // unspecified value.
            var currentPercentProgress = (int)Math.Round(100.0 * ((double)curPos / curLen));
            // Reports only when the whole percent changes, so a large file gives roughly one
            // report per percent, not one per 10 ms poll.
            if (currentPercentProgress != prevPos)
            {
                onProgressAction?.Invoke((curPos, curLen));
            }

            prevPos = currentPercentProgress;
            // Cancelling during this delay throws TaskCanceledException out of the fire-and-forget
            // task.
            await Task.Delay(10, ct);
        }
    }
}
