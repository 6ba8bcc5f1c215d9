/*
 * Uploads a diagnostics file to a timer diagnostics server. The file is opened as a stream keyed
 * by its file name, and a JWT is requested with the unit's serial number as client id. The stream
 * is then posted as multipart form data, and the caller gets true when the server answers with a
 * non-empty body.
 */
using System.Net.Http.Headers;
using LanviTia.JwtAuthentication;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using static LanviTia.Gen7.Swimming.SharedData.SharedDataConstants;

namespace LanviTia.Gen7.Swimming.ClientShared.Helpers;

public static class TimerDiagnosticsApiMethods
{
    /// <summary>
    /// Null paths are dropped and each remaining file is opened and keyed by its file name; two
    /// paths with the same file name make ToDictionary throw, which the caller's catch turns into a
    /// false result.
    /// </summary>
    private static Task<Dictionary<string, Stream>> GetStreamsAsync(params string[] files)
        => Task.FromResult(files.Where(file => file != null).ToDictionary(Path.GetFileName, file => (Stream)File.Open(file!, FileMode.Open)))!;

    public static async Task<bool> PushStartupDiagToServer(string serialNumber, string diagDataPath, ILogger logger)
    {
        var pushedToServer = false;
        try
        {
            var streams = await GetStreamsAsync(diagDataPath);

            logger?.LogDebug("Pushing startup Diagnostics");

            var result = await Upload("https://timer-diagnostics.example", serialNumber, streams);
            // Success is judged only by a non-empty body: Upload returns null on a non-success
            // status, so that case and an empty reply both count as not pushed.
            pushedToServer = !string.IsNullOrEmpty(result);
            if (pushedToServer)
            {
                // A reply that fails to parse is only logged as a warning; the push still counts
                // as done and true is returned.
                try
                {
                    var definition = new {zipFiles = 1, entriesAdded = 1L, errorCount = 1};
                    var response = JsonConvert.DeserializeAnonymousType(result!, definition);
                    logger?.LogDebug($"\tstartup Diagnostics pushed, {response!.zipFiles} ZIP File - {response.entriesAdded} Entry Added");
                }
                catch (Exception)
                {
                    logger?.LogWarning("\tstartup Diagnostics pushed, however response invalid");
                }
            }
            else
            {
                logger?.LogWarning("\tstartup Diagnostics failed");
            }

        }
        catch (Exception ex)
        {
            // Any failure, such as a missing file or a failed token request, is logged and leaves
            // the result false.
            logger?.LogError(ex.Message);
        }

        return pushedToServer;
    }

    static async Task<string?> Upload(
        string serverUrl
        , string serialNumber
        , Dictionary<string, Stream> streams
    )
    {
        // The trailing slash makes the relative request path resolve under the server URL instead
        // of replacing its last segment.
        using var client = new HttpClient { BaseAddress = new Uri(serverUrl + "/") };

        var request = new TokenRequest
        {
            Secret = TimerDiagClientSecret,
            ClientId = serialNumber
        };

        var tokenResponse = await client.GetJwtTokenAsync(request);

        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(tokenResponse!.TokenType, tokenResponse.AccessToken);
        
        using var formData = new MultipartFormDataContent();
        
        foreach (var (name, contentStream) in streams)
        {
            var streamContent = new StreamContent(contentStream);

            // Every file goes under the same form field name, with its own file name as the part's
            // file name.
            formData.Add(streamContent, "zipFiles", name);
        }
        
        var response = await client.PostAsync("api/TimerDiagnosticsData/zip", formData);

        // The file streams are disposed only after the post has finished sending them.
        await Task.WhenAll(streams.Select(async x => await x.Value.DisposeAsync()));

        if (!response.IsSuccessStatusCode) return null;

        var resultStream = await response.Content.ReadAsStreamAsync();
        var stringReader = new StreamReader(resultStream);
        return await stringReader.ReadToEndAsync();
    }
}
