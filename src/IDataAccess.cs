using Torritix.SupportAssist.Client.DomainModel;
using System.Collections.Generic;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{
    /// <summary>
    /// Public service contract for data handling
    /// </summary>
    public interface IDataAccess
    {
        /// <summary>
        /// Returns batch ids of alert batches and queue file batches
        /// </summary>
        /// <returns></returns>
        IEnumerable<string> GetEnqueuedBatches();

        /// <summary>
        /// Fetches all recommended ok alerts for case creation
        /// </summary>
        /// <returns></returns>
        List<AlertDetails> GetAlertDetailsForCaseCreation();

        /// <summary>
        /// Returns the alert details for the batchId
        /// </summary>
        /// <param name="batchId">batchId</param>
        /// <returns>alert details list</returns>
        List<AlertDetails> GetAlertDetailsForBatchId(string batchId);

        /// <summary>
        /// Returns the alerts reqeived in last one hour window
        /// </summary>
        /// <returns></returns>
        IEnumerable<AlertDetails> GetAlertsInLastOneHour();
    }
}
