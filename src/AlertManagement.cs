/*
 * Runs the alert-management plugin. On start, a pool thread resolves the processors from a
 * dependency container and starts the DDV file processor on the install's DDV directory. It then
 * registers three scheduler-driven events: one every six hours, one every twenty-four hours, and
 * one on an event-log trigger. The six-hour handler replays alert batches queued in the database
 * through recommendation and case processing, and the twenty-four-hour handler refreshes case
 * status. The event-log handler may raise a paging notification. Public async methods wrap the
 * synchronous processors in Task.Run and rely on start having finished, and stop waits for the
 * start task before undoing the registrations.
 */
using Torritix.Client.Framework.Common;
using Torritix.Client.Framework.Common.Annotations;
using Torritix.Client.Framework.Interfaces;
using Torritix.SupportAssist.Client.AgentContracts;
using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.Logger;
using Torritix.SupportAssist.Client.Plugin.AlertManagement.DdvAlertProcessor;
using Torritix.SupportAssist.Client.ServiceRegistry;
using Torritix.SupportAssist.Client.Utilities;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading.Tasks;
                    
namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{
    /// <summary>
    /// Windows-only plugin metadata; the host reads these attributes, and the eight PluginRequires
    /// entries name the plugins, each at version 1.0, that this one depends on.
    /// </summary>
    [SupportedOSPlatform("windows")]
    [Plugin(PluginId, PluginName, Version = PluginVersion)]
    [Descriptor(Description = PluginDesc)]
    [Publisher(Name = PublisherCompany, Website = PublisherWebsite, Support = PublisherSupport)]
    [PublishedInterface(typeof(IAlertManagement))]
    [PluginRequires(Id = "{7c9e6679-7425-40de-944b-e07fc1f90ae7}", Version = "1.0")]
    [PluginRequires(Id = "{2cf927b4-66b1-43e0-b519-ef47cd77ab05}", Version = "1.0")]
    [PluginRequires(Id = "{54164536-ae16-404e-a2a2-7c655b81fa3b}", Version = "1.0")]
    [PluginRequires(Id = "{fbe3f4b8-4ca0-45ee-bfc4-042defafa9cc}", Version = "1.0")]
    [PluginRequires(Id = "{403AE8A6-016E-47CE-BEF7-CDD2FE571A5D}", Version = "1.0")]
    [PluginRequires(Id = "{120ac668-64cc-4ff5-9531-ce66a31aaed4}", Version = "1.0")]
    [PluginRequires(Id = "{07102f67-1231-47ea-81d1-e954ae73a8f9}", Version = "1.0")]
    [PluginRequires(Id = "{C042327F-B84D-4318-B260-521B603D13EB}", Version = "1.0")]
    public class AlertManagement : IAlertManagement
    {
        private const string PluginName = "AlertManagement";
        private const string PluginVersion = "1.0";
        private const string PluginId = "{D6F1BF9E-1A00-4774-916F-AB09476C07D9}";
        private const string PluginDesc = "AlertManagement Plugin";
        private const string PluginApiVersion = "1.0";
        private const string PublisherCompany = "Torritix Inc.";
        private const string PublisherWebsite = "https://torritix.example";
        private const string PublisherSupport = "SupportAssist Client";
        /// <summary>
        /// Each event name is used twice: as the scheduler registration key and as the agent event
        /// that the matching handler subscribes to, so both sides must use the same string.
        /// </summary>
        private const string TwentyFourHoursEventName = "AlertManagementTwentyFourHoursJob";
        private const string SixHoursEventName = "AlertManagementSixHoursJob";
        /// <summary>
        /// Quoted pieces are literal text, so the output has the literal letters GMT followed by
        /// the K offset designator rather than a real zone conversion.
        /// </summary>
        public const string DateTimeFormat = "yyyy'-'MM'-'dd'T'HH':'mm':'ss'GMT'K";
        public const string DeviceType = "UNKN";
        private static readonly ILogger logger = LogManager.GetLogger(typeof(AlertManagement));

        /// <summary>
        /// These service fields stay null until OnAlertManagementPluginStart assigns them from the
        /// container, so any member that reaches them earlier throws NullReferenceException.
        /// </summary>
        private IPluginResolver pluginResolver { get; set; }
        private IDdvFileProcessor fileProcessor { get; set; }
        private IRecommendationProcessor recommendationProcessor { get; set; }
        private ICaseProcessor caseProcessor { get; set; }
        private IDataAccess dataAccess { get; set; }
        /// <summary>
        /// Holds the background start work; OnStopPlugin chains its shutdown onto this task, so
        /// OnStartPlugin must have been called first or stop dereferences null.
        /// </summary>
        private Task startTask { get; set; }
        /// <summary>
        /// Static and overwritten by every constructor call, so the last constructed instance's
        /// agent is the one all instances use.
        /// </summary>
        public static IAgent Agent { get; set; }
        /// <summary>
        /// Static so it can be assigned before start; start only builds a new container when this
        /// is still null.
        /// </summary>
        public static IServiceProvider DependencyContainer { get; set; }
        public static string DdvLastProcessedFile { get; set; }

        public AlertManagement(IAgent agent)
        {
            Agent = agent;
        }

        public Task<EServiceType> GetServiceTypeAsync()
        {
            return Task.Run(() => { return EServiceType.AlertManagement; });
        }

        /// <summary>
        /// Resolved through pluginResolver on every access rather than cached, so it needs start to
        /// have set pluginResolver; Scheduler and NotificationManager below follow the same rule.
        /// </summary>
        public ICentralDataStore CentralDataStore
        {
            get
            {
                return pluginResolver.GetInternalPlugin(Agent, typeof(ICentralDataStore)) as ICentralDataStore;
            }
        }

        public IScheduler Scheduler
        {
            get
            {
                return pluginResolver.GetInternalPlugin(Agent, typeof(IScheduler)) as IScheduler;
            }
        }

        public INotificationManager NotificationManager
        {
            get
            {
                return pluginResolver.GetInternalPlugin(Agent, typeof(INotificationManager)) as INotificationManager;
            }
        }
        
        /// <summary>
        /// new Guid parses the braced PluginId string; the remaining fields are copied straight
        /// from the constants.
        /// </summary>
        public AgentPluginInfo GetAgentPluginInfo()
        {
            return new AgentPluginInfo
            {
                PluginName = PluginName,
                PluginGuid = new Guid(PluginId),
                PluginVersion = PluginVersion,
                PluginDescription = PluginDesc,
                PluginApiVersion = PluginApiVersion,
            };
        }

        public void OnStartPlugin()
        {
            // Start returns at once; the work runs on a pool thread, and any exception it throws
            // faults startTask instead of reaching the caller.
            startTask = Task.Run(() => { OnAlertManagementPluginStart(); });
        }

        /// <summary>
        /// The interval is given in hours and stored in minutes: 6 becomes 6 ×
        /// Constants.MinsInHour. The schedule is registered, blocking until done, before the
        /// handler is attached to the agent.
        /// </summary>
        private void RegisterForSchedulerEvent(int timeIntervalInHour, string eventName, EventManagerHandler eventManagerHandler)
        {
            SchedulerConfiguration schedulerConfiguration = new SchedulerConfiguration
            {
                PrimaryTriggerCondition = PrimaryTriggerCondition.TimeIntervalBased,
                TimeIntervalInMinutes = timeIntervalInHour * Constants.MinsInHour
            };

            Scheduler.RegisterOrUpdateAsync(schedulerConfiguration, eventName).ConfigureAwait(false).GetAwaiter().GetResult();
            Agent.RegisterForEvent(eventName, eventManagerHandler);
        }

        /// <summary>
        /// The reverse order of registration: the agent handler is detached first and the scheduler
        /// entry is removed afterwards.
        /// </summary>
        private void UnregisterFromSchedulerEvent(string eventName, EventManagerHandler eventManagerHandler)
        {
            Agent.UnregisterForEvent(eventName, eventManagerHandler);
            Scheduler.UnRegisterAsync(eventName).ConfigureAwait(false).GetAwaiter().GetResult();

        }

        private void SixHoursJob(object sender, EventManagerArgs e)
        {
            logger.Info("AlertManagement Plugin - SixHoursJob - ProcessEnqueuedAlerts");
            // Blocks the scheduler's event thread until the whole enqueued-alert pass finishes;
            // that pass logs and swallows its own exceptions.
            ProcessEnqueuedAlertsAsync().ConfigureAwait(false).GetAwaiter().GetResult();
        }

        private void TwentyFourHoursJob(object sender, EventManagerArgs e)
        {
            logger.Info("AlertManagement Plugin - TwentyFourHoursJob - UpdateCaseStatus");
            // Runs with shouldCheckForOpenCases left at true, so the seven-day refresh and the
            // open-case check happen before the server is queried.
            UpdateCaseStatusAsync().ConfigureAwait(false).GetAwaiter().GetResult();
        }

        private void AlertChangeEvent(object sender, EventManagerArgs e)
        {
            logger.Info($"Alert Change event occurred");
            IEnumerable<AlertDetails> alertEvent = null;
            // A null argument or a Tag of any other type leaves alertEvent null, and the next call
            // then only logs and returns.
            if(e?.Tag is IEnumerable<AlertDetails> eventData)
            {
                alertEvent = eventData;
            }

            ProcessSlowPerformanceNotification(alertEvent);
        }

        /// <summary>
        /// A notification is sent only when three conditions all hold: the new alerts contain the
        /// paging trap id, no stored alert has status Go, and the UI is not connected. A null
        /// stored list stops processing with an error log.
        /// </summary>
        private void ProcessSlowPerformanceNotification(IEnumerable<AlertDetails> newAlertDetails)
        {
            if (newAlertDetails == null)
            {
                logger.Info("Cannot process Slow Notification as New AlertDetails is empty.");
                return;
            }

            IEnumerable<AlertDetails> existingAlertDetails = CentralDataStore.GetAlertDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult();

            if (existingAlertDetails == null)
            {
                logger.Error("Cannot process Slow Notification as no existing AlertDetails found.");
                return;
            }

            var isUIConnected = CentralDataStore.IsUIConnectedAsync().ConfigureAwait(false).GetAwaiter().GetResult();

            if (IsHighPagingDetected(newAlertDetails) && !IsHardwareFailed(existingAlertDetails) && !isUIConnected)
            {
                NotificationManager.ProcessNotificationAsync(ENotificationName.HighMemoryPagingTrigger, string.Empty); 
            }
        }

        /// <summary>
        /// Any() over an empty sequence is false, so no stored alerts counts as no failure.
        /// </summary>
        private static bool IsHardwareFailed(IEnumerable<AlertDetails> alertDetails)
        {
            return alertDetails.Any(x => x.AlertStatus == EAlertStatus.Go);
        }

        private static bool IsHighPagingDetected(IEnumerable<AlertDetails> alertDetails)
        {
            // Compares against a fixed trap id, ignoring case, so a lower-case id in the data
            // still matches; an empty sequence gives false.
            return alertDetails.Any(alert => string.Equals(alert.TrapId, "669CE796-99A3-4A24-ABF9-3444104F1F89", StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Shutdown also runs on a pool thread, once the start task has finished; if start failed,
        /// fileProcessor and the scheduler may be null here and the task faults unobserved.
        /// </summary>
        public void OnStopPlugin()
        {
            // ContinueWith with no options runs the body whether start completed, returned early
            // or threw; TaskScheduler.Default keeps it off any caller synchronization context.
            startTask.ContinueWith(_ =>
            {
                fileProcessor.Stop();
                UnregisterFromSchedulerEvent(SixHoursEventName, SixHoursJob);
                UnregisterFromSchedulerEvent(TwentyFourHoursEventName, TwentyFourHoursJob);
                UnregisterFromSchedulerEvent(ECentralDataStoreEvents.AlertManagementDataUpdated.ToString(), AlertChangeEvent);
                logger.Debug("AlertManagement Plugin - Stopped");
            }, TaskScheduler.Default);
        }
        
        /// <summary>
        /// Get the Recommendation result from SWS
        /// </summary>
        public Task<EAlertStatus> GetRecommendationAsync(IEnumerable<AlertDetails> alerts, bool isProcessEnqueuedAlerts = false)
        {
            // Runs on a pool thread. The processor is assigned during start, so calling this
            // before start completes throws inside the returned task.
            return Task.Run(() => { return recommendationProcessor.GetRecommendation(alerts, isProcessEnqueuedAlerts); });
        }

        /// <summary>
        /// Processing the results for getting Case creation status to UI
        /// </summary>
        public Task<ECaseRecommendationStatus> ProcessRecommendationResultAsync()
        {
            return Task.Run(() => { return recommendationProcessor.ProcessAlertsBasedOnRecommendation(); });
        }

        /// <summary>
        /// Creating the case based on the 18g Alerts
        /// </summary>
        public Task<IEnumerable<CaseDetails>> CreateCaseAsync(bool isOnsiteSupportChecked = false)
        {
            return Task.Run(() =>
            {
                return caseProcessor.CreateCase(isOnsiteSupportChecked);
            });
        }

        /// <summary>
        /// For creating manual case for issue type
        /// </summary>
        public Task<string> ManualCaseCreationAsync(string issueType, string description)
        {
            return Task.Run(() =>
            {
                return caseProcessor.ManualCaseCreation(issueType, description);
            });
        }

        /// <summary>
        /// Get the case status in regular interval of time and processing for noticiation
        /// </summary>
        public Task UpdateCaseStatusAsync(bool shouldCheckForOpenCases = true)
        {
            // With true, the seven-day case details are refreshed first and the method stops if no
            // case is open. With false, both steps are skipped and the server is queried directly.
            return Task.Run(() =>
            {
                logger.Debug($"UpdateCaseStatus({shouldCheckForOpenCases})");
                if (shouldCheckForOpenCases)
                {
                    CentralDataStore.UpdateLastSevenDaysCaseDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult();

                    if (!caseProcessor.CheckForOpenCases())
                    {
                        logger.Debug("UpdateCaseStatus: No Open Cases to push the notification.");
                        return;
                    }
                }
                
                caseProcessor.GetCaseStatusFromServerAndProcess();
            });
        }

        /// <summary>
        /// Process the enqueued alerts that were saved while the SupportAssist system maintenance mode got enabled.
        /// </summary>
        public Task ProcessEnqueuedAlertsAsync()
        {
            // Every exception is caught and logged by message only, so the returned task always
            // completes successfully and callers cannot detect a failure.
            return Task.Run(() =>
                {
                    try
                    {
                        logger.Debug("> ProcessEnqueuedAlerts");
                        // Checked before the database is read: while the maintenance setting is
                        // on, the queued batches stay untouched for a later run.
                        if (ValidationUtility.IsSystemInMaintenanceMode(CentralDataStore.GetAppSettingsValueAsync(EAppSetting.SASystemInMaintenanceMode).ConfigureAwait(false).GetAwaiter().GetResult()))
                        {
                            logger.Info("System is in maintenance mode. Enqueued Alerts cannot be processed.");
                            return;
                        }
                     
                        var unprocessedBatchIds = dataAccess.GetEnqueuedBatches();

                        if (unprocessedBatchIds == null || !unprocessedBatchIds.Any())
                        {
                            logger.Info("No enqueued alerts returned from DB. there are NO enqueued alerts.");
                            return;
                        }

                        logger.Info($"Processing {unprocessedBatchIds.Count()} Batch - IDs: {string.Join(",",unprocessedBatchIds)}");
                        // Batches run in the order the database returned them. Because the catch
                        // sits outside the loop, an exception in one batch also skips every batch
                        // after it.
                        ProcessAllEnqueuedAlertsInBatches(unprocessedBatchIds);
                    }
                    catch (Exception ex)
                    {
                        logger.Error("Error while processing enqueued alerts: " + ex.Message);
                        return;
                    }
                    finally
                    {
                        logger.Debug("< ProcessEnqueuedAlerts");
                    }
                });
        }

        /// <summary>
        /// Check for Open Cases exists 
        /// </summary>
        public Task<bool> IsOpenCasesExistsAsync()
        {
            return Task.Run(() =>
            {
                return caseProcessor.CheckForOpenCases();
            });
        }

        /// <summary>
        /// For each batch, the alerts are first copied into the central store, then recommended
        /// only if needed, then turned into a case decision that is passed to the file processor.
        /// </summary>
        private void ProcessAllEnqueuedAlertsInBatches(IEnumerable<string> unprocessedAlertBatchIds)
        {
            foreach (var unprocessedAlertBatchId in unprocessedAlertBatchIds)
            {
                var enqueuedAlerts = dataAccess.GetAlertDetailsForBatchId(unprocessedAlertBatchId);

                logger.Info($"Processing enqueued alert BatchId {unprocessedAlertBatchId} with {enqueuedAlerts.Count} alerts.");

                // The batch id comes from the first alert, and an empty batch passes null.
                CentralDataStore.SaveAlertDetailsAsync(enqueuedAlerts, enqueuedAlerts.FirstOrDefault()?.BatchId).
                    ConfigureAwait(false).GetAwaiter().GetResult();

                // For example, if one of three alerts already carries Fail, the server request is
                // skipped and the stored result is used; if none is Pass or Fail,
                // GetRecommendation runs in enqueued mode.
                var isRecommendationReceived = enqueuedAlerts.Any(x => x.AlertRecommendations.RecommendationStatus 
                                                        is ERecommendationStatus.Pass or ERecommendationStatus.Fail);

                if (!isRecommendationReceived)
                {
                    recommendationProcessor.GetRecommendation(enqueuedAlerts, true);
                }

                // Runs for every batch, whether or not a recommendation was fetched just now.
                ECaseRecommendationStatus caseRecommendationStatus = recommendationProcessor.ProcessAlertsBasedOnRecommendation();
                fileProcessor.ProcessRecommendationsReceivedForAlerts(caseRecommendationStatus);             
            }
        }

        private void RegisterForAlertChangeEvent()
        {
            try
            {
                logger.Info("Processing Alert Change Event");
                // Triggers on Application event-log entries with id 1023, published to the agent
                // under the AlertManagementDataUpdated event name.
                SchedulerConfiguration schedulerConfiguration = new SchedulerConfiguration
                {
                    PrimaryTriggerCondition = PrimaryTriggerCondition.EventLogBased,
                    EventId = 1023,
                    EventSource = "Application",
                };
                Scheduler.RegisterOrUpdateAsync(schedulerConfiguration, ECentralDataStoreEvents.AlertManagementDataUpdated.ToString()).ConfigureAwait(false).GetAwaiter().GetResult();
                Agent.RegisterForEvent(ECentralDataStoreEvents.AlertManagementDataUpdated.ToString(), AlertChangeEvent);
            }
            catch (Exception ex)
            {
                // Failures are only logged, so start still reaches its final log line without the
                // alert-change subscription.
                logger.Error("Error occurs while executing Alert Change Event : " + ex.Message);
            }
        }

        private void OnAlertManagementPluginStart()
        {
            logger.Info("> AlertManagement Plugin - OnStartPlugin");

            if (DependencyContainer == null)
            {
                DependencyContainer = DependencyResolver.GetInstance().InitializeDependencies;
            }

            // pluginResolver must be resolved before the CentralDataStore call below, because that
            // property goes through it.
            pluginResolver = DependencyContainer.GetService<IPluginResolver>();
            recommendationProcessor = DependencyContainer.GetService<IRecommendationProcessor>();
            caseProcessor = DependencyContainer.GetService<ICaseProcessor>();
            fileProcessor = DependencyContainer.GetService<IDdvFileProcessor>();
            dataAccess = DependencyContainer.GetService<IDataAccess>();
            // A null install-details result or a blank directory both lead to the early return
            // below.
            string directory = CentralDataStore.GetInstallDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult()?.ProgramDataDDVDir;

            if (string.IsNullOrEmpty(directory))
            {
                logger.Error("DDV Archive Directory is blank");
                // Returning here leaves the file processor unstarted and no scheduler events
                // registered, although the services above are already assigned.
                return;
            }

            // Registration comes after the file processor starts; exceptions from the two interval
            // registrations are not caught and fault startTask.
            fileProcessor.Start(directory);

            RegisterForSchedulerEvent(6, SixHoursEventName, SixHoursJob);
            RegisterForSchedulerEvent(24, TwentyFourHoursEventName, TwentyFourHoursJob);
            RegisterForAlertChangeEvent();

            logger.Info("< AlertManagement Plugin - Started");
        }
    }
}
