using Torritix.SupportAssist.Client.AgentContracts;
using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.Logger;
using Torritix.SupportAssist.Client.ServiceRegistry;
using Torritix.SupportAssist.Client.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.SupportAssist.Client.XmlSchemaDefinition.Generated;
using System.IO;
using System.Runtime.Versioning;
using Torritix.SupportAssist.Client.SecurityHelper;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{
    /// <summary>
    /// Provides the methods to handle alerts
    /// </summary>
    [SupportedOSPlatform("windows")]
    public class CaseProcessor : ICaseProcessor
    {
        /// <summary>
        /// Device type is not available for Chassis and WorkStations. So sending 'UNKN' for case creation and details API.
        /// </summary>
        private const string DeviceType = "UNKN";
        private readonly ILogger _logger = LogManager.GetLogger(typeof(CaseProcessor));
        private readonly IPluginResolver _pluginResolver;
        private readonly IAlertProcessor _alertProcessor;
        private readonly IApiHelper _apiHelper;
        private readonly IDataAccess _dataAccess;

        /// <summary>
        /// Gets the reference to <see cref="ICentralDataStore"/>
        /// </summary>
        private ICentralDataStore CentralDataStore => _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(ICentralDataStore)) as ICentralDataStore;

        /// <summary>
        /// Gets the reference to <see cref="IPolicyManager"/>
        /// </summary>
        private IPolicyManager PolicyManager => _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(IPolicyManager)) as IPolicyManager;

        /// <summary>
        /// Gets the reference to <see cref="IMyAccount"/>
        /// </summary>
        private IMyAccount MyAccount => _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(IMyAccount)) as IMyAccount;

        /// <summary>
        /// Gets the reference to <see cref="INotificationManager"/>
        /// </summary>
        public INotificationManager NotificationManager => _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(INotificationManager)) as INotificationManager;

        /// <summary>
        /// Gets the reference to <see cref="IFileUpload"/>
        /// </summary>
        private IFileUpload FileUpload => _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(IFileUpload)) as IFileUpload;

        /// <summary>
        /// Constructor to initialize required data
        /// </summary>
        /// <param name="pluginResolver">IPluginResolver instance which is used to resolve and get the handle for internal plugins</param>
        /// <param name="alertProcessor">IAlertProcessor. Interface to process and manage alert entity</param>
        /// <param name="apiHelper">IApiHelper. Instance of ApiHelper</param>
        /// <param name="dataAccess">IDataAccess.Interface to access alert entity</param>
        public CaseProcessor(IPluginResolver pluginResolver, IAlertProcessor alertProcessor, IApiHelper apiHelper, IDataAccess dataAccess)
        {
            _pluginResolver = pluginResolver;
            _alertProcessor = alertProcessor;
            _apiHelper = apiHelper;
            _dataAccess = dataAccess;
        }

        /// <summary>
        /// Checks for open cases in DB
        /// </summary>
        /// <returns>true if open case found else false</returns>
        public bool CheckForOpenCases()
        {
            try
            {
                _logger.Debug("Checking for open cases in DB");
                var openCases = CentralDataStore.GetCaseDetailsAsync().ConfigureAwait(false).GetAwaiter()
                            .GetResult()
                            .Where(c => c.Status != ECaseStatus.Closed.ToString())
                            ?.ToList();
                // Any status other than Closed counts as open. An exception is reported as no open
                // cases.
                return openCases != null && openCases.Count > 0;
            }
            catch (Exception ex)
            {
                _logger?.Error($"Exception occurred while checking for open cases {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Create case for alerts to send notification
        /// </summary>
        /// <param name="isOnsiteSupportChecked">True/False for OnSite support</param>
        /// <returns>CaseDetails</returns>
        public IEnumerable<CaseDetails> CreateCase(bool isOnsiteSupportChecked = false)
        {
            try
            {
                _logger.Info($"> Create Case({isOnsiteSupportChecked}).");

                var datas = _dataAccess.GetAlertDetailsForCaseCreation();
                if (datas.Count == 0)
                {
                    _logger.Info("< Alert recommendation is not available to create case.");
                    return new List<CaseDetails>
                    { new CaseDetails() { CaseId = string.Empty, ErrorDescription = (EAlertStatus.AlertRecommendataionIsNotAvailable).ToString() } };
                }

                foreach (var data in datas)
                {
                    // Only dispatch recommendations that replace a whole device honour the onsite
                    // request. Other alerts keep their RequestTechnician value.
                    if (data.AlertRecommendations.RecommendedServiceType == EAlertServiceType.Dispatch
                        && data.AlertRecommendations.ReplacebleUnit == EReplacebleUnitType.Device)
                    {
                        data.RequestTechnician = isOnsiteSupportChecked;
                    }
                }

                var registerResponse = CentralDataStore.GetRegistrationDetailsAsync()
                                                .ConfigureAwait(false)
                                                .GetAwaiter().GetResult();
                // Anonymous registrations cannot open cases even when a registration id is
                // present.
                if (registerResponse.IsAnonymousRegistration || string.IsNullOrEmpty(registerResponse.RegistrationId))
                {
                    _logger.Warning($"< Anonymous registration ({registerResponse.IsAnonymousRegistration})/No registration ID, so case creation can not proceed .");
                    return new List<CaseDetails>
                    { new CaseDetails() { CaseId = string.Empty, ErrorDescription = (EAlertStatus.AnonymousRegistration).ToString() } };
                }
                var accessToken = MyAccount.GetAccessTokenAsync()
                                                            .ConfigureAwait(false)
                                                            .GetAwaiter().GetResult();
                if (string.IsNullOrWhiteSpace(accessToken))
                {
                    _logger.Error("< Access Token is invalid, case creation can not proceed.");
                    return new List<CaseDetails>
                    { new CaseDetails() { CaseId = string.Empty, ErrorDescription = (EAlertStatus.AccessTokenIsInvalid).ToString() } };
                }
                var contactDetails = CentralDataStore.GetContactDetailsAsync().ConfigureAwait(false)
                                                            .GetAwaiter().GetResult();
                // Contact details are checked only when the API helper requires a contact. A null
                // first entry counts as missing.
                if (_apiHelper.IsContactRequiredForCase() && (contactDetails.Count == 0 || contactDetails[0] == null))
                {
                    _logger.Error("< No contact details found, to proceed with case creation.");
                    return new List<CaseDetails>
                    { new CaseDetails() { CaseId = string.Empty, ErrorDescription = (EAlertStatus.CustomerContactInformationNotAvailable).ToString() } };
                }
                // Each refusal above returns a single entry with an empty CaseId and the reason in
                // ErrorDescription. An exception instead yields an empty list.
                return CreateCaseServerCall(datas.ToList(), registerResponse.RegistrationId, accessToken, contactDetails);
            }
            catch (Exception ex)
            {
                _logger.Error($"< Exception occured during case creation - {ex.Message}");
            }
            // Reached only after an exception, so callers must handle both an empty list and an
            // error entry.
            return new List<CaseDetails>();
        }

        public void GetCaseStatusFromServerAndProcess()
        {
            try
            {
                var registrationDetails = CentralDataStore.GetRegistrationDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                // Registration here is allowed to be anonymous; only a missing id stops the status
                // sync.
                if (registrationDetails == null || string.IsNullOrEmpty(registrationDetails.RegistrationId))
                {
                    _logger.Warning("Registration Details/ID is null.");
                    return;
                }

                var deviceDetails = CentralDataStore.GetDeviceDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult();

                var phoneHomeServerCaseDetails = _apiHelper.CaseQuery(registrationDetails.RegistrationId, deviceDetails);

                _logger.Info($"GetCaseStatusFromServerAndProcess: Case Count - {phoneHomeServerCaseDetails?.Count()}");

                // Only the first entry's CaseId is checked. An empty id there is treated as the
                // server having no cases.
                if (phoneHomeServerCaseDetails != null && phoneHomeServerCaseDetails.Any() && !string.IsNullOrEmpty(phoneHomeServerCaseDetails.FirstOrDefault().CaseId))
                {
                    CheckCaseStatusAndPushNotification(phoneHomeServerCaseDetails.ToList());
                }

            }
            catch (Exception ex)
            {
                _logger.Error($"Error while getting case details from Phome server : {ex.Message}");
            }
        }

        /// <summary>
        /// Create manual case for the given issue type
        /// </summary>
        /// <param name="issueType">String. Issue code for which the case needs to be created</param>
        /// <param name="description">String. Description of the issue</param>
        /// <returns>string. Returns case id.</returns>
        public string ManualCaseCreation(string issueType, string description)
        {
            string caseId = string.Empty;
            try
            {
                _logger.Info("> Manual case creation");
                // When the feature is off, the method returns before setting the flag, so no reset
                // is needed.
                if (!PolicyManager.GetFeatureStateAsync(EFeatureName.ManualCaseCreation).ConfigureAwait(false).GetAwaiter().GetResult())
                {
                    _logger.Warning("Manual case creation is not enabled.");
                    return caseId;
                }

                // Setting flag to true to avoid case creation while processing alerts during manual case creation.
                SetManualCaseTriggeredFlag("true");

                var alert = CreateManualAlert(issueType);

                if (alert == null)
                {
                    _logger.Error($"< Could not create an alert for the issue type - {issueType}");
                    SetManualCaseTriggeredFlag("false");
                    return caseId;
                }
                alert.AlertMessage = string.Format("{0} : {1}", issueType, description);
                var diagFilePath = CentralDataStore.GetAppSettingsValueAsync(EAppSetting.DiagReportLocation).ConfigureAwait(false).GetAwaiter()
                                                .GetResult();
                // The collection upload runs before the alert is saved, so the alert carries the
                // upload's batch id and FUS id.
                var fileUploadResult = FileUpload.UploadCollectionsAsync(EUploadType.AlertCollection).ConfigureAwait(false).GetAwaiter()
                                                .GetResult();
                alert.DiagFilePath = diagFilePath;
                alert.BatchId = fileUploadResult.BatchId;
                alert.FusId = fileUploadResult.FusId;

                // The manual alert is saved before the registration, token and contact checks. It
                // therefore stays stored even when case creation is refused.
                CentralDataStore.SaveAlertDetailsAsync(new List<AlertDetails> { alert }, alert.BatchId, false, true)
                                            .ConfigureAwait(false).GetAwaiter().GetResult();
                var registerResponse = CentralDataStore.GetRegistrationDetailsAsync().ConfigureAwait(false).GetAwaiter()
                                                .GetResult();
                if (registerResponse.IsAnonymousRegistration || string.IsNullOrEmpty(registerResponse.RegistrationId))
                {
                    _logger.Warning($"< Anonymous registration ({registerResponse.IsAnonymousRegistration})/No Registration ID, so case creation can not proceed .");
                    SetManualCaseTriggeredFlag("false");
                    return caseId;
                }

                var accessToken = MyAccount.GetAccessTokenAsync().ConfigureAwait(false).GetAwaiter()
                                                .GetResult();
                if (string.IsNullOrWhiteSpace(accessToken))
                {
                    _logger.Error("< MyAccount Tokens are invalid, case creation can not proceed.");
                    SetManualCaseTriggeredFlag("false");
                    return caseId;
                }

                var contactDetails = CentralDataStore.GetContactDetailsAsync().ConfigureAwait(false).GetAwaiter()
                                                .GetResult();
                if (_apiHelper.IsContactRequiredForCase() && (contactDetails.Count == 0 || contactDetails[0] == null))
                {
                    _logger.Error("< No contact details found, to proceed with case creation.");
                    SetManualCaseTriggeredFlag("false");
                    return caseId;
                };

                var caseDetails = CreateCaseServerCall(new List<AlertDetails>() { alert }, registerResponse.RegistrationId, accessToken, contactDetails, true);
                // Returns an empty string when the server call fails. The failure entry has an
                // empty CaseId.
                caseId = caseDetails.Any() ? caseDetails.FirstOrDefault()?.CaseId : string.Empty;
            }
            catch (Exception ex)
            {
                _logger.Error($"< Error occured during manual case creation : {ex.Message}");
            }
            //Removing flag after case creation for manual case creation.
            SetManualCaseTriggeredFlag("false");
            return caseId;
        }

        /// <summary>
        /// Sets whether manual case generation is triggered or not
        /// </summary>
        /// <param name="isTriggered">string.After manual case creation is triggered value needs to be set as true, false after case creation succeeds.</param>
        private void SetManualCaseTriggeredFlag(string isTriggered)
        {
            CentralDataStore.SaveAppSettingValueAsync(EAppSetting.IsManualCaseGenerationTriggered, isTriggered)
                                                        .ConfigureAwait(false).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Creates alert for manual case
        /// </summary>
        /// <param name="issueType">string.Issue id which alert needs to be created</param>
        private AlertDetails CreateManualAlert(string issueType)
        {
            try
            {
                var installDetails = CentralDataStore.GetInstallDetailsAsync().ConfigureAwait(false).GetAwaiter()
                                .GetResult();
                var programDataFolderPath = installDetails?.ProgramDataDir;
                // Policy.xml is read from the main folder under the ProgramData directory taken
                // from the install details. A missing install record passes null to GetFolderPath.
                var policyPath = Path.Combine(FolderPath.GetFolderPath(EFeaurePath.Main, programDataFolderPath), "Policy.xml");
                // Only policies from the PTAgent source whose TrapId equals issueType are used.
                // TrapId matching is case-sensitive, while the source matching ignores case.
                var policy = _alertProcessor.ReadPolicies(policyPath).FirstOrDefault(policy => policy.EventSourceType.Equals(EEventSource.PTAgent.ToString(), StringComparison.InvariantCultureIgnoreCase)
                && policy.TrapId.Equals(issueType));
                if (policy == null)
                {
                    _logger.Error($"No Policy to create an alert for Manual Case of type - {issueType}");
                    return null;
                }
                return new AlertDetails
                {
                    EventSource = EEventSource.PTAgent,
                    TrapId = policy.TrapId,
                    EventId = policy.EventId,
                    Severity = ESeverity.Recommended,//Setting severity as Recommended to cover all possible cases.
                    CaseSeverity = ECaseSeverity.Default,//Setting CaseSeverity as "Default" to cover all possible cases.
                    Entitlements = policy.Entitlement,
                    ResolutionType = EnumUtility<EAlertResolutionType>.Parse(policy.ResolutionType),
                    IsScheduledOrMonitoredAlert = false,
                    AlertTimeStamp = DateTime.Now.ToUnixTimeStamp(),
                };
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception occured while getting alert for manual case - {ex.Message}");
            }
            return null;
        }

        /// <summary>
        /// Check if Case Status has Changed and push notification
        /// </summary>
        private void CheckCaseStatusAndPushNotification(List<CaseDetails> phCaseDetails)
        {

            try
            {
                var existingCaseDetails = CentralDataStore.GetCaseDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult();

                //Records which does not exists in local database
                var newCaseDetails = phCaseDetails.Where(c => !existingCaseDetails.Any(cas => cas.CaseId == c.CaseId)).ToList();
                if (newCaseDetails != null && newCaseDetails.Count > 0)
                {
                    _logger.Info($"Saving new case details[{newCaseDetails.Count}] received from Phonehome Server");
                    SaveUpdateLastSevenDaysCaseDetailsPushNotifications(newCaseDetails);
                }

                //Update case details for status, last updated which differ from local database

                var updatedCaseDetails = phCaseDetails.Where(newCase => existingCaseDetails.Any(existingCase => existingCase.CaseId == newCase.CaseId
                                            && Convert.ToInt64(existingCase.LastUpdatedOn) < DateTime.Parse(newCase.LastUpdatedOn).ToUnixTimeStamp()))
                                            .ToList();

                if (updatedCaseDetails != null && updatedCaseDetails.Count > 0)
                {
                    _logger.Info($"Updating case details[{updatedCaseDetails.Count}] received from Phonehome Server");
                    SaveUpdateLastSevenDaysCaseDetailsPushNotifications(updatedCaseDetails);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception occurred while checking CaseStatus and pushing notification: {ex.Message}");
            }
        }

        /// <summary>
        /// Save and Update Case Details in DB
        /// </summary>
        /// <param name="caseDetails">New case details which do not exists in DB and update existing case details </param>
        private void SaveUpdateLastSevenDaysCaseDetailsPushNotifications(List<CaseDetails> caseDetails)
        {
            CentralDataStore.SaveCaseDetailsAsync(caseDetails).ConfigureAwait(false).GetAwaiter().GetResult();

            //Only last seven days case will be displayed in UI
            CentralDataStore.UpdateLastSevenDaysCaseDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult();

            // The parameter is reused for all open cases read back from the store. Notifications
            // go to every case not Closed, not just the ones just saved.
            caseDetails = GetOpenCaseDetails();

            if (caseDetails == null || caseDetails.Count == 0)
            {
                _logger.Info("No Open CaseDetails found for pushing Notification");
                return;
            }

            _logger.Info($"Send Notification for Cases: {string.Join(",", caseDetails.Select(c => c.CaseId))}");
            foreach (var cd in caseDetails)
            {
                NotificationManager.ProcessNotificationAsync(ENotificationName.PushNotification, cd.CaseId).ConfigureAwait(false).GetAwaiter().GetResult(); //cd.CaseId ---- Phone Home Case Id will passed here
            }
        }

        /// <summary>
        /// Get open case details 
        /// </summary>
        /// <returns>List<CaseDetails> Open CaseDetails</returns>
        private List<CaseDetails> GetOpenCaseDetails()
        {
            _logger.Info($"Getting all open case details");
            return CentralDataStore.GetCaseDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult()
                .Where(c => c.Status != ECaseStatus.Closed.ToString())?.ToList();
        }

        /// <summary>
        /// Creates the case for alert's send notification from PhoneHomeServer
        /// </summary>
        /// <param name="alerts">Alerts to send to PhoneHomeServer to fetch the case creation information</param>
        /// <param name="registrationId">Registration ID of this device</param>
        /// <param name="accessToken">Access token acquired successfully from MyAccount</param>
        ///  <param name="contactDetails">Customer Contact details.</param>
        /// <param name="isManualAlert">True when manual alert is being created, False if not.</param>
        private IEnumerable<CaseDetails> CreateCaseServerCall(List<AlertDetails> alerts, string registrationId,
            string accessToken, List<CustomerContact> contactDetails, bool isManualAlert = false)
        {
            try
            {
                _logger.Info("Sending alerts to PhoneHomeServer for Case Creation");

                var phoneHomeServerCaseRequest = new RecommendationDto
                {
                    FilteredAlerts = alerts,
                    BatchId = alerts.FirstOrDefault()?.BatchId,
                    FusId = alerts.FirstOrDefault()?.FusId,
                    RegistrationId = registrationId,
                    Device = CentralDataStore.GetDeviceDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult()
                };
                // The device type from the store is overwritten with "UNKN" on every request,
                // whatever was detected.
                phoneHomeServerCaseRequest.Device.Type = DeviceType;
                phoneHomeServerCaseRequest.AccessToken = accessToken;
                var techDirectUserResponse = MyAccount.GetTechDirectUserResponseAsync(accessToken).ConfigureAwait(false).GetAwaiter().GetResult();
                // A null TechDirect response is treated as not a TechDirect user.
                phoneHomeServerCaseRequest.IsTdAccount = (techDirectUserResponse != null && techDirectUserResponse.IsTechDirectUser) ? true : false;

                phoneHomeServerCaseRequest.PolicyVersion = CentralDataStore.GetAppSettingsValueAsync(EAppSetting.PolicyVersion)
                                                .ConfigureAwait(false).GetAwaiter().GetResult();

                // When a contact is required, callers have already ensured that element 0 exists
                // and is not null. The language fix changes the stored contact object passed in.
                if (_apiHelper.IsContactRequiredForCase() && string.IsNullOrEmpty(contactDetails[0].PreferedLanguage))
                {
                    var preferedLanguage = CentralDataStore.GetAppSettingsValueAsync(EAppSetting.ProductLanguage).ConfigureAwait(false)
                                                                                    .GetAwaiter().GetResult();
                    // A product language such as "en-US" is cut to its first part, "en". When the
                    // setting is empty, "en" is used.
                    contactDetails[0].PreferedLanguage = string.IsNullOrEmpty(preferedLanguage) ? "en" : preferedLanguage.Split('-')[0];
                }

                var phoneHomeServerDto = new PhoneHomeServerDto();

                if (_apiHelper.IsContactRequiredForCase())
                {
                    phoneHomeServerDto.PrimaryContact = contactDetails[0];
                    // When only one contact exists, an empty CustomerContact is sent as the
                    // secondary contact instead of null.
                    phoneHomeServerDto.SecondaryContact = contactDetails.Count > 1 ? contactDetails[1] : new CustomerContact();
                }

                var caseDetails = _apiHelper.CreateCase(phoneHomeServerDto, phoneHomeServerCaseRequest);

                //response is valid only if not null and not empty and not erroneous data returned from server
                if (_alertProcessor.IsValidCaseCreationResponse(caseDetails))
                {
                    ProcessValidCaseCreationResponse(caseDetails, phoneHomeServerCaseRequest.FilteredAlerts, isManualAlert);
                    return caseDetails;
                }

                //Enqueue filtered alerts for next transmission only if its not manual case creation
                if (!isManualAlert)
                {
                    // Select is lazy, so CaseCreationFailed is stamped only when the save call
                    // enumerates the sequence. The FirstOrDefault for the batch id enumerates it
                    // as well.
                    phoneHomeServerCaseRequest.FilteredAlerts = phoneHomeServerCaseRequest.FilteredAlerts.Select(a => { a.AlertStatus = EAlertStatus.CaseCreationFailed; return a; });

                    _logger.Debug("Enqueued the Alerts as Case Creation has failed.");
                    // The third argument is true on this path and false after a successful
                    // creation. Together with the CaseCreationFailed status, this keeps the alerts
                    // for the next transmission.
                    CentralDataStore.SaveAlertDetailsAsync(phoneHomeServerCaseRequest.FilteredAlerts, phoneHomeServerCaseRequest.FilteredAlerts?.FirstOrDefault()?.BatchId, true,false)
                            .ConfigureAwait(false).GetAwaiter().GetResult();
                }

                return new List<CaseDetails>()
                { new CaseDetails() { CaseId = string.Empty, ErrorDescription = (EAlertStatus.CaseCreationFailed).ToString() } };
            }
            catch (Exception ex)
            {
                _logger.Error($"Error ocurred during case creation: {ex.Message}");
            }
            return new List<CaseDetails>();
        }

        /// <summary>
        /// Process valid case creation response from PhoneHome server
        /// </summary>
        /// <param name="caseDetails">List of CaseDetails after CreateCase</param>
        /// <param name="alertDetails">List of alerts which needs to processing</param>
        ///  <param name="isManualAlert">True when manual alert is being created, False if not.</param>
        private void ProcessValidCaseCreationResponse(IEnumerable<CaseDetails> caseDetails, IEnumerable<AlertDetails> alertDetails, bool isManualAlert)
        {
            //Case Creation Success, we need to Delete Unreachable Device Notification
            NotificationManager.DeleteNotificationAsync(ENotificationName.HeartbeatNotification,"")
                .ConfigureAwait(false).GetAwaiter().GetResult();

            CentralDataStore.SaveCaseDetailsAsync(caseDetails.ToList()).ConfigureAwait(false).GetAwaiter().GetResult();

            // Select is lazy, so the status, enqueue flag and case id are set only when the save
            // call enumerates the sequence, and again on each enumeration. Every alert gets the
            // first returned case id, even if the server returned several cases.
            alertDetails = alertDetails.Select(a => { a.AlertStatus = EAlertStatus.CaseCreated; a.IsEnqueued = false; a.CaseId = caseDetails?.FirstOrDefault()?.CaseId; return a; });

            CentralDataStore.SaveAlertDetailsAsync(alertDetails, alertDetails?.FirstOrDefault()?.BatchId, false,isManualAlert, true)
                .ConfigureAwait(false).GetAwaiter().GetResult();

            // First() is safe here only because the response was validated as non-empty before
            // this method is called.
            _logger.Info($"Case {caseDetails.First().CaseId} with Title {caseDetails.First().Title} and ServiceTag {caseDetails.First().ServiceTag} - created successfully.");
        }
    }
}
