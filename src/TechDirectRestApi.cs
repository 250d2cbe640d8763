/*
 * Serves the TechDirect path of the API helper by repackaging a RecommendationDto into the request
 * types that the injected recommendation and case-creation services take, and forwarding the call.
 * The central data store and the site configuration manager are resolved through the plugin
 * resolver on each access. Case queries are not supported, and the case recommendation status and
 * the contact requirement are fixed answers.
 */
using Torritix.SupportAssist.Client.AgentContracts;
using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.Logger;
using Torritix.SupportAssist.Client.Plugin.AlertManagement.SupportAssistTechDirectService;
using Torritix.SupportAssist.Client.ServiceRegistry;
using Torritix.SupportAssist.Client.Utilities;
using System.Collections.Generic;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{
    public class TechDirectRestApi : IApiHelper
    {
        private readonly ILogger _logger = LogManager.GetLogger(typeof(TechDirectRestApi));

        private readonly IRecommendation _recommendationService;

        private readonly ICaseCreation _caseCreation;

        private IPluginResolver _pluginResolver { get; set; }

        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="pluginResolver">IPluginResolver</param>
        /// <param name="recommendation">IRecommendation</param>
        /// <param name="caseCreation">ICaseCreation</param>
        public TechDirectRestApi(IPluginResolver pluginResolver, IRecommendation recommendation, ICaseCreation caseCreation)
        {
            _pluginResolver = pluginResolver;
            _recommendationService = recommendation;
            _caseCreation = caseCreation;
        }

        /// <summary>
        /// CentralDataStore instance
        /// </summary>
        public ICentralDataStore CentralDataStore => _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(ICentralDataStore)) as ICentralDataStore;

        /// <summary>
        /// SiteConfigurationManager instance
        /// </summary>
        public ISiteConfigurationManager SiteConfigurationManager => _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(ISiteConfigurationManager)) as ISiteConfigurationManager;

        /// <summary>
        /// Calls case creation API
        /// </summary>
        /// <param name="phoneHomeServerDto"></param>
        /// <param name="recommendationDto"></param>
        /// <returns></returns>
        public IEnumerable<CaseDetails> CreateCase(PhoneHomeServerDto phoneHomeServerDto, RecommendationDto recommendationDto)
        {
            // Blocks on the store. The first contact becomes the primary contact, and a null or
            // empty list leaves it null.
            List<CustomerContact> contactList = CentralDataStore.GetContactDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult();

            // ServiceTag is null when the device is null. The same device object goes in as
            // DeviceDetails, which case creation signs with and reads properties from. Reason is
            // fixed to NA.
            CaseRequestDto caseRequest = new CaseRequestDto
            {
                ServiceTag = recommendationDto.Device?.ServiceTag,
                JWTToken = recommendationDto.AccessToken,
                TenatiD = recommendationDto.RegistrationId,
                DeviceDetails = recommendationDto.Device,
                Reason = "NA",
                PrimaryContact = (contactList == null || contactList.Count == 0) ? null : contactList[0]
            };

            // Perform Case Creation
            return _caseCreation.CreateCase(caseRequest, recommendationDto.FilteredAlerts);
        }

        /// <summary>
        /// Calls crud recommendation API
        /// </summary>
        /// <param name="recommendationDto"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        public IEnumerable<AlertDetails> GetRecommendation(RecommendationDto recommendationDto, out ResponseDetails response)
        {
            // Carries the same identity fields as the case request, plus FusId and the
            // anonymous-upload flag.
            AlertRequest alertRequest = new AlertRequest
            {
                ServiceTag = recommendationDto.Device?.ServiceTag,
                JWTToken = recommendationDto.AccessToken,
                TenatiD = recommendationDto.RegistrationId,
                DeviceDetails = recommendationDto.Device,
                FusId = recommendationDto.FusId,
                IsAnonymousUpload = recommendationDto.IsAnonymousUpload
            };

            return _recommendationService.GetRecommendation(alertRequest, recommendationDto.FilteredAlerts, out response);
        }

        /// <summary>
        /// Always throws NotSupportedException, because this helper offers no case query.
        /// </summary>
        public IEnumerable<CaseDetails> CaseQuery(string registrationId, DeviceDetails deviceDetails)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Returns the Case Recommendation status
        /// </summary>
        /// <param name="myAccount">IMyAccount</param>
        /// <param name="isDispatch">bool</param>
        /// <returns></returns>
        public ECaseRecommendationStatus GetCaseRecommendationStatus(IMyAccount myAccount, bool isDispatch)
        {
            // Ignores both arguments and always returns Unused.
            _logger.Info("Proceed to auto case creation.");
            return ECaseRecommendationStatus.Unused;
        }

        /// <summary>
        /// Syncs site configuration
        /// </summary>
        /// <returns></returns>
        public bool ValidateSiteConfiguration()
        {
            // Sync site configuration
            _logger.Info($"Attempting to sync site configuration.");
            // Blocks on the async sync and returns its result.
            return SiteConfigurationManager.SyncSiteConfigurationAsync().GetAsyncResult();
        }

        /// <summary>
        /// Check if Contact is required
        /// </summary>
        /// <returns></returns>
        public bool IsContactRequiredForCase()
        {
            // Cases on this path never require a contact.
            return false;
        }
    }
}
