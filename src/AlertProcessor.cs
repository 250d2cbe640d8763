using Torritix.SupportAssist.Client.AgentContracts;
using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.Logger;
using Torritix.SupportAssist.Client.ServiceRegistry;
using Torritix.SupportAssist.Client.Utilities;
using Torritix.SupportAssist.Client.XmlSchemaDefinition.Generated;
using TorritixTechSA.RespositoryClient.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{
    /// <summary>
    /// Supplies alert policies, language and culture choices, case-creation checks and server URLs
    /// to the alert management plugin.
    /// </summary>
    public class AlertProcessor : IAlertProcessor
    {
        /// <summary>
        /// Dependency resolver.
        /// </summary>
        private readonly IPluginResolver _pluginResolver;
        public LanguageDetails? LanguageDetails { get; set; }

        /// <summary>
        /// Policy manager instance to validate the files.
        /// </summary>
        private IPolicyManager PolicyManager
        {
            get
            {
                // Resolved on every access, so this can be null whenever the agent has no
                // IPolicyManager registered.
                return _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(IPolicyManager)) as IPolicyManager;
            }
        }
        
        /// <summary>
        /// Logger instance.
        /// </summary>
        private readonly ILogger _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType!);

        public AlertProcessor(IPluginResolver pluginResolver)
        {
            this._pluginResolver = pluginResolver;
        }
        /// <summary>
        /// This method returns the policies from given file path.
        /// </summary>
        /// <param name="fileName">File name with full path.</param>
        /// <returns>Policies.</returns>
        public IEnumerable<PoliciesPolicy> ReadPolicies(string fileName)
        {
            try
            {
                // When no policy manager resolves or the log config file fails validation, the
                // file name is cleared so CommonUtility.ReadPolicies receives null instead of an
                // unvalidated path. The async check is blocked on synchronously here.
                if (this.PolicyManager == null || !this.PolicyManager.ValidateFileAsync(EScriptFile.AELogConfigFile).ConfigureAwait(false).GetAwaiter().GetResult())
                {
                    fileName = null;
                }
                return CommonUtility.ReadPolicies(fileName).Policy;
            }
            catch (Exception exception)
            {
                _logger.Error($"Error occurred for file {fileName}. Error message{exception.Message}");
                // Rethrows after logging so callers still see the original failure and stack
                // trace.
                throw;
            }
        }
        /// <summary>
        /// Retrieves the preferred language.
        /// Default value is english.
        /// </summary>
        /// <returns>Language code.</returns>

        public string GetPreferredLanguage()
        {
            // Lazily fills English defaults the first time no details were set; once set, later
            // calls return the stored language unchanged.
            if (this.LanguageDetails == null)
            {
                this.LanguageDetails = new LanguageDetails
                {
                    Language = "en",
                    Culture = GetCulture("en")
                };
            }
            return this.LanguageDetails.Language;
        }

        /// <summary>
        /// This method checks language code and return related culture code
        /// </summary>
        /// <param name="language">Language</param>
        /// <returns>Culture</returns>
        public string GetCulture(string language)
        {
            _logger.Debug("GetCulture - " + language);

            // Takes the region part, the last part of the current UI culture name, e.g. "en-US" and
            // "zh-Hans-CN" give "US" and "CN". A name without a region, such as "en" or the
            // invariant "", matches no lookup entry.
            var uiCulture = Convert.ToString(CultureInfo.CurrentUICulture).Split('-').Last();
            var defaultCultures = ApplicationConstants.DefaultCultureLookup.Where(x => x.Language.Equals(language));
            LanguageDetails[] languageDetails = defaultCultures as LanguageDetails[] ?? defaultCultures.ToArray();

            // Keeps the UI region only when the lookup lists it for this language; otherwise the
            // first lookup entry wins. If the lookup has no entry for the language, the array is
            // empty and indexing it throws.
            if (!languageDetails.Any(languageDetail => languageDetail.Culture == uiCulture))
            {
                return languageDetails[0].Culture;
            }
            return uiCulture;
        }

        /// <summary>
        /// This Method Checks if Case Creation case response is valid or not.
        /// </summary>
        /// <returns>Bool</returns>
        public bool IsValidCaseCreationResponse(IEnumerable<CaseDetails>? caseDetails)
        {
            // Only the first entry decides the result; it must exist and carry a non-empty CaseId.
            if (caseDetails != null && caseDetails.Any() && !string.IsNullOrEmpty(caseDetails.FirstOrDefault()?.CaseId))
            {
                // A case that still asks for a retry counts as not created, so the caller can try
                // again.
                if (caseDetails.FirstOrDefault().IsProcessRetryRequired)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// This Method Returns Server URL
        /// </summary>
        /// <returns>String</returns>
        public string GetServerUrl(string serverName)
        {
            // Goes through the shared DependencyResolver singleton rather than the injected plugin
            // resolver.
            return DependencyResolver.GetInstance().GetServerUrl(serverName);
        }
    }
}
