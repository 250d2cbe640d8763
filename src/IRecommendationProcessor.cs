using Torritix.SupportAssist.Client.DomainModel;
using System;
using System.Collections.Generic;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{
    /// <summary>
    /// Runs the filtering, batching and recommendation steps for incoming alerts. Several members
    /// take the alert sequence by ref and may replace it. Callers must pass a variable and read it
    /// again after the call rather than keep an earlier copy.
    /// </summary>
    public interface IRecommendationProcessor
    {
        /// <summary>
        /// Get recommendation.
        /// </summary>
        /// <param name="alerts"></param>
        /// <param name="isProcessEnqueuedAlerts"></param>
        /// <returns></returns>
        EAlertStatus GetRecommendation(IEnumerable<AlertDetails> alerts, bool isProcessEnqueuedAlerts = false);

        /// <summary>
        /// Filters the new alerts from alerts that are received
        /// </summary>
        /// <param name="alerts">Alerts</param>
        /// <returns>New alerts</returns>
        IEnumerable<AlertDetails> GetUniqueAlerts(IEnumerable<AlertDetails> alerts);

        /// <summary>
        /// Apply policy to the alerts received in Phone home file
        /// </summary>
        /// <param name="alerts"></param>
        /// <returns></returns>
        EAlertStatus ApplyPolicyToFilterAlerts(ref IEnumerable<AlertDetails> alerts);

        /// <summary>
        /// Remove alert based on privacy settings disabled that are received in DDV file
        /// </summary>
        /// <param name="alerts"></param>
        /// <returns></returns>
        bool IsPrivacySettingEnabled(ref IEnumerable<AlertDetails> alerts);

        /// <summary>
        /// May replace the caller's alert sequence through the ref parameter. Any later step must
        /// use the updated variable.
        /// </summary>
        void ProcessSystemInMaintenanceMode(ref IEnumerable<AlertDetails> alerts);

        /// <summary>
        /// Exclude the existing denied alerts
        /// </summary>
        /// <param name="alerts"></param>
        /// <returns></returns>
        void ExcludeExistingDeniedAlerts(ref IEnumerable<AlertDetails> alerts);

        /// <summary>
        /// To check for alerts having high page rate usage
        /// </summary>
        /// <param name="alerts"></param>
        /// <returns></returns>
        bool CheckForHighPagingActivity(IEnumerable<AlertDetails> alerts);

        /// <summary>
        /// To enqueue alerts in Digest file
        /// </summary>
        /// <param name="alerts"></param>
        /// <param name="isEnqueue"></param>
        /// <returns></returns>
        bool EnqueueAlerts(IEnumerable<AlertDetails> alerts, Boolean isEnqueue = true);

        /// <summary>
        /// Returns a boolean for the given alerts, which a caller can use to branch before
        /// requesting a recommendation or a case.
        /// </summary>
        bool IsOutofPlan(IEnumerable<AlertDetails> alerts);

        /// <summary>
        /// Takes no alerts as input and returns a case recommendation status, so it works on alerts
        /// the processor already holds.
        /// </summary>
        ECaseRecommendationStatus ProcessAlertsBasedOnRecommendation();

        /// <summary>
        /// Replaces the caller's sequence with the batched alerts, so the caller must pass the
        /// variable it will use afterwards.
        /// </summary>
        void GroupAlertsAsABatch(ref IEnumerable<AlertDetails> alertsToProcess);
    }
}
