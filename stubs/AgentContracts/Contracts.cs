// Stand-in for the agent maker's AgentContracts library: the contracts of the agent's internal plug-ins.
namespace Torritix.SupportAssist.Client.AgentContracts
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Torritix.SupportAssist.Client.DomainModel;

    /// <summary>The agent's central data store.</summary>
    public interface ICentralDataStore
    {
        Task<List<AlertDetails>> GetAlertDetailsAsync();
        Task<List<AlertDetails>> GetAlertsOfLastUpdatedBatchWithRecommendationAsync();
        Task SaveAlertDetailsAsync(IEnumerable<AlertDetails> alerts, string batchId, bool isEnqueued = false, bool isManualAlert = false, bool isCaseCreated = false);
        Task<List<CaseDetails>> GetCaseDetailsAsync();
        Task SaveCaseDetailsAsync(List<CaseDetails> caseDetails);
        Task UpdateLastSevenDaysCaseDetailsAsync();
        Task<string> GetAppSettingsValueAsync(EAppSetting setting);
        Task SaveAppSettingValueAsync(EAppSetting setting, string value);
        Task<List<CustomerContact>> GetContactDetailsAsync();
        Task<DeviceDetails> GetDeviceDetailsAsync();
        Task<InstallDetails> GetInstallDetailsAsync();
        Task<RegisterResponse> GetRegistrationDetailsAsync();
        Task<EProjectType> GetSubClientTypeAsync();
        Task<List<string>> GetSupportedLanguagesAsync();
        Task<bool> IsUIConnectedAsync();
    }

    /// <summary>The agent's scheduler.</summary>
    public interface IScheduler
    {
        Task RegisterOrUpdateAsync(SchedulerConfiguration configuration, string eventName);
        Task UnRegisterAsync(string eventName);
    }

    /// <summary>The agent's notification manager.</summary>
    public interface INotificationManager
    {
        Task ProcessNotificationAsync(ENotificationName notificationName, string data = null);
        Task DeleteNotificationAsync(ENotificationName notificationName, string data);
    }

    /// <summary>The agent's policy manager.</summary>
    public interface IPolicyManager
    {
        Task<bool> GetFeatureStateAsync(EFeatureName featureName, ELaunchContext launchContext = ELaunchContext.None);
        Task<bool> ValidateFileAsync(EScriptFile scriptFile);
    }

    /// <summary>The signed-in account.</summary>
    public interface IMyAccount
    {
        Task<string> GetAccessTokenAsync();
        Task<TechDirectUserResponse> GetTechDirectUserResponseAsync(string accessToken);
    }

    /// <summary>The agent's file upload service.</summary>
    public interface IFileUpload
    {
        Task<FileUploadResponse> UploadCollectionsAsync(EUploadType uploadType);
        Task UploadTpmFailureDebugLogsAsync();
    }

    /// <summary>The device's TPM.</summary>
    public interface ITpmHelper
    {
        Task<Tuple<bool, string>> CheckTpmStatusAsync(bool refresh);
        Task<string> GetSignedDataAsync(string data);
        Task<string> GetDecryptedDataAsync(string data);
        Task<bool> ReRegisterAsync();
    }

    /// <summary>The site configuration of a connected installation.</summary>
    public interface ISiteConfigurationManager
    {
        Task<bool> SyncSiteConfigurationAsync();
    }

    /// <summary>The interface the AlertManagement plug-in publishes to the agent.</summary>
    public interface IAlertManagement
    {
        AgentPluginInfo GetAgentPluginInfo();
        Task<EServiceType> GetServiceTypeAsync();
        void OnStartPlugin();
        void OnStopPlugin();
        Task<EAlertStatus> GetRecommendationAsync(IEnumerable<AlertDetails> alerts, bool isProcessEnqueuedAlerts = false);
        Task<ECaseRecommendationStatus> ProcessRecommendationResultAsync();
        Task<IEnumerable<CaseDetails>> CreateCaseAsync(bool isOnsiteSupportChecked = false);
        Task<string> ManualCaseCreationAsync(string issueType, string description);
        Task UpdateCaseStatusAsync(bool shouldCheckForOpenCases = true);
        Task ProcessEnqueuedAlertsAsync();
        Task<bool> IsOpenCasesExistsAsync();
    }
}
