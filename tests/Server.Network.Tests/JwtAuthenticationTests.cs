/*
 * Runs the JWT authentication library in an in-memory ASP.NET Core test server, called through its
 * test client. StartServerAsync configures issuer, audience, a per-run signing secret and one
 * client with one scope, then maps the library's controllers and a /scoped endpoint needing that
 * scope's policy. One test checks that a wrong secret gets no token, and that /scoped refuses a
 * request without a token but accepts the token's bearer header. The other checks that a token is
 * still issued with certificate authentication on.
 */
using System.Net;
using System.Net.Http.Headers;
using LanviTia.JwtAuthentication;
using LanviTia.JwtAuthentication.Controllers;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Server.Network.Tests;

public class JwtAuthenticationTests
{
    private const string Scope = "MeetManagement:Connect";

    /// <summary>
    /// A server wired as the timer registers 014 (AddJwtAuthenticationServices, the configured scope
    /// policies, the Authenticate controller), with a client "Swimming" whose secret is made per run.
    /// </summary>
    private static async Task<WebApplication> StartServerAsync(string clientSecret, bool useCertAuth = false)
    {
        var builder = WebApplication.CreateBuilder();
        builder.WebHost.UseTestServer();
        builder.Configuration.AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["JwtToken:Issuer"] = "timer",
            ["JwtToken:Audience"] = "clients",
            ["JwtToken:Secret"] = Convert.ToBase64String(Guid.NewGuid().ToByteArray()) + Convert.ToBase64String(Guid.NewGuid().ToByteArray()),
            ["JwtToken:AccessTokenExpiration"] = "3600",
            ["ClientAuthentication:ApiScopes:0"] = Scope,
            ["ClientAuthentication:Clients:0:ClientId"] = "Swimming",
            ["ClientAuthentication:Clients:0:Secret"] = clientSecret,
            ["ClientAuthentication:Clients:0:AllowedScopes:0"] = Scope
        });
        builder.Services.AddControllers().AddApplicationPart(typeof(AuthenticateV0Controller).Assembly);
        builder.Services.AddJwtAuthenticationServices(builder.Configuration, useCertAuth);
        builder.Services.AddAuthorization(options => options.AddConfiguredAuthorizationPolicies(builder.Configuration));

        var app = builder.Build();
        // Authentication comes before authorization so the bearer token is read into the request's
        // user before the scope policy is checked.
        app.UseAuthentication();
        app.UseAuthorization();
        app.MapControllers();
        app.MapGet("/scoped", () => "ok").RequireAuthorization(Scope);
        await app.StartAsync();
        return app;
    }

    [Fact]
    public async Task Configured_client_gets_a_token_that_passes_its_scope_policy_and_a_wrong_secret_gets_none()
    {
        var secret = Guid.NewGuid().ToString("N");
        await using var app = await StartServerAsync(secret);
        var client = app.GetTestClient();

        // GetJwtTokenAsync yields null for a refused secret; this one is the right secret with a
        // prefix.
        var refused = await client.GetJwtTokenAsync(new TokenRequest { ClientId = "Swimming", Secret = "wrong" + secret });
        Assert.Null(refused);

        var token = await client.GetJwtTokenAsync(new TokenRequest { ClientId = "Swimming", Secret = secret });
        Assert.NotNull(token);
        Assert.Equal("Bearer", token.TokenType);

        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("scoped")).StatusCode);
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(token.TokenType, token.AccessToken);
        Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("scoped")).StatusCode);
    }

    [Fact]
    public async Task With_certificate_authentication_and_no_certificate_validation_section_a_client_still_gets_a_token()
    {
        var secret = Guid.NewGuid().ToString("N");
        await using var app = await StartServerAsync(secret, useCertAuth: true);

        Assert.NotNull(await app.GetTestClient().GetJwtTokenAsync(new TokenRequest { ClientId = "Swimming", Secret = secret }));
    }
}
