/*
 * Fetches the licensed features tied to a hardware id from a licensing API, authenticating with
 * username and password over OAuth. The constructor builds the token configuration and loads an
 * embedded key set, chosen by base URI, whose RSA key checks token responses.
 * GetLicensedFeaturesForHardwareId passes the service itself to TenDukeApiClient as the
 * IAccessTokenGetter, then joins licensed items with their licenses. RefreshAccessTokenAsync fills
 * the cached token response and its receipt time, which back AccessToken and
 * AccessTokenExpiration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.TenDukeClients.DesktopCommon.Helpers;
using LanviTia.TenDukeClients.DesktopCommon.Util;
using LanviTia.TenDukeClients.Services.Clients;
using LanviTia.TenDukeClients.Services.Interfaces;
using LanviTia.TenDukeClients.Services.Models;
using Microsoft.Extensions.Logging;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using Refit;
using Tenduke.Client.Authorization;
using Tenduke.Client.Config;
using Tenduke.Client.Util;

namespace LanviTia.TenDukeClients.Services.Services
{
    public class DeviceFeatureService : IDeviceFeatureService, IAccessTokenGetter
    {
        private readonly AuthorizationCodeGrantConfig _oAuthConfig;
        private readonly ILogger? _logger;
        private readonly string _baseUri;
        private readonly string _username;
        private readonly string _password;
        /// <summary>
        /// Stays null until a token request succeeds, and its state decides whether a refresh uses
        /// the credentials or the refresh token.
        /// </summary>
        private AccessTokenResponse? _accessTokenResponse;
        /// <summary>
        /// Combined with ExpiresIn to compute AccessTokenExpiration.
        /// </summary>
        private DateTimeOffset? _lastTokenReceivedAt;

        internal DeviceFeatureService(ILogger? logger, string baseUri, string clientId, string clientSecret, string username, string password)
        {
            _logger = logger;
            _baseUri = baseUri;
            _username = username;
            _password = password;
            _oAuthConfig = new AuthorizationCodeGrantConfig
            {
                TokenUri = $"{baseUri}/user/oauth20/token",
                ClientID = clientId,
                ClientSecret = clientSecret,
                Scope = "openid profile email",
            };

            // A base URI containing "id-dev" gets the dev key set, "id-beta" the beta set, and
            // anything else the default set; "id-dev" is checked first if both appear.
            StreamReader jwks;
            // jwks.json will be JWKS containing the public key we expect new access tokens to be signed
            if (baseUri.Contains("id-dev"))
            {
                jwks = new StreamReader(typeof(LoaderFileUtil).Assembly
                    .GetManifestResourceStream("LanviTia.TenDukeClients.DesktopCommon.resources.jwks-dev.json")!);
            }
            else if (baseUri.Contains("id-beta"))
            {
                jwks = new StreamReader(typeof(LoaderFileUtil).Assembly
                    .GetManifestResourceStream("LanviTia.TenDukeClients.DesktopCommon.resources.jwks-beta.json")!);
            }
            else
            {
                jwks = new StreamReader(typeof(LoaderFileUtil).Assembly
                    .GetManifestResourceStream("LanviTia.TenDukeClients.DesktopCommon.resources.jwks.json")!);
            }

            // Only the first key in the set is used, so an empty set makes First throw and
            // construction fails.
            var signerKey = CryptoUtil.JsonWebKeyPublicToRSA(JsonWebKeySet.Create(jwks.ReadToEnd()).Keys.First());
            _oAuthConfig.SignerKey = signerKey;
        }

        public async Task<IEnumerable<LicensedItem>?> GetLicensedFeaturesForHardwareId(string hardwareId, CancellationToken cancellationToken = default)
        {
            var client = new TenDukeApiClient(_baseUri, this);
            try
            {
                // get all the licensed items to find the names (though the name may be available on LicenseResponse.Item.ReferenceFields.Entries[ref_LicensedItem_id should be displayName?])
                var licensedItemsForHardwareId = await client.GetLicensedItemForHardwareId(hardwareId, cancellationToken);
                var licensesForHardwareId = await client.GetLicensesForHardwareId(hardwareId, cancellationToken);
                // Inner join of each item's id to the license's "ref_LicensedItem_id" reference
                // value: a license without that entry has a null key and is dropped, and an item
                // with several licenses yields one result per license.
                var joinLicensedItems = licensedItemsForHardwareId.objects.Items.Join(
                    licensesForHardwareId.objects.Items,
                    li => li.id,
                    l => l.referenceFields.Entries.FirstOrDefault(f => f.key.value == "ref_LicensedItem_id")?.value.value,
                    (li, l) => new LicensedItem
                    {
                        active = l.active,
                        authorId = li.authorId,
                        authored = li.authored,
                        description = li.description,
                        displayName = li.displayName,
                        edited = li.edited,
                        editorId = li.editorId,
                        grantId = l.grantId,
                        id = li.id,
                        licenseId = l.id,
                        licensedItemCount = l.licensedItemCount,
                        name = li.name,
                        validFrom = (DateTimeOffset)l.validFrom,
                        validUntil = (DateTimeOffset)l.validUntil
                    }).ToList();
                return joinLicensedItems;
            }
            catch (Exception)
            {
                // Any exception, including cancellation, yields null, while an empty join still
                // returns an empty list, so null alone signals failure.
                return null;
            }
        }
        public string? AccessToken => _accessTokenResponse?.AccessToken;

        /// <summary>
        /// Example: a token received at 10:00:00 with ExpiresIn 3600 expires at 11:00:00, and
        /// before any token the result is MinValue, so it reads as already expired.
        /// </summary>
        public DateTimeOffset AccessTokenExpiration => (_lastTokenReceivedAt ?? DateTimeOffset.MinValue).AddSeconds(_accessTokenResponse?.ExpiresIn??0);

        public async Task RefreshAccessTokenAsync(CancellationToken cancellationToken = new())
        {
            string response;
            // The first call sends the username and password, and every later call tries the
            // stored refresh token instead.
            if (_accessTokenResponse == null)
            {
                _logger?.LogDebug("Getting new access token");
                response = await OAuthUtilEx.RequestAccessTokenRopwg(_username, _password, _oAuthConfig,
                    cancellationToken);
            }
            else
            {
                _logger?.LogDebug("trying to refresh access token");
                response = await OAuthUtilEx.RefreshAccessToken(_accessTokenResponse.RefreshToken, _oAuthConfig,
                    cancellationToken);
            }

            // ReSharper disable once PossibleNullReferenceException
            var accessToken =
                AccessTokenResponse.FromJsonStringResponse(response, _oAuthConfig.SignerKey!);
            // A refresh that returns no access token falls back to a fresh credential request, and
            // if that also fails the method returns, leaving the earlier token and time untouched.
            if (accessToken?.AccessToken == null)
            {
                _logger?.LogDebug("Getting new access token because refresh failed");
                response = await OAuthUtilEx.RequestAccessTokenRopwg(_username, _password, _oAuthConfig,
                    cancellationToken);
                accessToken = AccessTokenResponse.FromJsonStringResponse(response, _oAuthConfig.SignerKey!);
                if (accessToken?.AccessToken == null)
                {
                    return;
                }
            }

            _logger?.LogDebug("got access token");
            // The time is taken once the response has arrived, so the expiration counts from
            // receipt rather than from when the server issued the token.
            _lastTokenReceivedAt = DateTimeOffset.Now;
            _accessTokenResponse = accessToken;
        }
    }
}
