using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace LanviTia.Gen7.Swimming.ClientShared.Helpers
{
    /// <summary>
    /// Provides a set of static methods for producing <see langword="async"/> methods for <see cref="HttpClient"/>.
    /// </summary>
    public static class NewtonsoftHttpClientExtensions
    {
        /// <summary>
        /// Send a GET request to the specified Uri and return the value of the content as an instance of 
        /// value deserialized from the content of the response.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="type">The parameter type.</param>
        /// <param name="options">The options for the deserializer.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// A <see cref="Task"/> representing the asynchronous operation
        /// and will contain a value as an instance of <paramref name="type"/> deserialized from the content of 
        /// the response.
        /// </returns>
        public static Task<object> GetFromJsonAsync(
            this HttpClient client,
            string requestUri,
            Type type,
            JsonSerializerSettings options,
            CancellationToken cancellationToken = default)
        {
            // Checked eagerly, so a null client throws at the call rather than inside the returned
            // task.
            if (client == null)
            {
                throw new ArgumentNullException(nameof(client));
            }

            // ResponseHeadersRead returns as soon as headers arrive, so the body is streamed into
            // the deserializer instead of being buffered first.
            return client.GetAsync(requestUri, HttpCompletionOption.ResponseHeadersRead, cancellationToken)
                .GetFromJsonAsyncCore(type, options, cancellationToken);
        }

        /// <summary>
        /// Send a GET request to the specified Uri and return the value of the content as an instance of 
        /// value deserialized from the content of the response.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="type">The parameter type.</param>
        /// <param name="options">The options for the deserializer.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// A <see cref="Task"/> representing the asynchronous operation
        /// and will contain a value as an instance of <paramref name="type"/> deserialized from the content of 
        /// the response.
        /// </returns>
        public static Task<object> GetFromJsonAsync(
            this HttpClient client,
            Uri requestUri,
            Type type,
            JsonSerializerSettings options,
            CancellationToken cancellationToken = default)
        {
            if (client == null)
            {
                throw new ArgumentNullException(nameof(client));
            }

            return client.GetAsync(requestUri, HttpCompletionOption.ResponseHeadersRead, cancellationToken)
                .GetFromJsonAsyncCore(type, options, cancellationToken);
        }

        /// <summary>
        /// Send a GET request to the specified Uri and return the value of the content as an instance of 
        /// value deserialized from the content of the response.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="options">The options for the deserializer.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// A <see cref="Task"/> representing the asynchronous operation
        /// and will contain a value as an instance of <paramref name="TValue"/> deserialized from the content of
        /// the response.
        /// </returns>
        public static Task<TValue> GetFromJsonAsync<TValue>(
            this HttpClient client,
            string requestUri,
            JsonSerializerSettings options,
            CancellationToken cancellationToken = default)
        {
            if (client == null)
            {
                throw new ArgumentNullException(nameof(client));
            }

            return client.GetAsync(requestUri, HttpCompletionOption.ResponseHeadersRead, cancellationToken)
                .GetFromJsonAsyncCore<TValue>(options, cancellationToken);
        }

        /// <summary>
        /// Send a GET request to the specified Uri and return the value of the content as an instance of 
        /// value deserialized from the content of the response.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="options">The options for the deserializer.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// A <see cref="Task"/> representing the asynchronous operation
        /// and will contain a value as an instance of <paramref name="TValue"/> deserialized from the content of 
        /// the response.
        /// </returns>
        public static Task<TValue> GetFromJsonAsync<TValue>(
            this HttpClient client,
            Uri requestUri,
            JsonSerializerSettings options,
            CancellationToken cancellationToken = default)
        {
            if (client == null)
            {
                throw new ArgumentNullException(nameof(client));
            }

            return client.GetAsync(requestUri, HttpCompletionOption.ResponseHeadersRead, cancellationToken)
                .GetFromJsonAsyncCore<TValue>(options, cancellationToken);
        }

        /// <summary>
        /// Send a GET request to the specified Uri and return the value of the content as an instance of 
        /// value deserialized from the content of the response.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="type">The parameter type.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// A <see cref="Task"/> representing the asynchronous operation
        /// and will contain a value as an instance of <paramref name="type"/> deserialized from the content of 
        /// the response.
        /// </returns>
        public static Task<object> GetFromJsonAsync(
            this HttpClient client,
            string requestUri,
            Type type,
            CancellationToken cancellationToken = default) => client.GetFromJsonAsync(requestUri, type, null, cancellationToken);

        /// <summary>
        /// Send a GET request to the specified Uri and return the value of the content as an instance of 
        /// value deserialized from the content of the response.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="type">The parameter type.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// A <see cref="Task"/> representing the asynchronous operation
        /// and will contain a value as an instance of <paramref name="type"/> deserialized from the content of 
        /// the response.
        /// </returns>
        public static Task<object> GetFromJsonAsync(
            this HttpClient client,
            Uri requestUri,
            Type type,
            CancellationToken cancellationToken = default) => client.GetFromJsonAsync(requestUri, type, null, cancellationToken);

        /// <summary>
        /// Send a GET request to the specified Uri and return the value of the content as an instance of 
        /// value deserialized from the content of the response.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// A <see cref="Task"/> representing the asynchronous operation
        /// and will contain a value as an instance of <paramref name="TValue"/> deserialized from the content of
        /// the response.
        /// </returns>
        public static Task<TValue> GetFromJsonAsync<TValue>(
            this HttpClient client,
            string requestUri,
            CancellationToken cancellationToken = default) => client.GetFromJsonAsync<TValue>(requestUri, null, cancellationToken);

        /// <summary>
        /// Send a GET request to the specified Uri and return the value of the content as an instance of 
        /// value deserialized from the content of the response.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// A <see cref="Task"/> representing the asynchronous operation
        /// and will contain a value as an instance of <paramref name="TValue"/> deserialized from the content of 
        /// the response.
        /// </returns>
        public static Task<TValue> GetFromJsonAsync<TValue>(
            this HttpClient client,
            Uri requestUri,
            CancellationToken cancellationToken = default) => client.GetFromJsonAsync<TValue>(requestUri, null, cancellationToken);

        /// <summary>
        /// Shared tail for the non-generic overloads. A non-success status throws
        /// HttpRequestException before any JSON is read. The token is accepted but not used once
        /// the response has arrived.
        /// </summary>
        private static async Task<object> GetFromJsonAsyncCore(
            this Task<HttpResponseMessage> taskResponse,
            Type type,
            JsonSerializerSettings options,
            CancellationToken cancellationToken)
        {
            // The response is disposed once deserialization ends, so the result must not depend on
            // the response stream afterwards.
            using (HttpResponseMessage response = await taskResponse.ConfigureAwait(continueOnCapturedContext: false))
            {
                response.EnsureSuccessStatusCode();

                using (var reader = new StreamReader(await response.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext: false)))
                using (var jsonReader = new JsonTextReader(reader))
                {
                    // A null options value gets fresh settings here, so the null-options overloads
                    // never share state.
                    options ??= new JsonSerializerSettings();
                    // The converter goes on this call's serializer, so the caller's settings are
                    // left as they were.
                    var serializer = JsonSerializer.Create(options);
                    serializer.Converters.Add(new Gen7.Swimming.Common.FirmwareUpdateTypes.SemanticVersionConverter());
                    // An empty body deserializes to null rather than throwing.
                    return serializer.Deserialize(jsonReader, type);
                }
            }
        }

        /// <summary>
        /// Generic twin of the core above, with the same status check, disposal and converter
        /// behaviour. An empty body yields default(T).
        /// </summary>
        private static async Task<T> GetFromJsonAsyncCore<T>(
            this Task<HttpResponseMessage> taskResponse,
            JsonSerializerSettings options,
            CancellationToken cancellationToken)
        {
            using (HttpResponseMessage response = await taskResponse.ConfigureAwait(continueOnCapturedContext: false))
            {
                response.EnsureSuccessStatusCode();

                using (var reader = new StreamReader(await response.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext: false)))
                using (var jsonReader = new JsonTextReader(reader))
                {
                    // Fresh settings when none are given, as in the non-generic core.
                    options ??= new JsonSerializerSettings();
                    // Also leaves a caller-supplied settings object as it was.
                    var serializer = JsonSerializer.Create(options);
                    serializer.Converters.Add(new Gen7.Swimming.Common.FirmwareUpdateTypes.SemanticVersionConverter());
                    return serializer.Deserialize<T>(jsonReader);
                }
            }
        }

        /// <summary>
        /// Serialized the provided <paramref name="value"/> as json and sends a POST request
        /// to the specified Uri as an asynchronous operation.
        /// </summary>
        /// <typeparam name="TValue">The type of the value to serialize.</typeparam>
        /// <param name="client">The client.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="value">The value to serialize.</param>
        /// <param name="options">The options for the deserializer.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The task object representing the asynchronous operation.</returns>
        public static async Task<HttpResponseMessage> PostAsJsonAsync<TValue> (
            this HttpClient client,
            string requestUri,
            TValue value,
            JsonSerializerSettings options = null,
            CancellationToken cancellationToken = default)
        {
            // Null value is rejected up front, so a JSON null body is never sent.
            if (client == null)
                throw new ArgumentNullException(nameof(client));
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            // Null options means Json.NET's default settings. No SemanticVersionConverter is added
            // here, unlike the read path.
            var data = JsonConvert.SerializeObject(value, options);
            var res = await client.PostAsync(requestUri,
                new StringContent(data, System.Text.Encoding.UTF8, "application/json"), cancellationToken);
            // Throws on a non-success status, so callers only ever receive a successful response,
            // and they own its disposal.
            res.EnsureSuccessStatusCode();
            return res;
        }

        /// <summary>
        /// Serialized the provided <paramref name="value"/> as json and sends a POST request
        /// to the specified Uri as an asynchronous operation.
        /// </summary>
        /// <typeparam name="TValue">The type of the value to serialize.</typeparam>
        /// <param name="client">The client.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="value">The value to serialize.</param>
        /// <param name="options">The options for the deserializer.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The task object representing the asynchronous operation.</returns>
        public static async Task<HttpResponseMessage> PostAsJsonAsync<TValue>(
            this HttpClient client,
            Uri requestUri,
            TValue value,
            JsonSerializerSettings options = null,
            CancellationToken cancellationToken = default)
        {
            if (client == null)
                throw new ArgumentNullException(nameof(client));
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            // Same serialization rules as the string-URI overload.
            var data = JsonConvert.SerializeObject(value, options);
            var res = await client.PostAsync(requestUri,
                new StringContent(data, System.Text.Encoding.UTF8, "application/json"), cancellationToken);
            // Non-success throws HttpRequestException, and the response is not disposed on that
            // path.
            res.EnsureSuccessStatusCode();
            return res;
        }

        /// <summary>
        /// Serialized the provided <paramref name="value"/> as json and sends a POST request 
        /// to the specified Uri as an asynchronous operation.
        /// </summary>
        /// <typeparam name="TValue">The type of the value to serialize.</typeparam>
        /// <param name="client">The client.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="value">The value to serialize.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The task object representing the asynchronous operation.</returns>
        public static Task<HttpResponseMessage> PostAsJsonAsync<TValue>(
            this HttpClient client,
            string requestUri,
            TValue value,
            CancellationToken cancellationToken) => client.PostAsJsonAsync(requestUri, value, null, cancellationToken);

        /// <summary>
        /// Serialized the provided <paramref name="value"/> as json and sends a POST request 
        /// to the specified Uri as an asynchronous operation.
        /// </summary>
        /// <typeparam name="TValue">The type of the value to serialize.</typeparam>
        /// <param name="client">The client.</param>
        /// <param name="requestUri">The Uri the request is sent to.</param>
        /// <param name="value">The value to serialize.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The task object representing the asynchronous operation.</returns>
        public static Task<HttpResponseMessage> PostAsJsonAsync<TValue>(
            this HttpClient client,
            Uri requestUri,
            TValue value,
            CancellationToken cancellationToken) => client.PostAsJsonAsync(requestUri, value, null, cancellationToken);
    }
}
