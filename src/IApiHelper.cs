using System.Collections.Generic;
using Torritix.SupportAssist.Client.DomainModel;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{
    /// <summary>
    /// Interface for API calls.
    /// </summary>
    public interface IApiHelper
    {
        /// <summary>
        /// Get Recommendation from service.
        /// </summary>
        /// <returns></returns>
        IEnumerable<AlertDetails> GetRecommendation(RecommendationDto recommendationDto, out ResponseDetails response);

        /// <summary>
        /// Create Case.
        /// </summary>
        /// <returns></returns>
        IEnumerable<CaseDetails> CreateCase(PhoneHomeServerDto phoneHomeServerDto, RecommendationDto recommendationDto);

        /// <summary>
        /// Case Query.
        /// </summary>
        /// <returns></returns>
        IEnumerable<CaseDetails> CaseQuery(string registrationId, DeviceDetails deviceDetails);

        /// <summary>
        /// Works out the case recommendation status for the given account. The dispatch flag
        /// selects the dispatch path rather than a plain case.
        /// </summary>
        ECaseRecommendationStatus GetCaseRecommendationStatus(AgentContracts.IMyAccount myAccount, bool isDispatch);

        /// <summary>
        /// Validates SAIS server URI, Registration ID and host name to generate SAIS case.
        /// </summary>
        /// <returns></returns>
        bool ValidateSiteConfiguration();

        /// <summary>
        /// Tells the caller whether contact details must be supplied before a case can be created,
        /// so the contact check can run before any server call.
        /// </summary>
        bool IsContactRequiredForCase();
    }
}
