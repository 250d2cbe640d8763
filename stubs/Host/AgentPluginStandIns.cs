// Stand-ins for the agent's internal plug-ins other than the data store: scheduler, notifications, policy,
// account, file upload, site configuration and the TPM (a device; this machine reports none).
namespace Torritix.SupportAssist.Client.StandIns
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Torritix.SupportAssist.Client.AgentContracts;
    using Torritix.SupportAssist.Client.DomainModel;

    /// <summary>Records the schedules registered with the agent.</summary>
    public sealed class SchedulerStandIn : IScheduler
    {
        private readonly Dictionary<string, SchedulerConfiguration> _schedules = new Dictionary<string, SchedulerConfiguration>();

        /// <summary>A copy of the registered schedules by event name.</summary>
        public Dictionary<string, SchedulerConfiguration> Schedules
        {
            get
            {
                lock (_schedules)
                {
                    return new Dictionary<string, SchedulerConfiguration>(_schedules);
                }
            }
        }

        public Task RegisterOrUpdateAsync(SchedulerConfiguration configuration, string eventName)
        {
            lock (_schedules)
            {
                _schedules[eventName] = configuration;
            }
            return Task.CompletedTask;
        }

        public Task UnRegisterAsync(string eventName)
        {
            lock (_schedules)
            {
                _schedules.Remove(eventName);
            }
            return Task.CompletedTask;
        }
    }

    /// <summary>Records the notifications raised and writes each to the output.</summary>
    public sealed class NotificationManagerStandIn : INotificationManager
    {
        private readonly Action<string> _output;

        public NotificationManagerStandIn(Action<string> output)
        {
            _output = output;
        }

        public Task ProcessNotificationAsync(ENotificationName notificationName, string data = null)
        {
            _output($"notification: {notificationName} {data}".TrimEnd());
            return Task.CompletedTask;
        }

        public Task DeleteNotificationAsync(ENotificationName notificationName, string data)
        {
            _output($"notification deleted: {notificationName} {data}".TrimEnd());
            return Task.CompletedTask;
        }
    }

    /// <summary>Feature states from the seed; no file needs a signature here.</summary>
    public sealed class PolicyManagerStandIn : IPolicyManager
    {
        private readonly Dictionary<EFeatureName, bool> _features;

        public PolicyManagerStandIn(Dictionary<EFeatureName, bool> features)
        {
            _features = features;
        }

        public Task<bool> GetFeatureStateAsync(EFeatureName featureName, ELaunchContext launchContext = ELaunchContext.None)
        {
            return Task.FromResult(_features.TryGetValue(featureName, out bool state) && state);
        }

        public Task<bool> ValidateFileAsync(EScriptFile scriptFile) => Task.FromResult(true);
    }

    /// <summary>The signed-in account of the seed.</summary>
    public sealed class MyAccountStandIn : IMyAccount
    {
        private readonly string _accessToken;
        private readonly bool _isTechDirectUser;

        public MyAccountStandIn(string accessToken, bool isTechDirectUser)
        {
            _accessToken = accessToken;
            _isTechDirectUser = isTechDirectUser;
        }

        public Task<string> GetAccessTokenAsync() => Task.FromResult(_accessToken);

        public Task<TechDirectUserResponse> GetTechDirectUserResponseAsync(string accessToken)
        {
            return Task.FromResult(string.IsNullOrEmpty(accessToken) ? null : new TechDirectUserResponse { IsTechDirectUser = _isTechDirectUser });
        }
    }

    /// <summary>Hands out a new batch id and file upload id for each collection upload.</summary>
    public sealed class FileUploadStandIn : IFileUpload
    {
        private readonly Action<string> _output;
        private int _uploads;

        public FileUploadStandIn(Action<string> output)
        {
            _output = output;
        }

        public Task<FileUploadResponse> UploadCollectionsAsync(EUploadType uploadType)
        {
            int upload = Interlocked.Increment(ref _uploads);
            return Task.FromResult(new FileUploadResponse { BatchId = Guid.NewGuid().ToString(), FusId = $"FUS-{upload}" });
        }

        public Task UploadTpmFailureDebugLogsAsync()
        {
            _output("upload: TPM failure debug logs");
            return Task.CompletedTask;
        }
    }

    /// <summary>The site configuration always syncs.</summary>
    public sealed class SiteConfigurationManagerStandIn : ISiteConfigurationManager
    {
        public Task<bool> SyncSiteConfigurationAsync() => Task.FromResult(true);
    }

    /// <summary>A machine without a TPM: nothing is signed or decrypted.</summary>
    public sealed class TpmHelperStandIn : ITpmHelper
    {
        public Task<Tuple<bool, string>> CheckTpmStatusAsync(bool refresh) => Task.FromResult(Tuple.Create(false, "No TPM"));

        public Task<string> GetSignedDataAsync(string data) => Task.FromResult<string>(null);

        public Task<string> GetDecryptedDataAsync(string data) => Task.FromResult<string>(null);

        public Task<bool> ReRegisterAsync() => Task.FromResult(false);
    }
}
