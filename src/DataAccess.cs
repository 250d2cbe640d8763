/*
 * Reads alert records from the central data store plugin and filters them in memory for batch
 * processing, case creation and recent-alert checks. Each public method blocks on the store's
 * async call. Each one catches any exception, logs its message and returns an empty collection
 * instead of throwing. The methods share no state except the logger and the plugin resolver.
 */
using Torritix.SupportAssist.Client.Logger;
using Torritix.SupportAssist.Client.DomainModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.SupportAssist.Client.ServiceRegistry;
using Torritix.SupportAssist.Client.AgentContracts;
using Torritix.SupportAssist.Client.Utilities;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement;

/// <summary>
/// DataAccess will have all methods to retrieve data from DB.
/// </summary>
public class DataAccess: IDataAccess
{
    #region Private

    /// <summary>
    /// Logger object
    /// </summary>
    private readonly ILogger _logger = LogManager.GetLogger(typeof(DataAccess));
    /// <summary>
    /// Supplied by the constructor. The CentralDataStore property asks it for the store again on
    /// every access. If that lookup yields null, the next call throws, and the caller's catch block
    /// turns this into an empty result.
    /// </summary>
    private readonly IPluginResolver _pluginResolver;

    /// <summary>
    /// Handle to central data access.
    /// </summary>
    private ICentralDataStore CentralDataStore => _pluginResolver.GetInternalPlugin(AlertManagement.Agent,
        typeof(ICentralDataStore)) as ICentralDataStore;
    #endregion Private

    public DataAccess(IPluginResolver pluginResolver)
    {
        _pluginResolver = pluginResolver;
    }
    #region Public

    /// <summary>
    /// Gets the alerts and extracts the unique batch IDs.
    /// </summary>
    /// <returns></returns>
    public IEnumerable<string> GetEnqueuedBatches()
    {
        var batchList = new List<string>();
        try
        {

            // Blocks synchronously on the async fetch. ConfigureAwait(false) keeps the
            // continuation off any captured synchronization context.
            var enqueuedRecords = CentralDataStore.GetAlertDetailsAsync().ConfigureAwait(false)
                .GetAwaiter().GetResult().ToList();

            // Keeps only enqueued records modified within the last 28 days, compared against local
            // time. For example, an enqueued record last modified 30 days ago is dropped.
            enqueuedRecords =
                enqueuedRecords.Where(x => x.IsEnqueued && x.ModifiedTime.ConvertToSystemDateTimeFromUnixTimeStamp() > DateTime.Now.AddDays(-28)).ToList();

            if (enqueuedRecords != null && enqueuedRecords.Count > 0)
            {
                // Records with a null or empty batch ID are skipped. Several alerts from one batch
                // add the same ID repeatedly until Distinct removes the repeats.
                batchList.AddRange(enqueuedRecords.Where(alertDetails => !string.IsNullOrEmpty(alertDetails.BatchId))
                    .Select(alertDetails => alertDetails.BatchId));
            }

            // Distinct is deferred, so duplicates are removed only when the caller enumerates the
            // result.
            return batchList.Distinct();
        }
        catch (Exception ex)
        {
            _logger.Error("An exception occured in GetEnqueuedBatches : " + ex.Message);
        }

        // Reached only after an exception. It returns the list as built so far, normally empty,
        // without deduplication.
        return batchList;
    }

    /// <summary>
    /// Gets the pending alerts required for processing using batch ID.
    /// </summary>
    /// <param name="batchId">Batch ID to be used to query the DB.</param>
    /// <returns>List of trap details</returns>
    public List<AlertDetails> GetAlertDetailsForBatchId(string batchId)
    {
        try
        {
            // Uses the same 28-day window, orders by oldest ModifiedTime and caps the result at
            // 10. For example, a batch with 25 matching alerts yields its 10 oldest. A null
            // batchId matches only records whose BatchId is null.
            var enqueuedRecords = CentralDataStore.GetAlertDetailsAsync().ConfigureAwait(false)
                .GetAwaiter().GetResult().Where(x => x.BatchId == batchId && x.ModifiedTime.ConvertToSystemDateTimeFromUnixTimeStamp() > DateTime.Now.AddDays(-28))
                .OrderBy(x => x.ModifiedTime).Take(10).ToList();

            if(enqueuedRecords is null || enqueuedRecords.Count == 0)
            {
                return new List<AlertDetails>();
            }
            return enqueuedRecords;
        }
        catch (Exception ex)
        {
            _logger.Error("An exception occured in GetAlertDetailsForBatchId : " + ex.Message);
        }
        return new List<AlertDetails>();
    }

    public List<AlertDetails> GetAlertDetailsForCaseCreation()
    {
        try
        {
            // Uses the store's own selection of alerts instead of filtering the full alert list as
            // the other methods do.
            var enqueuedRecords = CentralDataStore.GetAlertsOfLastUpdatedBatchWithRecommendationAsync().ConfigureAwait(false)
                .GetAwaiter().GetResult();

            if (enqueuedRecords is null || enqueuedRecords.Count == 0)
            {
                _logger.Debug("No alerts present in DB for GetAlertDetailsForCaseCreation.");
                return new List<AlertDetails>();
            }

            // Drops alerts whose recommendation status is Unavailable or Undefined; every other
            // status passes. An alert with a null AlertRecommendations throws here, and the catch
            // block then returns an empty list.
            enqueuedRecords = enqueuedRecords.Where(x => x.AlertRecommendations.RecommendationStatus is not ERecommendationStatus.Unavailable and not ERecommendationStatus.Undefined)
                           .ToList();

            if (enqueuedRecords is null || enqueuedRecords.Count == 0)
            {
                _logger.Debug("No alerts present with recommendation for GetAlertDetailsForCaseCreation.");
                return new List<AlertDetails>();
            }

            // Groups alerts by (TrapId, EventId, EventSource) and keeps the one with the newest
            // RecommendationDateTime from each group. It then takes at most 10 groups, in grouping
            // order. For example, three alerts sharing trap, event and source collapse into one
            // entry.
            var caseCreationAlertsWithRecommendation = enqueuedRecords.GroupBy(x => (x.TrapId, x.EventId, x.EventSource))
                                                     .Select(grp => grp.OrderByDescending(x => x.AlertRecommendations.RecommendationDateTime).First()).Take(10)
                                                     .ToList();

            return caseCreationAlertsWithRecommendation;

        }
        catch (Exception ex)
        {
            _logger.Error("An exception occured in GetAlertDetailsForCaseCreation : " + ex.Message);
        }
        return new List<AlertDetails>();
    }

    public IEnumerable<AlertDetails> GetAlertsInLastOneHour()
    {
        try
        {
            // Filters on AlertTimeStamp, not ModifiedTime, over the last hour in local time; ??
            // covers a null result from the store. Where is deferred, so the filter runs when the
            // caller enumerates, outside this try block.
            return CentralDataStore.GetAlertDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult()
                ?.Where(x => x.AlertTimeStamp.ConvertToSystemDateTimeFromUnixTimeStamp() > DateTime.Now.AddHours(-1)) ??
                new List<AlertDetails>();
        }
        catch (Exception ex)
        {
            _logger.Error($"An exception occurred while getting Alerts in last 1 hour: {ex}");
        }
        return new List<AlertDetails>();
    }

    #endregion Public
}
