using Torritix.SupportAssist.Client.AgentContracts;
using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.Logger;
using Torritix.SupportAssist.Client.ServiceRegistry;
using Torritix.SupportAssist.Client.Utilities;
using Torritix.SupportAssist.Client.WebServiceInfrastructure;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{
    /// <summary>
    /// Filters incoming alerts, groups them as a batch, asks the recommendation server about them
    /// and decides from the stored recommendations how a case is to be created.
    /// </summary>
    public class RecommendationProcessor : IRecommendationProcessor
    {
        /// <summary>
        /// Trap id of the high memory paging alert, the one AlertManagement raises its notification for.
        /// </summary>
        private const string HighPagingTrapId = "669CE796-99A3-4A24-ABF9-3444104F1F89";

        private readonly ILogger _logger = LogManager.GetLogger(typeof(RecommendationProcessor));
        private readonly IPluginResolver _pluginResolver;
        private readonly IAlertProcessor _alertProcessor;
        private readonly IApiHelper _apiHelper;
        private readonly IDataAccess _dataAccess;

        /// <summary>
        /// Gets the reference to <see cref="ICentralDataStore"/>
        /// </summary>
        private ICentralDataStore CentralDataStore => _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(ICentralDataStore)) as ICentralDataStore;

        /// <summary>
        /// Gets the reference to <see cref="IMyAccount"/>
        /// </summary>
        private IMyAccount MyAccount => _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(IMyAccount)) as IMyAccount;

        /// <summary>
        /// Constructor to initialize required data
        /// </summary>
        /// <param name="pluginResolver">IPluginResolver instance which is used to resolve and get the handle for internal plugins</param>
        /// <param name="alertProcessor">IAlertProcessor. Reads the policies</param>
        /// <param name="apiHelper">IApiHelper. Instance of ApiHelper</param>
        /// <param name="dataAccess">IDataAccess.Interface to access alert entity</param>
        public RecommendationProcessor(IPluginResolver pluginResolver, IAlertProcessor alertProcessor, IApiHelper apiHelper, IDataAccess dataAccess)
        {
            _pluginResolver = pluginResolver;
            _alertProcessor = alertProcessor;
            _apiHelper = apiHelper;
            _dataAccess = dataAccess;
        }

        /// <summary>
        /// Filters and batches new alerts, unless they are enqueued ones, and asks the server for
        /// their recommendations; alerts without an answer are enqueued for the next run.
        /// </summary>
        public EAlertStatus GetRecommendation(IEnumerable<AlertDetails> alerts, bool isProcessEnqueuedAlerts = false)
        {
            try
            {
                _logger.Info($"> GetRecommendation({isProcessEnqueuedAlerts})");
                alerts = alerts?.ToList() ?? new List<AlertDetails>();
                if (!isProcessEnqueuedAlerts)
                {
                    alerts = GetUniqueAlerts(alerts);
                    ExcludeExistingDeniedAlerts(ref alerts);
                    IsPrivacySettingEnabled(ref alerts);
                    ProcessSystemInMaintenanceMode(ref alerts);
                    GroupAlertsAsABatch(ref alerts);
                }

                if (!alerts.Any())
                {
                    _logger.Info("< GetRecommendation: no alerts left to ask a recommendation for.");
                    return EAlertStatus.Success;
                }

                if (!_apiHelper.ValidateSiteConfiguration())
                {
                    _logger.Warning("< GetRecommendation: site configuration is not valid.");
                    return EAlertStatus.AlertRecommendataionIsNotAvailable;
                }

                var registration = CentralDataStore.GetRegistrationDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                var recommendationDto = new RecommendationDto
                {
                    FilteredAlerts = alerts,
                    BatchId = alerts.First().BatchId,
                    FusId = alerts.First().FusId,
                    RegistrationId = registration?.RegistrationId,
                    AccessToken = MyAccount.GetAccessTokenAsync().ConfigureAwait(false).GetAwaiter().GetResult(),
                    Device = CentralDataStore.GetDeviceDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult(),
                    IsAnonymousUpload = registration?.IsAnonymousRegistration ?? false
                };

                var recommendedAlerts = _apiHelper.GetRecommendation(recommendationDto, out ResponseDetails response)?.ToList();
                if (response == null || response.Code != (int)ERecommendationResponseStatus.Success || recommendedAlerts == null || recommendedAlerts.Count == 0)
                {
                    _logger.Warning($"< GetRecommendation: no recommendation received ({response?.Code} {response?.Message}), alerts are enqueued.");
                    EnqueueAlerts(alerts);
                    return EAlertStatus.AlertRecommendataionIsNotAvailable;
                }

                EnqueueAlerts(recommendedAlerts, false);
                _logger.Info($"< GetRecommendation: {recommendedAlerts.Count} alerts recommended.");
                return IsOutofPlan(recommendedAlerts) ? EAlertStatus.ShowPurchaseOption : EAlertStatus.GetRecommendationStatusSuccess;
            }
            catch (Exception ex)
            {
                _logger.Error($"< Exception occurred while getting the recommendation: {ex.Message}");
                return EAlertStatus.AlertRecommendataionIsNotAvailable;
            }
        }

        /// <summary>
        /// Drops alerts that already arrived in the last hour and repeats within the given alerts,
        /// comparing trap id, event id and event source.
        /// </summary>
        public IEnumerable<AlertDetails> GetUniqueAlerts(IEnumerable<AlertDetails> alerts)
        {
            var recentAlerts = _dataAccess.GetAlertsInLastOneHour().Select(AlertKey).ToHashSet();
            return alerts.Where(alert => !recentAlerts.Contains(AlertKey(alert)))
                         .GroupBy(AlertKey)
                         .Select(group => group.First())
                         .ToList();
        }

        /// <summary>
        /// Keeps the alerts that a policy of Policy.xml names by trap id and event source, and takes
        /// the entitlements and resolution type from that policy.
        /// </summary>
        public EAlertStatus ApplyPolicyToFilterAlerts(ref IEnumerable<AlertDetails> alerts)
        {
            try
            {
                var installDetails = CentralDataStore.GetInstallDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                var policyPath = Path.Combine(FolderPath.GetFolderPath(EFeaurePath.Main, installDetails?.ProgramDataDir), "Policy.xml");
                var policies = _alertProcessor.ReadPolicies(policyPath).ToList();
                var filteredAlerts = new List<AlertDetails>();
                foreach (var alert in alerts)
                {
                    var policy = policies.FirstOrDefault(p => string.Equals(p.TrapId, alert.TrapId, StringComparison.OrdinalIgnoreCase)
                        && string.Equals(p.EventSourceType, alert.EventSource.ToString(), StringComparison.OrdinalIgnoreCase));
                    if (policy == null)
                    {
                        _logger.Debug($"No policy for the alert with TrapId {alert.TrapId} and source {alert.EventSource}.");
                        continue;
                    }
                    alert.Entitlements = policy.Entitlement;
                    alert.ResolutionType = EnumUtility<EAlertResolutionType>.Parse(policy.ResolutionType);
                    filteredAlerts.Add(alert);
                }
                alerts = filteredAlerts;
                return EAlertStatus.Success;
            }
            catch (Exception ex)
            {
                _logger.Error($"Policies could not be applied to the alerts: {ex.Message}");
                return EAlertStatus.Failure;
            }
        }

        /// <summary>
        /// With the privacy setting "false", removes the DDV alerts and returns false.
        /// </summary>
        public bool IsPrivacySettingEnabled(ref IEnumerable<AlertDetails> alerts)
        {
            var privacySetting = CentralDataStore.GetAppSettingsValueAsync(EAppSetting.PrivacySetting).ConfigureAwait(false).GetAwaiter().GetResult();
            if (string.Equals(privacySetting, "false", StringComparison.OrdinalIgnoreCase))
            {
                _logger.Info("Privacy setting is disabled, DDV alerts are removed.");
                alerts = alerts.Where(alert => alert.EventSource != EEventSource.DataDrivenVallidation).ToList();
                return false;
            }
            return true;
        }

        /// <summary>
        /// In maintenance mode the alerts are enqueued, as a batch of their own when they have
        /// none, and the caller's sequence becomes empty.
        /// </summary>
        public void ProcessSystemInMaintenanceMode(ref IEnumerable<AlertDetails> alerts)
        {
            var maintenanceMode = CentralDataStore.GetAppSettingsValueAsync(EAppSetting.SASystemInMaintenanceMode).ConfigureAwait(false).GetAwaiter().GetResult();
            if (!ValidationUtility.IsSystemInMaintenanceMode(maintenanceMode) || !alerts.Any())
            {
                return;
            }
            _logger.Info("System is in maintenance mode, alerts are enqueued.");
            if (alerts.Any(alert => string.IsNullOrEmpty(alert.BatchId)))
            {
                GroupAlertsAsABatch(ref alerts);
            }
            EnqueueAlerts(alerts);
            alerts = Enumerable.Empty<AlertDetails>();
        }

        /// <summary>
        /// Drops alerts whose stored twin was denied, that is has the recommendation status Fail.
        /// </summary>
        public void ExcludeExistingDeniedAlerts(ref IEnumerable<AlertDetails> alerts)
        {
            var deniedAlerts = CentralDataStore.GetAlertDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult()
                ?.Where(alert => alert.AlertRecommendations?.RecommendationStatus == ERecommendationStatus.Fail)
                .Select(AlertKey).ToHashSet() ?? new HashSet<(string, string, EEventSource)>();
            alerts = alerts.Where(alert => !deniedAlerts.Contains(AlertKey(alert))).ToList();
        }

        /// <summary>
        /// True when any alert has the high memory paging trap id.
        /// </summary>
        public bool CheckForHighPagingActivity(IEnumerable<AlertDetails> alerts)
        {
            return alerts?.Any(alert => string.Equals(alert.TrapId, HighPagingTrapId, StringComparison.OrdinalIgnoreCase)) ?? false;
        }

        /// <summary>
        /// Saves the alerts under their batch ids with the enqueue flag; false when saving fails.
        /// </summary>
        public bool EnqueueAlerts(IEnumerable<AlertDetails> alerts, Boolean isEnqueue = true)
        {
            try
            {
                foreach (var batch in alerts.GroupBy(alert => alert.BatchId))
                {
                    CentralDataStore.SaveAlertDetailsAsync(batch.ToList(), batch.Key, isEnqueue).ConfigureAwait(false).GetAwaiter().GetResult();
                }
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error($"Alerts could not be saved (enqueue: {isEnqueue}): {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// True when the server denied any of the alerts, that is the device is out of its plan.
        /// </summary>
        public bool IsOutofPlan(IEnumerable<AlertDetails> alerts)
        {
            return alerts?.Any(alert => alert.AlertRecommendations?.RecommendationStatus == ERecommendationStatus.Fail) ?? false;
        }

        /// <summary>
        /// Decides from the recommended alerts of the last batch whether the case is created
        /// automatically or the customer is asked to act.
        /// </summary>
        public ECaseRecommendationStatus ProcessAlertsBasedOnRecommendation()
        {
            try
            {
                var alerts = _dataAccess.GetAlertDetailsForCaseCreation();
                if (alerts == null || alerts.Count == 0)
                {
                    _logger.Info("No recommended alerts to create a case for.");
                    return ECaseRecommendationStatus.Unused;
                }

                var isManualCaseTriggered = CentralDataStore.GetAppSettingsValueAsync(EAppSetting.IsManualCaseGenerationTriggered).ConfigureAwait(false).GetAwaiter().GetResult();
                if (isManualCaseTriggered.GetBoolValueFromString(false))
                {
                    _logger.Info("A manual case is being created, recommended alerts wait.");
                    return ECaseRecommendationStatus.Unused;
                }

                var isDispatch = alerts.Any(alert => alert.AlertRecommendations?.RecommendedServiceType == EAlertServiceType.Dispatch);
                var caseRecommendationStatus = _apiHelper.GetCaseRecommendationStatus(MyAccount, isDispatch);
                _logger.Info($"Case recommendation status: {caseRecommendationStatus}");
                return caseRecommendationStatus == ECaseRecommendationStatus.ShowCaseCreationOption
                    ? ECaseRecommendationStatus.CustomerAction
                    : ECaseRecommendationStatus.AutoCase;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception occurred while processing the recommended alerts: {ex.Message}");
                return ECaseRecommendationStatus.Unused;
            }
        }

        /// <summary>
        /// Gives the alerts one new batch id and saves them to the store.
        /// </summary>
        public void GroupAlertsAsABatch(ref IEnumerable<AlertDetails> alertsToProcess)
        {
            var alerts = alertsToProcess.ToList();
            if (alerts.Count == 0)
            {
                return;
            }
            var batchId = Guid.NewGuid().ToString();
            alerts.ForEach(alert => alert.BatchId = batchId);
            CentralDataStore.SaveAlertDetailsAsync(alerts, batchId).ConfigureAwait(false).GetAwaiter().GetResult();
            alertsToProcess = alerts;
        }

        private static (string, string, EEventSource) AlertKey(AlertDetails alert) => (alert.TrapId, alert.EventId, alert.EventSource);
    }
}
