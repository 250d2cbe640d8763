using System.Collections.Generic;
using Torritix.SupportAssist.Client.DomainModel;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.SupportAssistTechDirectService
{
    /// <summary>
    /// Creates a case from the request and its alerts. Anonymous upload is off unless the caller
    /// asks for it.
    /// </summary>
    public interface ICaseCreation
    {
        /// <summary>
        ///  Tech Direct service to Create Case with SystemInfo.
        /// </summary>
        /// <param name="caseRequestDto"></param>
        /// <param name="alerts"></param>
        /// <returns></returns>
        IEnumerable<CaseDetails> CreateCase(CaseRequestDto caseRequestDto, IEnumerable<AlertDetails> alerts, bool isAnonymousUpload = false);
    }
}
