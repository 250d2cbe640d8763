/*
 * Requests support recommendations for a set of alerts from a remote REST service, sending one
 * POST per alert, and writes the answers back onto the caller's AlertDetails objects.
 * GetRecommendation checks the endpoint domain and builds API-key and bearer headers. It can add a
 * TPM signature over the whole alert list, then turns each alert into a DTO, adding logged-user
 * and MAC properties along the way. ToAlertType matches each response back onto the alerts and
 * fills their AlertRecommendations. A TPM error code from the REST client stops the loop, and
 * TpmErrorResponse turns it into a ResponseDetails, which may re-register the TPM and upload debug
 * logs. Helper plugins are fetched through the plugin resolver on every access, while install
 * details are loaded once and cached.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torritix.SupportAssist.Client.AgentContracts;
using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.Logger;
using Torritix.SupportAssist.Client.RestFramework;
using Torritix.SupportAssist.Client.SecurityHelper;
using Torritix.SupportAssist.Client.ServiceRegistry;
using Torritix.SupportAssist.Client.Utilities;
using Torritix.SupportAssist.Client.WebServiceInfrastructure;
using Microsoft.Extensions.DependencyInjection;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.SupportAssistTechDirectService
{
    /// <summary>
    /// Implementation of the IRecommendation interface which vends the methods to interact with the Automation services
    /// hosted by Support Assist Tech Direct.
    /// </summary>
    public class RecommendationService : IRecommendation
    {
        /// <summary>
        /// Variable to hold the recommendation service url
        /// </summary>
        private readonly string _recommendationServicesRest;

        /// <summary>
        /// DateTime format for casting from system DateTime to string.
        /// </summary>
        private const string DateTimeFormat = "yyyy-MM-ddTHH:mm:sszzzz";

        /// <summary>
        /// REST client to access the target REST web services
        /// </summary>
        private readonly IRestClient _restClient;

        /// <summary>
        /// Used to validate the RestApi before sharing the data 
        /// </summary>
        private readonly ICertificateUtility _certificateUtility;
        /// <summary>
        /// Used to get EAPI key from cache
        /// </summary>
        private readonly IEApiKeyProvider _eApiKeyProvider;

        /// <summary>
        /// install details of supportassist.
        /// </summary>
        private InstallDetails installDetails { get; set; }


        /// <summary>
        /// Set once in the constructor; every plugin property below asks it again for an instance
        /// on each access.
        /// </summary>
        private IPluginResolver _pluginResolver
        {
            get;
            set;
        }

        private static readonly ILogger Logger = LogManager.GetLogger(typeof(RecommendationService));
        /// <summary>
        /// Loaded on first read by blocking on the central data store, then cached in the backing
        /// field. A null result is not cached, so the next read asks again.
        /// </summary>
        private InstallDetails InstallDetails
        {
            get
            {
                if (installDetails == null)
                {
                    installDetails = CentralDataStore.GetInstallDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                }
                return installDetails;
            }
        }

        /// <summary>
        /// File Upload to get/upload TPM Failure debug logs
        /// </summary>
        private IFileUpload FileUpload
        {
            get
            {
                // The "as" cast yields null when the resolver returns nothing or another type;
                // TpmErrorResponse guards this with a null-conditional call.
                IFileUpload plugin = _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(IFileUpload)) as IFileUpload;
                return plugin;
            }
        }

        /// <summary>
        /// Resolved anew on each access; GetRecommendation reads it twice per call, once for device
        /// details and once for the sub-client type.
        /// </summary>
        public ICentralDataStore CentralDataStore
        {
            get
            {
                ICentralDataStore plugin = _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(ICentralDataStore)) as ICentralDataStore;
                return plugin;
            }
        }

        public ITpmHelper TpmHelper
        {
            get
            {
                ITpmHelper plugin = _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(ITpmHelper)) as ITpmHelper;
                return plugin;
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public RecommendationService(IPluginResolver pluginResolver)
        {
            // Must be stored before anything reads CentralDataStore, TpmHelper or FileUpload,
            // which all go through the resolver.
            _pluginResolver = pluginResolver;
            IAlertProcessor alertProcessor = AlertManagement.DependencyContainer.GetService<IAlertProcessor>();
            // Base URL is read once at construction from the alert processor's
            // "SATDAlertsCaseCreationUrl" setting; GetRecommendation appends "/recommendations" to
            // it.
            this._recommendationServicesRest  = alertProcessor.GetServerUrl("SATDAlertsCaseCreationUrl");
            _restClient = AlertManagement.DependencyContainer.GetService<IRestClient>();
            _eApiKeyProvider = AlertManagement.DependencyContainer.GetService<IEApiKeyProvider>();
            _certificateUtility = AlertManagement.DependencyContainer.GetService<ICertificateUtility>();
            this._utility = AlertManagement.DependencyContainer.GetService<IAlertUtility>();
        }



        /// <summary>
        /// Method to get recommendation
        /// </summary>
        /// <param name="alertRequest">Alert request</param>
        /// <param name="alerts">alerts triggered</param>
        /// <param name="response">data from response client message</param>
        /// <returns>filteredAlerts</returns>
        public IEnumerable<AlertDetails> GetRecommendation(AlertRequest alertRequest, IEnumerable<AlertDetails> alerts, out ResponseDetails response)
        {
            // Only the success path and the TPM error path assign response. When the domain check
            // fails or an exception is caught, the caller gets a list with no ResponseDetails, so
            // response stays null.
            response = null;
            // Filled by the REST client through the ref parameter; a non-empty value is read as a
            // numeric TPM error code.
            string tpmResult = string.Empty;
            List<AlertDetails> filteredAlert = new List<AlertDetails>();
            try
            {
                Logger.Info($">> {nameof(GetRecommendation)}");

                var isAnonymousUpload = alertRequest.IsAnonymousUpload;
                string requestUrl = _recommendationServicesRest + "/recommendations";

                // Checked before any header or token is built; on failure nothing is sent and an
                // empty list comes back.
                if (!_certificateUtility.ValidateDomain(requestUrl))
                {
                    Logger.Error("Invalid Domain");
                    return filteredAlert;
                }

                // Anonymous uploads still send an Authorization header, but as "Bearer " with no
                // token after it.
                if (isAnonymousUpload)
                    alertRequest.JWTToken = string.Empty;

                // Reading the property here also fills the installDetails backing field, which the
                // custom header block below reads directly, so this read must come first.
                var build = InstallDetails.Build; ;
                Dictionary<string, string> headerParams = new Dictionary<string, string>
                {
                    { "apikey", _eApiKeyProvider.GetSatdGatewayApiKey(build) },
                    {"Authorization", "Bearer " + alertRequest.JWTToken}
                };

                // Get TPM payload and Signed Data.
                if (TpmHelper.CheckTpmStatusAsync(false).GetAsyncResult().Item1)
                {
                    // The same string is both signed and sent as the TimeStamp header, so both
                    // must come from this one variable.
                    string currentTimeStamp = DateTime.Now.ToUnixTimeStamp().ToString();
                    string signedData = GetTpmSignedDataForRecommendation(currentTimeStamp, alerts, alertRequest.DeviceDetails.ServiceTag);
                    // When signing fails or returns nothing, the request is still sent, just
                    // without the TimeStamp and SignedTag headers.
                    if (!string.IsNullOrEmpty(signedData))
                    {
                        headerParams.Add("TimeStamp", currentTimeStamp);
                        headerParams.Add("SignedTag", signedData);
                        Logger.Info(@"GetRecommendation request succesfully signed with Tpm");
                    }
                }

                // Converting also changes each caller's AlertDetails: it sets
                // IsScheduledOrMonitoredAlert and adds LOGGED_USER and MAC_ADDRESS properties.
                var alertDTOs = ToAlertDtos(alerts, alertRequest.DeviceDetails, alertRequest.FusId);
                // DeviceID takes the service tag from the central data store, which may be null,
                // not the one carried in the request.
                var serviceTag = CentralDataStore.GetDeviceDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult()?.ServiceTag;
                // Collect header info. 
                EProjectType eProjectType = CentralDataStore.GetSubClientTypeAsync().GetAsyncResult();
                Dictionary<string, string> customHeaderInformation = new Dictionary<string, string>
                {
        { "ClientVersion", installDetails.Version },
        { "SubClientType", eProjectType.ToString() },
        { "DeviceID", serviceTag }
    };

                // One POST per alert. All posts share the same headers and the signature computed
                // over the whole alert list.
                foreach (var alertItem in alertDTOs)
                {
                    AlertDto recommendationRequest = GetRecommendationRequestDTO(alertRequest.TenatiD, alertItem, alertRequest.FusId);
                    AlertResponseDto recommendationResponse = _restClient.PerformAction<AlertDto, AlertResponseDto>(EHttpRestVerb.POST, requestUrl, headerParams, recommendationRequest, customHeaderInformation, ref tpmResult);
                    // Check for the TPM error code and return the response.
                    if (!string.IsNullOrEmpty(tpmResult))
                    {
                        Logger.Info(@"Getting Null response from server for Recommendation List");
                        response = TpmErrorResponse(tpmResult);
                        return new List<AlertDetails>();
                    }

                    // Each response is matched back onto the full alert list, so one alert may
                    // receive recommendations set by a later response; each alert is listed once.
                    filteredAlert.AddRange(ToAlertType(recommendationResponse, alerts, alertRequest.FusId).Except(filteredAlert).ToList());
                }

                // Reached only when no POST reported a TPM error. A null server response is not
                // treated as a failure; it simply adds no alerts.
                response = new ResponseDetails() { Code = (int)ERecommendationResponseStatus.Success, Message = "" };
                Logger.Debug($"<< {nameof(GetRecommendation)}");
                return filteredAlert;
            }
            catch (Exception ex)
            {
                // Any exception ends here, including a non-numeric code in TpmErrorResponse. The
                // alerts gathered so far are returned and response is still null, since it is set
                // only after the loop.
                Logger.Error("Unexpected exception occurred during GetRecommendation in RecommendationService : " + ex.Message);
                return filteredAlert;
            }
        }


        /// <summary>
        /// Method will recreate response from TpmError code
        /// </summary>
        /// <param name="errorCode">error code to check</param>
        /// <returns></returns>
        private ResponseDetails TpmErrorResponse(string errorCode)
        {
            // Null or empty means no code. GetRecommendation passes only non-empty values, so the
            // Bad Request branch serves direct empty input.
            if (!string.IsNullOrEmpty(errorCode))
            {
                // Convert.ToInt32 throws on a non-numeric string, and the exception reaches the
                // caller. Sign and encrypt failures re-register first, then fall through to the
                // log upload, since IsTpmErrorCode includes both.
                if (Convert.ToInt32(errorCode) == (int)ETPMErrorCode.SignErrorCode || Convert.ToInt32(errorCode) == (int)ETPMErrorCode.EncryptErrorCode)
                {
                    Logger.Error("SignVerification Or Encryption failed during alert operation, calling Tpm Reregister");
                    TpmHelper?.ReRegisterAsync().GetAsyncResult();
                }

                // Upload TPM failure debug logs to Server
                if (IsTpmErrorCode(Convert.ToInt32(errorCode)))
                    FileUpload?.UploadTpmFailureDebugLogsAsync().ConfigureAwait(false).GetAwaiter().GetResult();

                // The numeric code is passed on as the response code, so the caller can tell which
                // failure occurred.
                return new ResponseDetails() { Code = Convert.ToInt32(errorCode), Message = "Error" };
            }
            return new ResponseDetails() { Code = (int)EHttpResponseCode.ERROR_BAD_REQUEST, Message = "Bad Request." };
        }

        /// <summary>
        /// Five codes count as TPM failures that warrant a log upload. Any other non-empty code is
        /// still returned as the response code but uploads nothing.
        /// </summary>
        private static bool IsTpmErrorCode(int code) => code == (int)ETPMErrorCode.ValidatorNotFoundErrorCode ||
                                                        code == (int)ETPMErrorCode.UnableToGetCertForDecryption ||
                                                        code == (int)ETPMErrorCode.InitModuleFailed ||
                                                        code == (int)ETPMErrorCode.EncryptErrorCode ||
                                                        code == (int)ETPMErrorCode.SignErrorCode;

        /// <summary>
        /// Method to creates the signed data from the TPM.
        /// </summary>
        /// <param name="timeStamp">Time for signing.</param>
        /// <param name="alerts">Alert lists</param>
        /// <param name="serviceTag">ServiceTag.</param>
        /// <returns>Signed data.</returns>
        private string GetTpmSignedDataForRecommendation(string timeStamp, IEnumerable<AlertDetails> alerts, string serviceTag)
        {
            try
            {
                // Collect Signature data.
                const string nullText = "null";
                // Each alert contributes three entries (event id, trap id and source), with "null"
                // written in place of empty ids.
                List<string> listOfEventIds = new List<string>();
                foreach (var alert in alerts)
                {
                    string eventId = (string.IsNullOrEmpty(alert.EventId) ? nullText : alert.EventId);
                    listOfEventIds.Add(eventId);
                    string trapId = (string.IsNullOrEmpty(alert.TrapId) ? nullText : alert.TrapId);
                    listOfEventIds.Add(trapId);
                    string eventSource = alert.EventSource.ToString() ?? nullText;
                    listOfEventIds.Add(eventSource);
                }

                // Sorting makes the signed string independent of alert order; List.Sort with no
                // comparer uses the current culture's comparison. Example: timestamp T, service
                // tag ABC and one alert with event id 5, no trap id and source System give
                // T:ABC:5:null:System.
                listOfEventIds.Sort();

                // Combine all the event ids.
                string events = string.Join(":", listOfEventIds);

                // Form the data for signing.
                string data = $"{timeStamp}:{serviceTag}:{events}";
                Logger.Debug("Data formed for signing: " + data);

                // Blocks on the TPM helper. Any exception yields null, which GetRecommendation
                // treats as an unsigned request.
                return TpmHelper.GetSignedDataAsync(data).GetAsyncResult();
            }
            catch (Exception ex)
            {
                Logger.Error("Error occured while getting sign data from Tpm: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Method to convert AlertDetails into AlertDto
        /// </summary>
        /// <param name="alerts">Alert</param>
        /// <param name="deviceDetails">Device details</param>
        /// <returns>AlertDto</returns>
        private AlertDto[] ToAlertDtos(IEnumerable<AlertDetails> alerts, DeviceDetails deviceDetails, string fusId)
        {
            // ToArray forces the projection now, so the changes ToAlertDto makes to each alert
            // happen once, before the loop posts anything.
            return alerts.Select(alert => ToAlertDto(alert, deviceDetails, fusId)).ToArray();
        }

        private AlertDto ToAlertDto(AlertDetails alert, DeviceDetails deviceDetails, string fusId)
        {
            var alertDto = new AlertDto();
            // Schedule and Monitor sources always count as scheduled, while a System source counts
            // only when its scan source is Schedule. The flag is written onto the caller's alert,
            // only ever set to true here, and decides AlertType below.
            if (alert.EventSource == EEventSource.Schedule || alert.EventSource == EEventSource.Monitor)
            {
                alert.IsScheduledOrMonitoredAlert = true;
            }
            else if (alert.EventSource == EEventSource.System)
            {
                if (!string.IsNullOrEmpty(alert.ScanSource.ToString()))
                {
                    //This property is set when a event is generted for schedule scan at Uefi(SPSR)
                    //we should check the value to identify the schedule scan events.
                    if (alert.ScanSource == EScanSource.Schedule)
                    {
                        alert.IsScheduledOrMonitoredAlert = true;
                    }
                }
            }
            alert = GetAlertProperties(alert, deviceDetails);
            if (alert != null)
            {
                // Timestamp formats the alert's Unix time with an offset and then deletes the last
                // colon, so an offset written as +05:30 becomes +0530. RequestTechnician is true
                // only when the nullable flag holds true, and null counts as false. FileToken
                // falls back to the request's FusId when the alert has none.
                return new AlertDto()
                {
                    TrapId = alert.TrapId,
                    EventId = alert.EventId,
                    EventSource = alert.EventSource.ToString(),
                    RequestTechnician = alert.RequestTechnician.HasValue && (bool)alert.RequestTechnician ? (bool)alert.RequestTechnician : false,
                    ServiceTag = string.IsNullOrEmpty(deviceDetails.ServiceTag) ? string.Empty : deviceDetails.ServiceTag,
                    PartSerialNo = alert.EPpid,
                    Code = alert.EpsaValidationCode,
                    FileToken = string.IsNullOrEmpty(alert.FusId) ? fusId : alert.FusId,
                    Timestamp = alert.AlertTimeStamp.ConvertToSystemDateTimeFromUnixTimeStamp().ToString(DateTimeFormat, CultureInfo.InvariantCulture).Remove(alert.AlertTimeStamp.ConvertToSystemDateTimeFromUnixTimeStamp().ToString(DateTimeFormat, CultureInfo.InvariantCulture).LastIndexOf(':'), 1),
                    AlertType = alert.IsScheduledOrMonitoredAlert ? "SCHEDULED" : "ON_DEMAND",
                    AgentSource = "COMMERCIAL",
                    Notes = string.Empty,
                    CaseSeverity = alert.CaseSeverity.ToString(),
                    Severity = alert.Severity.ToString(),
                    Message = alert.AlertMessage,
                    Properties = GetProperties(alert),
                    Client = new ClientDetails
                    {
                        ClientType = AlertManagementConstants.ClientType,
                        SubClientType = ClientSubType.Agent.ToString(),
                        EmailOptIn = true
                    },
                    RecommendationId = GetRecommendationId(alert.AlertRecommendations)
                };
            }
            return alertDto;
        }

        private static string GetRecommendationId(AlertRecommendations recommendations)
        {
            // Returns an empty string, never null, when there is no recommendation object or it
            // has no id.
            return recommendations != null && recommendations.RecommendationId != null ? recommendations.RecommendationId : string.Empty;
        }

        private AlertDetails GetAlertProperties(AlertDetails alert, DeviceDetails deviceDetails)
        {

            // Each key is checked before Add, so an alert converted more than once keeps the value
            // it got first.
            if (!alert.Properties.Any(x => x.Key == "LOGGED_USER"))
            {
                // When IdentificationInformation is "FALSE" in any letter case, the DeviceName
                // placeholder replaces the real user name. A blank name from the utility also
                // falls back to the placeholder.
                string loggedInUser = deviceDetails.IdentificationInformation != null && deviceDetails.IdentificationInformation.Equals("FALSE", StringComparison.OrdinalIgnoreCase) ? DeviceName : _utility.GetUserName();
                if (string.IsNullOrWhiteSpace(loggedInUser))
                {
                    loggedInUser = DeviceName;
                }
                alert.Properties.Add("LOGGED_USER", loggedInUser);
            }

            // MAC_ADDRESS is added only when the device reports a MAC; with identification set to
            // "FALSE" the placeholder goes in its place.
            if (!string.IsNullOrEmpty(deviceDetails.MacAddress))
            {
                if (!alert.Properties.Any(x => x.Key == "MAC_ADDRESS"))
                {
                    string macAddress = deviceDetails.IdentificationInformation != null && deviceDetails.IdentificationInformation.ToUpper().Equals("FALSE") ? DeviceName : deviceDetails.MacAddress;
                    alert.Properties.Add("MAC_ADDRESS", macAddress);
                }
            }

            return alert;
        }
        /// <summary>
        /// Method to set properties to get recommendation
        /// </summary>
        /// <param name="tenantId">tenant Id</param>
        /// <param name="alertDto">Alert Dto</param>
        /// <returns>AlertDto</returns>
        private static AlertDto GetRecommendationRequestDTO(string tenantId, AlertDto alertDto, string fusId)
        {
            // Copies the per-alert DTO and adds the tenant id as Client.Id. FileToken again falls
            // back to fusId when empty.
            return new AlertDto
            {
                TrapId = alertDto.TrapId,
                EventId = alertDto.EventId,
                EventSource = alertDto.EventSource,
                RequestTechnician = alertDto.RequestTechnician,
                ServiceTag = alertDto.ServiceTag,
                PartSerialNo = alertDto.PartSerialNo,
                Code = alertDto.Code,
                FileToken = string.IsNullOrEmpty(alertDto.FileToken) ? fusId : alertDto.FileToken,
                Timestamp = alertDto.Timestamp,
                AlertType = alertDto.AlertType,
                AgentSource = "COMMERCIAL",
                Notes = string.Empty,
                CaseSeverity = alertDto.CaseSeverity,
                Severity = alertDto.Severity,
                Message = alertDto.Message,
                Properties = alertDto.Properties,
                Client = new ClientDetails
                {
                    Id = tenantId,
                    ClientType = AlertManagementConstants.ClientType,
                    SubClientType = ClientSubType.Agent.ToString(),
                    EmailOptIn = true
                },
            };
        }

        private static IEnumerable<AlertDetails> ToAlertType(AlertResponseDto response, IEnumerable<AlertDetails> filteredAlerts, string fusId)
        {
            if (response == null)
            {
                return new List<AlertDetails>();
            }

            // Each alert that IsValidAlert matches against the response's source, event id and
            // trap id gets a new AlertRecommendations. This overwrites any set by an earlier
            // response in the same run.
            foreach (var alert in filteredAlerts.Where(filteredAlert => filteredAlert.EventSource.ToString().IsValidAlert(filteredAlert.EventId, filteredAlert.TrapId, response.EventSource, response.EventId, response.TrapId)))
            {
                alert.AlertRecommendations = new AlertRecommendations
                {
                    RecommendationId = response.RecommendationId,
                    RecommendationCode = response.Resolution?.Code,
                    RecommendationMessage = response.Resolution?.Message,
                    RecommendationStatus = EnumUtility<ERecommendationStatus>.Parse(Convert.ToString(response.RecommendationStatus)),
                    ODEDiagnosticId = response.AdditionalRecomInfo?.DiagnosticId,
                };
                // Replaceable unit and both service types are filled only for Recommended status;
                // other statuses leave them at their defaults.
                if (alert.AlertRecommendations.RecommendationStatus == ERecommendationStatus.Recommended)
                {
                    alert.AlertRecommendations.ReplacebleUnit = EnumUtility<EReplacebleUnitType>.Parse(Convert.ToString(response.AdditionalRecomInfo?.ReplacebleUnitType));
                    alert.AlertRecommendations.RecommendedServiceType = EnumUtility<EAlertServiceType>.Parse(GetServiceType(response.AdditionalRecomInfo?.RecommendedServiceType));
                    alert.AlertRecommendations.ServiceType = EnumUtility<EAlertServiceType>.Parse(GetServiceType(response.AdditionalRecomInfo?.ServiceType));
                }

                // Only fills an empty FusId, so an id the alert already carries is kept.
                if (string.IsNullOrEmpty(alert.FusId))
                {
                    alert.FusId = fusId;
                }
            }
            // The whole input list is returned, whether each alert matched or not;
            // GetRecommendation uses Except to keep each alert from being added twice.
            return filteredAlerts;
        }

        private static string GetServiceType(string serviceType)
        {
            // Maps service type labels from the response to enum member names, so "Parts and
            // Labor" becomes "PartsAndLabor". Unrecognised values, null included, pass through
            // unchanged to EnumUtility.Parse.
            switch (serviceType)
            {
                case "Parts Only":
                    return EAlertServiceType.PartsOnly.ToString();
                case "Parts and Labor":
                    return EAlertServiceType.PartsAndLabor.ToString();
                case "Mail-In":
                    return EAlertServiceType.MailIn.ToString();
                case "Carry-In":
                    return EAlertServiceType.CarryIn.ToString();
                case "Collect and Return":
                    return EAlertServiceType.CollectAndReturn.ToString();
                case "Labor Only":
                    return EAlertServiceType.LaborOnly.ToString();
                case "Return To Base":
                    return EAlertServiceType.ReturnToBase.ToString();
                default:
                    return serviceType;
            }
        }


        /// <summary>
        /// Supplies the logged-in user name in GetAlertProperties; resolved from the dependency
        /// container in the constructor.
        /// </summary>
        private readonly IAlertUtility _utility;

        /// <summary>
        /// Placeholder written in place of the user name and MAC address when identification is
        /// "FALSE" or no user name is found.
        /// </summary>
        private static readonly string DeviceName = "TOKEN";
        private static List<NameValuePair> GetProperties(AlertDetails alert)
        {
            var result = new List<NameValuePair>();
            // A null alert or an empty Properties collection gives an empty list, never null, so
            // the DTO always carries a list.
            if (alert?.Properties == null || alert?.Properties.Count <= 0)
            {
                return result;
            }
            foreach (var item in alert.Properties)
            {
                // Pairs are copied in the order the Properties collection enumerates them.
                result.Add(new NameValuePair() { Name = item.Key, Value = item.Value });
            }
            return result;
        }

    }
}
