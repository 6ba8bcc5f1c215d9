/*
 * Sends authorization GET requests to a licensing endpoint and returns the raw response body as a
 * string. Each request asks to check out and consume an entitlement for a licensed item and a
 * hardware id. The .json requests give a JSON body and the .jwt requests give a token body.
 * Overloads taking a user id add onBehalfOfId. Every request passes through the nested handler,
 * which fetches a bearer token from the shared token getter and refreshes it first when it is near
 * expiry.
 */
using LanviTia.TenDukeClients.DesktopCommon.Clients;
using LanviTia.TenDukeClients.Services.Interfaces;
using Microsoft.Extensions.Logging;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace LanviTia.TenDukeClients.Services.Clients
{
    /// <summary>
    /// Client to 10Duke licensing service
    /// </summary>
	public class TenDukeTokenClient

	{
		/// <summary>
		/// Supplies both the token and its expiry; it is read on every request.
		/// </summary>
		private readonly IAccessTokenGetter _accessTokenGetter;

        /// <summary>
        /// Built once in the constructor and reused for every call made by this instance.
        /// </summary>
        private HttpClient _httpClient;

        public TenDukeTokenClient(string baseUri, IAccessTokenGetter accessTokenGetter)
		{
			_accessTokenGetter = accessTokenGetter;

			
			// Binding the instance method means each request reads the current state of
			// _accessTokenGetter rather than a token captured at construction.
			_httpClient = new HttpClient(new AuthMessagHandler(AuthorizationHeaderValueGetter))
			{
				BaseAddress = new System.Uri(baseUri + "/authz")
			};
		}

        public async Task<string> AssignHardwareIdToLicense(string licensedItemName, string hardwareId, string entitlementId, CancellationToken cancellationToken = default)
        {
            // The body is read and returned without a status check, so error responses also come
            // back as strings.
            HttpResponseMessage response = await _httpClient.GetAsync("/authz/.json?" + licensedItemName + "&hw=" + hardwareId + "&consumptionMode=checkOut&doConsume=true&entitlementId=" + entitlementId);
            var authorizationResponse = await response.Content.ReadAsStringAsync();
            return authorizationResponse;


        }

        /// <summary>
        /// Same checkout as the overload above, with onBehalfOfId set to the given user id.
        /// </summary>
        public async Task<string> AssignHardwareIdToLicense(string licensedItemName, string hardwareId, string userId, string entitlementId, CancellationToken cancellationToken = default)
        {
            HttpResponseMessage response = await _httpClient.GetAsync("/authz/.json?" + licensedItemName + "&hw=" + hardwareId + "&consumptionMode=checkOut&doConsume=true&onBehalfOfId=" + userId + "&entitlementId=" + entitlementId);
            var authorizationResponse = await response.Content.ReadAsStringAsync();
            return authorizationResponse;
        }


        /// <summary>
        /// Example: with the clock at 10:00 and the token expiring at 10:03, 10:03 is before 10:05,
        /// so a refresh runs first; with expiry at 10:06 the current token is used.
        /// </summary>
        private async Task<string> AuthorizationHeaderValueGetter(CancellationToken cancellationToken = default)
        {
            // Don't use access token if it has expired 
            // or is about to expire in next 5 minutes
            if (_accessTokenGetter.AccessTokenExpiration < DateTimeOffset.Now.AddMinutes(5))
            {
                // Awaited before the read below, so the refreshed token is the one returned.
                await _accessTokenGetter.RefreshAccessTokenAsync();
            }

            return _accessTokenGetter.AccessToken;
        }

        /// <summary>
        /// Same query as the JSON checkout, but the .jwt form is requested.
        /// </summary>
        public async Task<string> GetOfflineToken(string licensedItemName, string hardwareId, string entitlementId, CancellationToken cancellationToken = default)
        {
            HttpResponseMessage response = await _httpClient.GetAsync("/authz/.jwt?" + licensedItemName + "&hw=" + hardwareId + "&consumptionMode=checkOut&doConsume=true&entitlementId=" + entitlementId);
            var authorizationResponse = await response.Content.ReadAsStringAsync();
            return authorizationResponse;

        }

        /// <summary>
        /// The .jwt request made on behalf of the given user id.
        /// </summary>
        public async Task<string> GetOfflineToken(string licensedItemName, string hardwareId, string userId, string entitlementId, CancellationToken cancellationToken = default)
        {
            HttpResponseMessage response = await _httpClient.GetAsync("/authz/.jwt?" + licensedItemName + "&hw=" + hardwareId + "&consumptionMode=checkOut&doConsume=true&onBehalfOfId=" + userId + "&entitlementId=" + entitlementId);
            var authorizationResponse = await response.Content.ReadAsStringAsync();
            return authorizationResponse;

        }


        /// <summary>
        /// Sits in front of a new HttpClientHandler and adds authorization to every outgoing
        /// request.
        /// </summary>
        private class AuthMessagHandler: DelegatingHandler
        {
            private readonly Func<CancellationToken, Task<string>> _authorizationHeaderValueGetter;
            public AuthMessagHandler(Func<CancellationToken, Task<string>> authorizationHeaderValueGetter) : base(new HttpClientHandler())
            {
                _authorizationHeaderValueGetter = authorizationHeaderValueGetter;
            }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // Replaces any Authorization header already on the request.
                request.Headers.Authorization = new AuthenticationHeaderValue(
                    "Bearer",
                    await _authorizationHeaderValueGetter(cancellationToken));

                // ConfigureAwait(false) avoids resuming on a captured synchronization context.
                return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            }
        }
    }
}
