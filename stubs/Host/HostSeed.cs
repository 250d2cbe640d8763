// Stand-in for the agent's own state: the seed file the host stand-ins start from.
namespace Torritix.SupportAssist.Client.StandIns
{
    using System.Collections.Generic;
    using System.IO;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using Torritix.SupportAssist.Client.DomainModel;

    /// <summary>What the agent stand-in, its central data store and the server stand-in start with.</summary>
    public sealed class HostSeed
    {
        /// <summary>Options that read and write the seed and the agent's data as JSON.</summary>
        public static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            Converters = { new JsonStringEnumConverter() }
        };

        public EProjectType SubClientType { get; set; }
        public InstallDetails Install { get; set; } = new InstallDetails();
        public DeviceDetails Device { get; set; } = new DeviceDetails();
        public RegisterResponse Registration { get; set; } = new RegisterResponse();
        public List<CustomerContact> Contacts { get; set; } = new List<CustomerContact>();
        public Dictionary<EAppSetting, string> AppSettings { get; set; } = new Dictionary<EAppSetting, string>();
        public Dictionary<EFeatureName, bool> Features { get; set; } = new Dictionary<EFeatureName, bool>();
        public string AccessToken { get; set; }
        public bool IsTechDirectUser { get; set; }
        public List<string> SupportedLanguages { get; set; } = new List<string>();
        public bool UiConnected { get; set; }
        public List<AlertDetails> Alerts { get; set; } = new List<AlertDetails>();
        public List<CaseDetails> Cases { get; set; } = new List<CaseDetails>();
        public ServerSeed Server { get; set; } = new ServerSeed();

        /// <summary>Reads a seed file.</summary>
        public static HostSeed Load(string path) => JsonSerializer.Deserialize<HostSeed>(File.ReadAllText(path), JsonOptions);
    }
}
