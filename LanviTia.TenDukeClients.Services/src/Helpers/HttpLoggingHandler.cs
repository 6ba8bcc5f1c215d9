/*
 * Attaches a bearer token to every outgoing request and, for requests and responses whose bodies
 * look textual, reads those bodies into strings. Both sides are tagged with one generated id, and
 * the network call and the response-body read are timed. The token comes from a caller-supplied
 * async getter that is awaited on each send. Content counts as textual when it is StringContent or
 * when a Content-Type header contains one of the substrings in _types.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

namespace LanviTia.TenDukeClients.Services.Helpers
{
    public class HttpLoggingHandler : DelegatingHandler
    {
        /// <summary>
        /// Awaited once per request; its result becomes the Bearer credential and replaces any
        /// Authorization header already set on the request.
        /// </summary>
        private readonly Func<Task<string>> _authorizationHeaderValueGetter;

        /// <summary>
        /// Substrings matched against the lowercased Content-Type; "x-www-form-urlencoded" makes
        /// form posts count as text.
        /// </summary>
        private readonly string[] _types = new[] { "html", "text", "xml", "json", "txt", "x-www-form-urlencoded" };

        /// <summary>
        /// When no inner handler is given, a new HttpClientHandler is created, so this handler can
        /// serve as the end of the pipeline on its own.
        /// </summary>
        public HttpLoggingHandler(Func<Task<string>> authorizationHeaderValueGetter, HttpMessageHandler innerHandler = null)
            : base(innerHandler ?? new HttpClientHandler())
        {
            _authorizationHeaderValueGetter = authorizationHeaderValueGetter;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var authValue = await _authorizationHeaderValueGetter();
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", authValue);
            var req = request;
            // One id per call, so the request tag and the later response tag can be paired.
            var id = Guid.NewGuid().ToString();
            var info = $"[{id} -   Request]";
            foreach (var header in req.Headers)
            {
            }

            if (req.Content != null)
            {
                foreach (var header in req.Content.Headers)
                {
                }

                // The below operation reads all content into a string which, when used with
                // large request payloads uses CPU and memory, careful isn't abused.
                if (req.Content is StringContent || IsTextBasedContentType(req.Headers) || IsTextBasedContentType(req.Content.Headers))
                {                    
                    var result = await req.Content.ReadAsStringAsync();                    
                }
            }

            var start = DateTime.Now;
            var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            var end = DateTime.Now;
            
            info = $"[{id} - Response]";            
            var resp = response;
            foreach (var header in resp.Headers)
            {
            }

            if (resp.Content != null)
            {
                foreach (var header in resp.Content.Headers)
                {
                }

                // The below operation reads all content into a string which, when used with
                // large request payloads uses CPU and memory, careful isn't abused.
                if (resp.Content is StringContent || IsTextBasedContentType(resp.Headers) || IsTextBasedContentType(resp.Content.Headers))
                {
                    // start and end are reset here, so they time the reading of the response body
                    // rather than the round trip.
                    start = DateTime.Now;
                    var result = await resp.Content.ReadAsStringAsync();
                    end = DateTime.Now;
                }
            }

            return response;
        }

        private bool IsTextBasedContentType(HttpHeaders headers)
        {
            if (!headers.TryGetValues("Content-Type", out var values))
            {
                return false;
            }

            // Multiple values are joined with spaces, so a match in any of them counts; e.g.
            // "Application/JSON; charset=utf-8" becomes "application/json; charset=utf-8" and
            // matches "json", while "image/png" matches nothing and returns false.
            var header = string.Join(" ", values).ToLowerInvariant();

            return _types.Any(t => header.Contains(t));
        }
    }
}
