// Stand-in for the agent's central data store (a database): in memory, seeded from the seed file, handing out copies.
namespace Torritix.SupportAssist.Client.StandIns
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.Json;
    using System.Threading.Tasks;
    using Torritix.SupportAssist.Client.AgentContracts;
    using Torritix.SupportAssist.Client.DomainModel;
    using Torritix.SupportAssist.Client.Utilities;

    /// <summary>In-memory central data store; every read returns copies, as a database would.</summary>
    public sealed class CentralDataStoreStandIn : ICentralDataStore
    {
        private readonly HostSeed _seed;
        private readonly Action<string> _output;
        private readonly object _sync = new object();
        private readonly List<StoredAlert> _alerts = new List<StoredAlert>();
        private readonly List<CaseDetails> _cases = new List<CaseDetails>();
        private long _saveCount;

        /// <summary>A store holding what the seed holds; saved cases are written to the output.</summary>
        public CentralDataStoreStandIn(HostSeed seed, Action<string> output)
        {
            _seed = seed;
            _output = output;
            foreach (var batch in seed.Alerts.GroupBy(alert => alert.BatchId))
            {
                foreach (var alert in batch)
                {
                    Upsert(alert, batch.Key, alert.IsEnqueued);
                }
            }
            seed.Cases.ForEach(StoreCase);
        }

        /// <summary>Ids of the cases of the last seven days, as last worked out.</summary>
        public IReadOnlyList<string> LastSevenDaysCaseIds { get; private set; } = new List<string>();

        public Task<List<AlertDetails>> GetAlertDetailsAsync()
        {
            lock (_sync)
            {
                return Task.FromResult(Copy(_alerts.Select(stored => stored.Alert).ToList()));
            }
        }

        public Task<List<AlertDetails>> GetAlertsOfLastUpdatedBatchWithRecommendationAsync()
        {
            lock (_sync)
            {
                var lastBatch = _alerts.Where(stored => stored.Alert.AlertRecommendations?.RecommendationStatus is not null and not ERecommendationStatus.Undefined)
                                       .OrderByDescending(stored => stored.SaveNumber)
                                       .FirstOrDefault()?.Alert.BatchId;
                return Task.FromResult(lastBatch == null
                    ? new List<AlertDetails>()
                    : Copy(_alerts.Where(stored => stored.Alert.BatchId == lastBatch).Select(stored => stored.Alert).ToList()));
            }
        }

        public Task SaveAlertDetailsAsync(IEnumerable<AlertDetails> alerts, string batchId, bool isEnqueued = false, bool isManualAlert = false, bool isCaseCreated = false)
        {
            lock (_sync)
            {
                foreach (var alert in Copy(alerts.ToList()))
                {
                    Upsert(alert, batchId, isEnqueued);
                }
            }
            return Task.CompletedTask;
        }

        public Task<List<CaseDetails>> GetCaseDetailsAsync()
        {
            lock (_sync)
            {
                return Task.FromResult(Copy(_cases));
            }
        }

        public Task SaveCaseDetailsAsync(List<CaseDetails> caseDetails)
        {
            lock (_sync)
            {
                Copy(caseDetails).ForEach(StoreCase);
            }
            caseDetails.ForEach(saved => _output($"case saved: {saved.CaseId} {saved.Status}"));
            return Task.CompletedTask;
        }

        public Task UpdateLastSevenDaysCaseDetailsAsync()
        {
            long weekAgo = DateTime.Now.AddDays(-7).ToUnixTimeStamp();
            lock (_sync)
            {
                LastSevenDaysCaseIds = _cases.Where(stored => long.Parse(stored.LastUpdatedOn) >= weekAgo).Select(stored => stored.CaseId).ToList();
            }
            return Task.CompletedTask;
        }

        public Task<string> GetAppSettingsValueAsync(EAppSetting setting)
        {
            lock (_sync)
            {
                return Task.FromResult(_seed.AppSettings.TryGetValue(setting, out string value) ? value : null);
            }
        }

        public Task SaveAppSettingValueAsync(EAppSetting setting, string value)
        {
            lock (_sync)
            {
                _seed.AppSettings[setting] = value;
            }
            return Task.CompletedTask;
        }

        public Task<List<CustomerContact>> GetContactDetailsAsync() => Task.FromResult(Copy(_seed.Contacts));

        public Task<DeviceDetails> GetDeviceDetailsAsync() => Task.FromResult(Copy(_seed.Device));

        public Task<InstallDetails> GetInstallDetailsAsync() => Task.FromResult(Copy(_seed.Install));

        public Task<RegisterResponse> GetRegistrationDetailsAsync() => Task.FromResult(Copy(_seed.Registration));

        public Task<EProjectType> GetSubClientTypeAsync() => Task.FromResult(_seed.SubClientType);

        public Task<List<string>> GetSupportedLanguagesAsync() => Task.FromResult(Copy(_seed.SupportedLanguages));

        public Task<bool> IsUIConnectedAsync() => Task.FromResult(_seed.UiConnected);

        private void Upsert(AlertDetails alert, string batchId, bool isEnqueued)
        {
            alert.BatchId = batchId ?? alert.BatchId;
            alert.IsEnqueued = isEnqueued;
            alert.ModifiedTime = DateTime.Now.ToUnixTimeStamp();
            _alerts.RemoveAll(stored => (stored.Alert.BatchId, stored.Alert.TrapId, stored.Alert.EventId, stored.Alert.EventSource)
                                        == (alert.BatchId, alert.TrapId, alert.EventId, alert.EventSource));
            _alerts.Add(new StoredAlert(alert, ++_saveCount));
        }

        private void StoreCase(CaseDetails caseDetails)
        {
            // Case times are kept as Unix seconds.
            caseDetails.LastUpdatedOn = long.TryParse(caseDetails.LastUpdatedOn, out long seconds) ? seconds.ToString()
                : (DateTime.TryParse(caseDetails.LastUpdatedOn, out DateTime time) ? time : DateTime.Now).ToUnixTimeStamp().ToString();
            _cases.RemoveAll(stored => stored.CaseId == caseDetails.CaseId);
            _cases.Add(caseDetails);
        }

        private static T Copy<T>(T value) => JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(value, HostSeed.JsonOptions), HostSeed.JsonOptions);

        private sealed record StoredAlert(AlertDetails Alert, long SaveNumber);
    }
}
