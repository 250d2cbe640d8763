using Torritix.SupportAssist.Client.DomainModel;
using System.Collections.Generic;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{
    /// <summary>
    /// Defines the public service contracts for the case processing
    /// </summary>
    public interface ICaseProcessor
    {
        /// <summary>
        /// Creates a case from the grouped alerts
        /// </summary>
        /// <returns>The case details</returns>
        IEnumerable<CaseDetails> CreateCase(bool isOnsiteSupportChecked = false);

        /// <summary>
        /// Checks for open cases
        /// </summary>
        bool CheckForOpenCases();

        /// <summary>
        /// Gets the case status from server and process based on the status
        /// </summary>
        void GetCaseStatusFromServerAndProcess();

        /// <summary>
        /// Manually created support request from the client machine
        /// </summary>
        /// <param name="issueType"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        string ManualCaseCreation(string issueType, string description);
    }
}
