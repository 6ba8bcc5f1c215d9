/*
 * Checks two client helpers. Both GetFromJsonAsync overloads must leave the caller's serializer
 * settings without added converters. A SimpleAsyncResult finished before anyone waits must already
 * have its wait handle set.
 */
using System.Net;
using LanviTia.Gen7.Swimming.ClientShared;
using LanviTia.Gen7.Swimming.ClientShared.Helpers;
using Newtonsoft.Json;
using Xunit;

namespace Swimming.Common.Tests;

public class ClientSharedTests
{
    /// <summary>
    /// Answers every request with 200 and the body "1", which parses as the int both calls ask for,
    /// without touching a network.
    /// </summary>
    private sealed class JsonHandler : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("1") });
    }

    [Fact]
    public async Task GetFromJsonAsync_LeavesTheCallersSettingsAlone()
    {
        var settings = new JsonSerializerSettings();
        using var client = new HttpClient(new JsonHandler()) { BaseAddress = new Uri("http://localhost/") };

        await client.GetFromJsonAsync<int>("a", settings);
        await client.GetFromJsonAsync("a", typeof(int), settings);

        // The same settings object goes through both overloads, so a converter added by either
        // would show here.
        Assert.Empty(settings.Converters);
    }

    [Fact]
    public void SimpleAsyncResult_WaitAfterFinish_ReturnsAtOnce()
    {
        using var result = new SimpleAsyncResult();
        result.Finish();

        // WaitOne(0) returns at once and is true only if the handle was already signaled by
        // Finish.
        Assert.True(result.AsyncWaitHandle.WaitOne(0));
    }
}
