using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace LanviTia.Gen7.Swimming.ClientShared.Helpers;

public static class HttpClientStreamExtensions
{
    /// <summary>
    /// Downloads the response body of a GET into the destination stream, reporting the bytes
    /// received so far and the total (the Content-Length, or 0 when the server gives none) after
    /// each chunk. A failure status throws HttpRequestException before anything is written. The
    /// request URI may be relative to the client's BaseAddress.
    /// </summary>
    public static async Task DownloadFileToStreamAsync(
        this HttpClient client,
        string requestUri,
        Stream destinationStream,
        IProgress<(long receivedBytes, long totalBytes)>? progress = null,
        CancellationToken ct = default,
        int bufferSize = 81920)
    {
        if (destinationStream == null) throw new ArgumentNullException(nameof(destinationStream));

        using var response = await client.GetAsync(requestUri, HttpCompletionOption.ResponseHeadersRead, ct);
        response.EnsureSuccessStatusCode();

        var totalBytes = response.Content.Headers.ContentLength ?? 0;
        await using var stream = await response.Content.ReadAsStreamAsync(ct);

        var buffer = new byte[bufferSize];
        long receivedBytes = 0;
        int bytesRead;
        while ((bytesRead = await stream.ReadAsync(buffer.AsMemory(0, bufferSize), ct)) != 0)
        {
            await destinationStream.WriteAsync(buffer.AsMemory(0, bytesRead), ct);
            receivedBytes += bytesRead;
            progress?.Report((receivedBytes, totalBytes));
        }
    }
}
