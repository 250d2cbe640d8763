using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.XmlSchemaDefinition.Generated;
using System;
using System.Collections.Generic;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{
    /// <summary>
    /// Alert-side helpers for reading policy files, the preferred language, the server URL and
    /// whether a case creation response is valid. Callers use the validity check before treating a
    /// case as created.
    /// </summary>
    public interface IAlertProcessor
    {
        /// <summary>
        /// Reads policies from file
        /// </summary>
        /// <param name="fileName"> File name </param>
        IEnumerable<PoliciesPolicy> ReadPolicies(string fileName);

        /// <summary>
        /// Get Perferred Langugage
        /// </summary>
        String GetPreferredLanguage();

        /// <summary>
        /// Check the case created response
        /// </summary>
        /// <param name="caseDetails">Case response</param>
        /// <returns></returns>
        Boolean IsValidCaseCreationResponse(IEnumerable<CaseDetails> caseDetails);

        /// <summary>
        /// Gets server URL
        /// </summary>
        /// <param name="serverName">Server name</param>
        /// <returns>URL</returns>
        string GetServerUrl(string serverName);
    }
}
