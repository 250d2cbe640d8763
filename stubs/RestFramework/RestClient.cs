// Stand-in for the agent maker's RestFramework library: a JSON REST client over HttpClient and System.Text.Json.
namespace Torritix.SupportAssist.Client.RestFramework
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Text;
    using System.Text.Json;
    using Microsoft.Extensions.DependencyInjection;

    /// <summary>HTTP verbs.</summary>
    public enum EHttpRestVerb
    {
        GET,
        POST,
        PUT,
        DELETE
    }

    /// <summary>Sends JSON requests.</summary>
    public interface IRestClient
    {
        /// <summary>
        /// Sends the body as JSON with the headers and additional headers and returns the answer;
        /// on a status other than 2xx returns the default and sets the error code.
        /// </summary>
        TResponse PerformAction<TRequest, TResponse>(EHttpRestVerb verb, string uri, Dictionary<string, string> headers, TRequest body, Dictionary<string, string> additionalHeaders, ref string errorCode);

        /// <summary>Sends a GET request and returns the answer, as <see cref="PerformAction"/> does.</summary>
        TResponse GetResponse<TResponse>(string uri, Dictionary<string, string> headers, Dictionary<string, string> additionalHeaders, out string errorCode);
    }

    /// <summary>HttpClient implementation of <see cref="IRestClient"/>.</summary>
    public class RestClient : IRestClient
    {
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
        private readonly HttpClient _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public TResponse PerformAction<TRequest, TResponse>(EHttpRestVerb verb, string uri, Dictionary<string, string> headers, TRequest body, Dictionary<string, string> additionalHeaders, ref string errorCode)
        {
            using var request = new HttpRequestMessage(new HttpMethod(verb.ToString()), uri);
            if (verb != EHttpRestVerb.GET)
            {
                request.Content = new StringContent(JsonSerializer.Serialize(body, JsonOptions), Encoding.UTF8, "application/json");
            }
            return Send<TResponse>(request, headers, additionalHeaders, ref errorCode);
        }

        public TResponse GetResponse<TResponse>(string uri, Dictionary<string, string> headers, Dictionary<string, string> additionalHeaders, out string errorCode)
        {
            errorCode = string.Empty;
            using var request = new HttpRequestMessage(HttpMethod.Get, uri);
            return Send<TResponse>(request, headers, additionalHeaders, ref errorCode);
        }

        private TResponse Send<TResponse>(HttpRequestMessage request, Dictionary<string, string> headers, Dictionary<string, string> additionalHeaders, ref string errorCode)
        {
            foreach (var header in (headers ?? new()).Concat(additionalHeaders ?? new()))
            {
                request.Headers.TryAddWithoutValidation(header.Key, header.Value ?? string.Empty);
            }
            using HttpResponseMessage response = _httpClient.Send(request);
            string content = response.Content.ReadAsStringAsync().ConfigureAwait(false).GetAwaiter().GetResult();
            if (!response.IsSuccessStatusCode)
            {
                errorCode = GetErrorCode(content) ?? ((int)response.StatusCode).ToString();
                return default;
            }
            return string.IsNullOrWhiteSpace(content) ? default : JsonSerializer.Deserialize<TResponse>(content, JsonOptions);
        }

        private static string GetErrorCode(string content)
        {
            try
            {
                using JsonDocument document = JsonDocument.Parse(content);
                if (document.RootElement.ValueKind == JsonValueKind.Object && document.RootElement.TryGetProperty("code", out JsonElement code))
                {
                    string text = code.ValueKind == JsonValueKind.Number ? code.GetRawText() : code.ValueKind == JsonValueKind.String ? code.GetString() : null;
                    return int.TryParse(text, out _) ? text : null;
                }
            }
            catch (JsonException)
            {
            }
            return null;
        }
    }

    /// <summary>Registers the REST client.</summary>
    public static class RestClientServiceCollectionExtensions
    {
        /// <summary>Adds <see cref="IRestClient"/> as a singleton.</summary>
        public static IServiceCollection AddRestClient(this IServiceCollection services)
        {
            return services.AddSingleton<IRestClient, RestClient>();
        }
    }
}
