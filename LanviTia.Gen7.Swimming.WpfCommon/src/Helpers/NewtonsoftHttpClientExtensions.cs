using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;

namespace LanviTia.Gen7.Swimming.WpfCommon.Helpers {
    /// <summary>
    /// Newtonsoft.Json counterparts of the System.Net.Http.Json helpers. Every GET deserializes
    /// with a SemanticVersionConverter registered, and every POST and GET throws on a non-success
    /// status.
    /// </summary>
    public static class NewtonsoftHttpClientExtensions
    {
        /// <summary>
        /// Sends a GET request to the specified Uri and returns the value that results from deserializing the
        /// response body as JSON in an asynchronous operation.
        /// </summary>
        /// <param name="client">The client used to make the request.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="type">The JSON type to deserialize the response body to.</param>
        /// <param name="options">The options to customize the deserialization of the response body.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> was <see langword="null" />.</exception>
        /// <exception cref="HttpRequestException">The response status code was not a success code.</exception>
        /// <exception cref="JsonException">
        /// The response content was invalid JSON -or-
        /// a JSON deserialization failure occurred.
        /// </exception>
        public static Task<object> GetFromJsonAsync(
            this HttpClient client,
            string requestUri,
            Type type,
            JsonSerializerSettings? options,
            CancellationToken cancellationToken = default)
        {
            // These wrappers are not async, so a null client throws at the call itself rather than
            // inside the returned task.
            if (client == null)
            {
                throw new ArgumentNullException(nameof(client));
            }

            // With ResponseHeadersRead the call completes once the headers arrive, and the body is
            // streamed into the deserializer instead of buffered first. The core disposes the
            // response.
            return GetFromJsonAsyncCore(client.GetAsync(requestUri, HttpCompletionOption.ResponseHeadersRead, cancellationToken), type, options, cancellationToken);
        }

        /// <summary>
        /// Sends a GET request to the specified Uri and returns the value that results from deserializing the
        /// response body as JSON in an asynchronous operation.
        /// </summary>
        /// <param name="client">The client used to make the request.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="type">The JSON type to deserialize the response body to.</param>
        /// <param name="options">The options to customize the deserialization of the response body.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> was <see langword="null" />.</exception>
        /// <exception cref="HttpRequestException">The response status code was not a success code.</exception>
        /// <exception cref="JsonException">
        /// The response content was invalid JSON -or-
        /// a JSON deserialization failure occurred.
        /// </exception>
        public static Task<object> GetFromJsonAsync(
            this HttpClient client,
            Uri? requestUri,
            Type type,
            JsonSerializerSettings? options,
            CancellationToken cancellationToken = default)
        {
            if (client == null)
            {
                throw new ArgumentNullException(nameof(client));
            }

            return GetFromJsonAsyncCore(client.GetAsync(requestUri, HttpCompletionOption.ResponseHeadersRead, cancellationToken), type, options, cancellationToken);
        }

        /// <summary>
        /// Sends a GET request to the specified Uri and returns the value that results from deserializing the
        /// response body as JSON in an asynchronous operation.
        /// </summary>
        /// <param name="client">The client used to make the request.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="options">The options to customize the deserialization of the response body.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> was <see langword="null" />.</exception>
        /// <exception cref="HttpRequestException">The response status code was not a success code.</exception>
        /// <exception cref="JsonException">
        /// The response content was invalid JSON -or-
        /// a JSON deserialization failure occurred.
        /// </exception>
        public static Task<TValue> GetFromJsonAsync<TValue>(
            this HttpClient client,
            string requestUri,
            JsonSerializerSettings? options = null,
            CancellationToken cancellationToken = default)
        {
            if (client == null)
            {
                throw new ArgumentNullException(nameof(client));
            }

            return GetFromJsonAsyncCore<TValue>(client.GetAsync(requestUri, HttpCompletionOption.ResponseHeadersRead, cancellationToken), options, cancellationToken);
        }

