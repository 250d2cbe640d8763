// Stand-in for the recommendation and case servers of both back ends: an HTTP server on 127.0.0.1 whose answers are computed from each request and its own state.
namespace Torritix.SupportAssist.Client.StandIns
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Text.Json;
    using System.Text.Json.Nodes;
    using System.Threading.Tasks;

    /// <summary>What the stand-in server knows before its first request.</summary>
    public sealed class ServerSeed
    {
        /// <summary>Accepted environments ("Prod", "UAT", "SIT"); null or empty accepts all three.</summary>
        public List<string> Environments { get; set; }
        /// <summary>Recommendation rules by trap id (looked up ignoring case).</summary>
        public Dictionary<string, ServerRule> Rules { get; set; }
        /// <summary>Pre-existing cases by service tag (looked up ignoring case).</summary>
        public Dictionary<string, List<ServerCase>> Cases { get; set; }
    }

    /// <summary>How the server answers a recommendation for one trap id.</summary>
    public sealed class ServerRule
    {
        /// <summary>Recommendation status, e.g. "Success", "Fail", "Unavailable".</summary>
        public string RecommendationStatus { get; set; }
        /// <summary>Warranty status written into answers.</summary>
        public string WarrantyStatus { get; set; }
        /// <summary>Replaceable unit type (wire name keeps the back end's spelling).</summary>
        public string ReplacebleUnitType { get; set; }
        /// <summary>Service type.</summary>
        public string ServiceType { get; set; }
        /// <summary>Recommended service type.</summary>
        public string RecommendedServiceType { get; set; }
        /// <summary>Resolution code.</summary>
        public string ResolutionCode { get; set; }
        /// <summary>Resolution message.</summary>
        public string ResolutionMessage { get; set; }
    }

    /// <summary>A support case as the server stores it.</summary>
    public sealed class ServerCase
    {
        /// <summary>Case id.</summary>
        public string Id { get; set; }
        /// <summary>Case title.</summary>
        public string Title { get; set; }
        /// <summary>Case status.</summary>
        public string Status { get; set; }
        /// <summary>Case severity.</summary>
        public string Severity { get; set; }
        /// <summary>Creation time.</summary>
        public string CreatedOn { get; set; }
        /// <summary>Last update time.</summary>
        public string LastUpdateOn { get; set; }
        /// <summary>Case source.</summary>
        public string Source { get; set; }
    }

    /// <summary>HTTP stand-in for the recommendation and case servers (agent and TechDirect routes).</summary>
    public sealed class SupportServerStandIn : IDisposable
    {
        private static readonly string[] _allEnvironments = { "prod", "uat", "sit" };
        private static readonly JsonSerializerOptions _writeOptions = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        private readonly object _lock = new object();
        private readonly HttpListener _listener = new HttpListener();
        private readonly HashSet<string> _environments;
        private readonly Dictionary<string, ServerRule> _rules = new Dictionary<string, ServerRule>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<ServerCase>> _cases = new Dictionary<string, List<ServerCase>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, (string TrapId, string Status)> _recommendations = new Dictionary<string, (string, string)>(StringComparer.OrdinalIgnoreCase);
        private int _nextRecommendation = 1;
        private long _nextCaseId = 1000001;

        /// <summary>Creates a server for http://127.0.0.1:{port}/; seed may be null.</summary>
        public SupportServerStandIn(int port, ServerSeed seed)
        {
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            var environments = (seed?.Environments ?? new List<string>()).Select(e => e.Trim().ToLowerInvariant()).ToList();
            _environments = new HashSet<string>(environments.Count > 0 ? environments : _allEnvironments);
            foreach (var pair in seed?.Rules ?? new Dictionary<string, ServerRule>())
            {
                _rules[pair.Key] = pair.Value;
            }
            foreach (var pair in seed?.Cases ?? new Dictionary<string, List<ServerCase>>())
            {
                _cases[pair.Key] = new List<ServerCase>(pair.Value);
            }
        }

        /// <summary>Starts listening and serves requests on background tasks.</summary>
        public void Start()
        {
            _listener.Start();
            Task.Run(AcceptLoopAsync);
        }

        /// <summary>Stops listening.</summary>
        public void Dispose()
        {
            _listener.Close();
        }

        private async Task AcceptLoopAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync().ConfigureAwait(false); }
                catch (Exception) { return; }
                _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
            int status;
            JsonNode body;
            try { (status, body) = Route(request, path); }
            catch (Exception ex) { (status, body) = Error(500, ex.Message); }
            Console.Error.WriteLine($"SERVER {request.HttpMethod} {request.Url.AbsolutePath} -> {status}");
            try
            {
                var bytes = Encoding.UTF8.GetBytes(body?.ToJsonString(_writeOptions) ?? "null");
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception) { }
        }

        private (int, JsonNode) Route(HttpListenerRequest request, string path)
        {
            string method, keyKind;
            switch (path)
            {
                case "/agent/recommendation": method = "POST"; keyKind = "recommendation"; break;
                case "/agent/case": method = "POST"; keyKind = "casecreation"; break;
                case "/agent/casequery": method = "GET"; keyKind = "casequery"; break;
                case "/techdirect/recommendations":
                case "/techdirect/alerts": method = "POST"; keyKind = "satd-gateway"; break;
                default: return Error(404, "Not Found");
            }
            var apiKey = request.Headers["apikey"];
            if (apiKey == null || !_environments.Any(env => apiKey == $"{env}-{keyKind}-apikey")) return Error(401, "Unauthorized");
            if (!string.Equals(request.HttpMethod, method, StringComparison.OrdinalIgnoreCase)) return Error(405, "Method Not Allowed");
            if (path == "/agent/casequery") return QueryCases(request.QueryString["serviceTag"]);

            string text;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) text = reader.ReadToEnd();
            if (string.IsNullOrWhiteSpace(text)) return Error(400, "Request body is required");
            JsonObject root;
            try { root = JsonNode.Parse(text) as JsonObject; }
            catch (JsonException ex) { return Error(400, "Malformed JSON: " + ex.Message); }
            if (root == null) return Error(400, "Request body must be a JSON object");

            switch (path)
            {
                case "/agent/recommendation": return Recommend(root);
                case "/agent/case": return CreateAgentCase(root);
                case "/techdirect/recommendations":
                    return Str(root, "trapId") == null ? Error(400, "trapId is required") : (200, Answer(root));
                default: return CreateTechDirectCase(root);
            }
        }

        private (int, JsonNode) Recommend(JsonObject root)
        {
            var alerts = Get(root, "recommendationRequest") as JsonArray;
            if (alerts == null || alerts.Count == 0) return Error(400, "recommendationRequest must be a non-empty list");
            if (alerts.Any(a => a is not JsonObject o || Str(o, "trapId") == null)) return Error(400, "Every element of recommendationRequest needs a trapId");
            return (200, new JsonArray(alerts.Select(a => (JsonNode)Answer((JsonObject)a)).ToArray()));
        }

        private JsonObject Answer(JsonObject alert)
        {
            var trapId = Str(alert, "trapId");
            var rule = FindRule(trapId);
            var status = rule == null ? "Unavailable" : rule.RecommendationStatus ?? "Success";
            int n;
            lock (_lock)
            {
                n = _nextRecommendation++;
                _recommendations[$"REC-{n}"] = (trapId, status);
            }
            var answer = new JsonObject
            {
                ["trapId"] = Get(alert, "trapId")?.DeepClone(),
                ["eventId"] = Get(alert, "eventId")?.DeepClone(),
                ["eventSource"] = Get(alert, "eventSource")?.DeepClone(),
                ["partSerialNo"] = Get(alert, "partSerialNo")?.DeepClone(),
                ["recommendationId"] = $"REC-{n}",
                ["warrantyStatus"] = rule?.WarrantyStatus ?? "UNKNOWN",
                ["recommendationStatus"] = status,
                ["caseStatus"] = null,
                ["resolution"] = new JsonObject
                {
                    ["code"] = rule == null ? "NO_RULE" : rule.ResolutionCode,
                    ["message"] = rule == null ? "No recommendation for this trap" : rule.ResolutionMessage,
                },
            };
            if (rule != null)
            {
                answer["additionalRecomInfo"] = new JsonObject
                {
                    ["replacebleUnitType"] = rule.ReplacebleUnitType,
                    ["serviceType"] = rule.ServiceType,
                    ["recommendedServiceType"] = rule.RecommendedServiceType,
                    ["diagnosticId"] = $"DIAG-{n}",
                };
            }
            answer["processRetryRequired"] = false;
            return answer;
        }

        private (int, JsonNode) CreateAgentCase(JsonObject root)
        {
            var alerts = (Get(root, "alerts") as JsonArray)?.OfType<JsonObject>().ToList();
            if (alerts == null || alerts.Count == 0) return Error(400, "alerts must be a non-empty list of objects");
            foreach (var alert in alerts)
            {
                var problem = CheckRecommendation(Str(alert, "recommendationId"));
                if (problem != null) return Error(400, problem);
                if (Get(alert, "properties") is JsonNode pairs && (pairs is not JsonArray || pairs.AsArray().Any(p => p is not JsonObject o || Str(o, "name") == null || Get(o, "value") is not JsonValue)))
                    return Error(400, "properties must be a list of name/value pairs");
            }
            var tag = Str(Get(root, "device") as JsonObject, "serviceTag") ?? Str(alerts[0], "serviceTag");
            if (tag == null) return Error(400, "device.serviceTag is required");
            var created = AddCase(tag, alerts[0]);
            var list = new JsonArray();
            foreach (var alert in alerts)
            {
                list.Add(new JsonObject
                {
                    ["warrantyStatus"] = WarrantyFor(alert),
                    ["caseStatus"] = "CaseCreated",
                    ["processRetryRequired"] = false,
                    ["serviceRequest"] = ServiceRequest(created, "lastUpdateOn"),
                });
            }
            return (200, new JsonObject { ["alertResponseList"] = list, ["secureData"] = null, ["accessKey"] = null });
        }

        private (int, JsonNode) CreateTechDirectCase(JsonObject root)
        {
            var recommendationId = Str(root, "recommendationId");
            var problem = CheckRecommendation(recommendationId);
            if (problem != null) return Error(400, problem);
            var tag = Str(root, "serviceTag");
            if (tag == null) return Error(400, "serviceTag is required");
            var created = AddCase(tag, root);
            return (200, new JsonObject
            {
                ["warrantyStatus"] = WarrantyFor(root),
                ["caseStatus"] = "CaseCreated",
                ["processRetryRequired"] = false,
                ["serviceTag"] = tag,
                ["recommendationId"] = Get(root, "recommendationId")?.DeepClone(),
                ["serviceRequest"] = ServiceRequest(created, "lastUpdatedOn"),
                ["secureData"] = null,
                ["accessKey"] = null,
            });
        }

        private (int, JsonNode) QueryCases(string tag)
        {
            if (string.IsNullOrWhiteSpace(tag)) return Error(400, "serviceTag query parameter is required");
            var cases = new JsonArray();
            lock (_lock)
            {
                if (_cases.TryGetValue(tag, out var list))
                {
                    foreach (var c in list)
                    {
                        cases.Add(new JsonObject
                        {
                            ["id"] = c.Id,
                            ["title"] = c.Title,
                            ["status"] = c.Status,
                            ["servicetag"] = tag,
                            ["slNo"] = null,
                            ["severity"] = c.Severity,
                            ["createdOn"] = c.CreatedOn,
                            ["lastUpdateOn"] = c.LastUpdateOn,
                            ["source"] = c.Source,
                        });
                    }
                }
            }
            return (200, new JsonObject { ["cases"] = cases, ["accessKey"] = null, ["secureData"] = null });
        }

        private string CheckRecommendation(string recommendationId)
        {
            if (recommendationId == null) return null;
            lock (_lock)
            {
                if (!_recommendations.TryGetValue(recommendationId, out var issued)) return $"Unknown recommendationId '{recommendationId}'";
                if (string.Equals(issued.Status, "Fail", StringComparison.OrdinalIgnoreCase) || string.Equals(issued.Status, "Unavailable", StringComparison.OrdinalIgnoreCase))
                {
                    return $"Recommendation '{recommendationId}' has status '{issued.Status}'; no case can be created for it";
                }
            }
            return null;
        }

        private ServerCase AddCase(string tag, JsonObject firstAlert)
        {
            var now = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            var title = Str(firstAlert, "message") ?? $"Alert {Str(firstAlert, "trapId")}";
            lock (_lock)
            {
                var id = (_nextCaseId++).ToString(CultureInfo.InvariantCulture);
                var created = new ServerCase { Id = id, Title = title, Status = "Open", Severity = "Medium", CreatedOn = now, LastUpdateOn = now, Source = "SupportAssist" };
                if (!_cases.TryGetValue(tag, out var list))
                {
                    _cases[tag] = list = new List<ServerCase>();
                }
                list.Add(created);
                return created;
            }
        }

        private static JsonObject ServiceRequest(ServerCase c, string lastUpdateName) => new JsonObject
        {
            ["id"] = c.Id,
            ["title"] = c.Title,
            ["status"] = c.Status,
            ["subStatus"] = "",
            ["severity"] = c.Severity,
            ["source"] = c.Source,
            ["createdOn"] = c.CreatedOn,
            ["closedOn"] = null,
            [lastUpdateName] = c.LastUpdateOn,
            ["type"] = "Support",
            ["subType"] = "",
        };

        private string WarrantyFor(JsonObject alert)
        {
            var trapId = Str(alert, "trapId");
            var recommendationId = Str(alert, "recommendationId");
            if (trapId == null && recommendationId != null)
            {
                lock (_lock) trapId = _recommendations.TryGetValue(recommendationId, out var issued) ? issued.TrapId : null;
            }
            return FindRule(trapId)?.WarrantyStatus ?? "UNKNOWN";
        }

        private ServerRule FindRule(string trapId) => trapId != null && _rules.TryGetValue(trapId, out var rule) ? rule : null;

        private static (int, JsonNode) Error(int code, string message) => (code, new JsonObject { ["code"] = code, ["message"] = message });

        // Finds a property by its wire name: exact name first, then ignoring case.
        private static JsonNode Get(JsonObject obj, string name)
        {
            if (obj == null) return null;
            if (obj.TryGetPropertyValue(name, out var node)) return node;
            return obj.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value;
        }

        // Reads a property as text (numbers and booleans as their JSON text); null when missing or empty.
        private static string Str(JsonObject obj, string name)
        {
            var node = Get(obj, name);
            if (node is not JsonValue value) return null;
            var text = value.TryGetValue<string>(out var s) ? s : value.ToJsonString();
            return string.IsNullOrEmpty(text) ? null : text;
        }
    }
}