        /// <summary>
        /// Sends a GET request to the specified Uri and returns the value that results from deserializing the
        /// response body as JSON in an asynchronous operation.
        /// </summary>
        /// <param name="client">The client used to make the request.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="options">The options to customize the deserialization of the response body.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> was <see langword="null" />.</exception>
        /// <exception cref="HttpRequestException">The response status code was not a success code.</exception>
        /// <exception cref="JsonException">
        /// The response content was invalid JSON -or-
        /// a JSON deserialization failure occurred.
        /// </exception>
        public static Task<TValue> GetFromJsonAsync<TValue>(
            this HttpClient client,
            Uri? requestUri,
            JsonSerializerSettings? options = null,
            CancellationToken cancellationToken = default)
        {
            if (client == null)
            {
                throw new ArgumentNullException(nameof(client));
            }

            return GetFromJsonAsyncCore<TValue>(client.GetAsync(requestUri, HttpCompletionOption.ResponseHeadersRead, cancellationToken), options, cancellationToken);
        }


        /// <summary>
        /// Sends a GET request to the specified Uri and returns the value that results from deserializing the
        /// response body as JSON in an asynchronous operation.
        /// </summary>
        /// <param name="client">The client used to make the request.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="type">The JSON type to deserialize the response body to.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> was <see langword="null" />.</exception>
        /// <exception cref="HttpRequestException">The response status code was not a success code.</exception>
        /// <exception cref="JsonException">
        /// The response content was invalid JSON -or-
        /// a JSON deserialization failure occurred.
        /// </exception>
        public static Task<object> GetFromJsonAsync(
            this HttpClient client,
            string requestUri,
            Type type,
            CancellationToken cancellationToken = default) => client.GetFromJsonAsync(requestUri, type, options: null, cancellationToken);

        /// <summary>
        /// Sends a GET request to the specified Uri and returns the value that results from deserializing the
        /// response body as JSON in an asynchronous operation.
        /// </summary>
        /// <param name="client">The client used to make the request.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="type">The JSON type to deserialize the response body to.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> was <see langword="null" />.</exception>
        /// <exception cref="HttpRequestException">The response status code was not a success code.</exception>
        /// <exception cref="JsonException">
        /// The response content was invalid JSON -or-
        /// a JSON deserialization failure occurred.
        /// </exception>
        public static Task<object> GetFromJsonAsync(
            this HttpClient client,
            Uri? requestUri,
            Type type,
            CancellationToken cancellationToken = default) => client.GetFromJsonAsync(requestUri, type, options: null, cancellationToken);

        /// <summary>
        /// Sends a GET request to the specified Uri and returns the value that results from deserializing the
        /// response body as JSON in an asynchronous operation.
        /// </summary>
        /// <param name="client">The client used to make the request.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> was <see langword="null" />.</exception>
        /// <exception cref="HttpRequestException">The response status code was not a success code.</exception>
        /// <exception cref="JsonException">
        /// The response content was invalid JSON -or-
        /// a JSON deserialization failure occurred.
        /// </exception>
        public static Task<TValue> GetFromJsonAsync<TValue>(
            this HttpClient client,
            string requestUri,
            CancellationToken cancellationToken = default) => client.GetFromJsonAsync<TValue>(requestUri, (JsonSerializerSettings?)null, cancellationToken);

        /// <summary>
        /// Sends a GET request to the specified Uri and returns the value that results from deserializing the
        /// response body as JSON in an asynchronous operation.
        /// </summary>
        /// <param name="client">The client used to make the request.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> was <see langword="null" />.</exception>
        /// <exception cref="HttpRequestException">The response status code was not a success code.</exception>
        /// <exception cref="JsonException">
        /// The response content was invalid JSON -or-
        /// a JSON deserialization failure occurred.
        /// </exception>
        public static Task<TValue> GetFromJsonAsync<TValue>(
            this HttpClient client,
            Uri? requestUri,
            CancellationToken cancellationToken = default) => client.GetFromJsonAsync<TValue>(requestUri, (JsonSerializerSettings?)null, cancellationToken);

        /// <summary>
        /// Shared by the non-generic overloads. A body holding the JSON literal null comes back as
        /// null even though the public signature says object.
        /// </summary>
        private static async Task<object?> GetFromJsonAsyncCore(Task<HttpResponseMessage> taskResponse, Type type, JsonSerializerSettings? options, CancellationToken cancellationToken)
        {
            using HttpResponseMessage response = await taskResponse.ConfigureAwait(false);
            // Checked before any body is read, so an error page is never handed to the
            // deserializer. The response is still disposed by the using above.
            response.EnsureSuccessStatusCode();

            using StreamReader sr = new StreamReader(await response.Content.ReadAsStreamAsync().ConfigureAwait(false));
            using JsonReader jsonReader = new JsonTextReader(sr);

            // The converter is registered on every path, whether or not the caller passed
            // settings.
            options ??= new JsonSerializerSettings();

            // A serializer is built per call from the settings, so settings changed between calls
            // take effect on the next request.
            JsonSerializer serializer = JsonSerializer.Create(options);
            serializer.Converters.Add(new SemanticVersionConverter());
            return serializer.Deserialize(jsonReader, type);
        }

        /// <summary>
        /// Generic twin of the core above. For a reference type, a JSON null body returns null. For
        /// a value type, it returns the default.
        /// </summary>
        private static async Task<T?> GetFromJsonAsyncCore<T>(Task<HttpResponseMessage> taskResponse, JsonSerializerSettings? options, CancellationToken cancellationToken)
        {
            using HttpResponseMessage response = await taskResponse.ConfigureAwait(false);
            response.EnsureSuccessStatusCode();

            using StreamReader sr = new StreamReader(await response.Content.ReadAsStreamAsync().ConfigureAwait(false));
            using JsonReader jsonReader = new JsonTextReader(sr);

            options ??= new JsonSerializerSettings();

            JsonSerializer serializer = JsonSerializer.Create(options);
            serializer.Converters.Add(new SemanticVersionConverter());
            return serializer.Deserialize<T>(jsonReader);
        }

        /// <summary>
        /// This method is async, unlike the GET wrappers, so both null checks surface as a faulted
        /// task rather than a synchronous throw.
        /// </summary>
        public static async Task<HttpResponseMessage> PostAsJsonAsync<TValue>(
           this HttpClient client, string requestUri, TValue value, JsonSerializerSettings? options = null,
           CancellationToken cancellationToken = default)
        {
            if (client == null)
            {
                throw new ArgumentNullException(nameof(client));
            }
            // For a non-nullable value type TValue this comparison is always false, so only null
            // references are rejected.
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // When options is null, Newtonsoft falls back to JsonConvert.DefaultSettings. The
            // SemanticVersionConverter that GET adds is not applied here unless the caller
            // includes it.
            string postBody = JsonConvert.SerializeObject(value, options);

            // StringContent with UTF8 and this media type sends the header "application/json;
            // charset=utf-8".
            HttpResponseMessage response = await client.PostAsync(requestUri, new StringContent(postBody, Encoding.UTF8, "application/json"), cancellationToken);

            // The response is returned only on success, and the caller owns it and must dispose
            // it.
            response.EnsureSuccessStatusCode();

            return response;
        }

        /// <summary>
        /// Same as the string overload. A null Uri makes HttpClient use its BaseAddress.
        /// </summary>
        public static async Task<HttpResponseMessage> PostAsJsonAsync<TValue>(
            this HttpClient client, Uri? requestUri, TValue value, JsonSerializerSettings? options = null,
            CancellationToken cancellationToken = default)
        {
            if (client == null)
            {
                throw new ArgumentNullException(nameof(client));
            }
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            string postBody = JsonConvert.SerializeObject(value, options);

            HttpResponseMessage response = await client.PostAsync(requestUri, new StringContent(postBody, Encoding.UTF8, "application/json"), cancellationToken);

            response.EnsureSuccessStatusCode();

            return response;
        }

        /// <summary>
        /// Binds to the string overload with default serializer settings. A null requestUri
        /// resolves against the client's BaseAddress.
        /// </summary>
        public static Task<HttpResponseMessage> PostAsJsonAsync<TValue>(
           this HttpClient client, string? requestUri, TValue value,
           CancellationToken cancellationToken) => client.PostAsJsonAsync(requestUri, value, options: null, cancellationToken);

        /// <summary>
        /// Uri variant with default serializer settings.
        /// </summary>
        public static Task<HttpResponseMessage> PostAsJsonAsync<TValue>(
            this HttpClient client, Uri? requestUri, TValue value,
            CancellationToken cancellationToken) => client.PostAsJsonAsync(requestUri, value, options: null, cancellationToken);
    }
}
