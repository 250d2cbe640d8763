/*
 * Turns a batch of alerts into support cases by posting one request per alert to a case-creation
 * endpoint and collecting the accepted replies as CaseDetails. CreateCase drives the work: it
 * checks the endpoint domain, builds headers and query parameters once for the batch, and may sign
 * the batch through the TPM helper. Then, for each alert, it builds an AlertDto with
 * GetCaseCreationDto and GetProperties, posts it, decrypts the returned case id with
 * DecryptCaseIdWithTpm, and keeps the reply only if CaseResponse accepts it. Install details are
 * fetched once and cached in a field, while the plugin-backed helpers are resolved again on each
 * access. The remaining classes are the request and response payloads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using Torritix.SupportAssist.Client.AgentContracts;
using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.Logger;
using Torritix.SupportAssist.Client.Plugin.AlertManagement.PhoneHomeServer;
using Torritix.SupportAssist.Client.RestFramework;
using Torritix.SupportAssist.Client.SecurityHelper;
using Torritix.SupportAssist.Client.ServiceRegistry;
using Torritix.SupportAssist.Client.Utilities;
using Torritix.SupportAssist.Client.WebServiceInfrastructure;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.SupportAssistTechDirectService
{
    public class CaseCreationService : ICaseCreation
    {
        /// <summary>
        /// Base URL read once in the constructor; CreateCase appends "/alerts" to it on every call.
        /// </summary>
        private readonly string _serverCaseCreation;

        private static readonly ILogger Logger = LogManager.GetLogger(typeof(CaseCreationService));

        /// <summary>
        /// The zone part yields an offset with a colon, such as +05:30; GetCaseCreationDto strips
        /// that last colon, so the payload carries +0530.
        /// </summary>
        private const string DateTimeFormat = "yyyy-MM-ddTHH:mm:sszzzz";
        /// <summary>
        /// GetProperties puts this in place of the logged-on user name and MAC address when the
        /// device opts out of identification, and also uses it for a blank user name.
        /// </summary>
        private static readonly string DeviceName = "TOKEN";
        /// <summary>
        /// Turns the install build string into the gateway key sent in the "apikey" header.
        /// </summary>
        private readonly IEApiKeyProvider _eApiKeyProvider;

        private readonly IRestClient _restClient;

        private readonly ICertificateUtility _certificateUtility;

        /// <summary>
        /// Cache behind InstallDetails; it stays null until first read, and a null result from the
        /// store is fetched again on the next read.
        /// </summary>
        private InstallDetails installDetails;
        /// <summary>
        /// Blocks on the async store call the first time it is read. CreateCase reads Build through
        /// this property before it builds the query parameters, which read the cached field
        /// directly for Version, so that order keeps Version filled.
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
        /// Backs the plugin properties below; each one asks the resolver again on every access and
        /// yields null when the plugin returned does not implement the requested interface.
        /// </summary>
        private IPluginResolver _pluginResolver { get; set; }
        public ICentralDataStore CentralDataStore => _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(ICentralDataStore)) as ICentralDataStore;
        private IFileUpload FileUpload => _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(IFileUpload)) as IFileUpload;
        private ITpmHelper TpmHelper => _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(ITpmHelper)) as ITpmHelper;


        /// <summary>
        /// Supplies the logged-on user name for the LOGGED_USER property.
        /// </summary>
        private readonly IAlertUtility _utility;

        /// <summary>
        /// Decrypts the case id in SecureData with the symmetric key that the TPM helper recovers
        /// from AccessKey.
        /// </summary>
        private readonly IAesGcmEncryptionDecryption _aesEncryptDecrypt;

        /// <summary>
        /// Only the server URL is taken from alertProcessor, and the processor itself is not kept,
        /// so the URL is fixed for the life of the instance.
        /// </summary>
        public CaseCreationService(IPluginResolver pluginResolver, IAlertProcessor alertProcessor, IEApiKeyProvider eApiKeyProvider, IRestClient restClient, ICertificateUtility certificateUtility, IAlertUtility alertUtility, IAesGcmEncryptionDecryption aesGcmEncryptionDecryption)
        {
            _pluginResolver = pluginResolver;
            _serverCaseCreation = alertProcessor.GetServerUrl("SATDAlertsCaseCreationUrl");
            _eApiKeyProvider = eApiKeyProvider;
            _restClient = restClient;
            _certificateUtility = certificateUtility;
            _utility = alertUtility;
            _aesEncryptDecrypt = aesGcmEncryptionDecryption;
        }


        /// <summary>
        /// Create case for the given alerts
        /// </summary>
        /// <param name="caseRequestDto"></param>
        /// <param name="alerts"></param>
        /// <returns></returns>
        public IEnumerable<CaseDetails> CreateCase(CaseRequestDto caseRequestDto, IEnumerable<AlertDetails> alerts, bool isAnonymousUpload = false)
        {
            // Receives the error text from each POST by ref; DecryptCaseIdWithTpm parses it as a
            // number when the reply lacks encrypted data.
            string error = string.Empty;
            List<CaseDetails> caseResult = new List<CaseDetails>();
            try
            {
                Logger.Info("CaseCreationService-CreateCase");

                string caseCreationUrl = _serverCaseCreation + "/alerts";
                // No request is sent unless the certificate utility accepts the domain; otherwise
                // the caller gets an empty result.
                if (!_certificateUtility.ValidateDomain(caseCreationUrl))
                {
                    Logger.Error("Invalid Domain");
                    return caseResult;
                }

                // Reading Build here also fills the cached installDetails field that the
                // ClientVersion parameter reads a few lines below.
                string accessSecret = InstallDetails.Build;

                string eventTimeStamp = null;
                // The DeviceID query value comes from the central store, while signing uses the
                // service tag on caseRequestDto.DeviceDetails, so the two come from different
                // sources.
                string serviceTag = this.CentralDataStore.GetDeviceDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult()?.ServiceTag;
                EProjectType clientType = this.CentralDataStore.GetSubClientTypeAsync().GetAsyncResult();
                // Parameters for case creation
                Dictionary<string, string> parameters = new Dictionary<string, string>
                {
                    { "ClientVersion", installDetails?.Version },
                    { "SubClientType", clientType.ToString() },
                    { "DeviceID", serviceTag }
                };

                // Headers are built once and reused for every alert in the loop, so one signature
                // covers the whole batch.
                Dictionary<string, string> headers = new Dictionary<string, string>
                {
                    { "apikey", _eApiKeyProvider.GetSatdGatewayApiKey(accessSecret) },
                    { "Authorization",  $"Bearer {caseRequestDto.JWTToken}" }
                };

                //Sign the Data with Tpm if Tpm is present and healthy
                if (TpmHelper.CheckTpmStatusAsync(false).GetAsyncResult().Item1)
                {
                    // The same string is sent as the TimeStamp header and placed at the start of
                    // the signed text, so both must come from this one value.
                    eventTimeStamp = DateTime.Now.ToUnixTimeStamp().ToString();
                    //Generate the SignedTag for CaseCreation
                    string signedTag = GetTpmSignedDataForCase(eventTimeStamp, alerts, caseRequestDto.DeviceDetails.ServiceTag);
                    // GetTpmSignedDataForCase returns null on any exception; the batch is then
                    // sent unsigned rather than dropped.
                    if (!string.IsNullOrEmpty(signedTag))
                    {
                        headers.Add("TimeStamp", eventTimeStamp);
                        headers.Add("SignedTag", signedTag);
                        Logger.Info("Create case request is succesfully signed with Tpm");
                    }
                   
                }

                // The client identity depends only on the request, so it is built once outside the
                // loop.
                ClientDto client = GetClientDto(caseRequestDto);
                foreach (AlertDetails alert in alerts)
                {
                    // This must run before GetCaseCreationDto, which reads the flag to choose
                    // SCHEDULED or ON_DEMAND as the alert type.
                    alert.IsScheduledOrMonitoredAlert = ScheduledOrMonitoredAlert(alert);
                    AlertDto alertDto = GetCaseCreationDto(client, caseRequestDto, alert);
                    // One POST per alert. A null reply is possible and passes through the decrypt
                    // step and the CaseResponse check that follow.
                    CaseCreationResponseDto caseResponse = this._restClient.PerformAction<AlertDto, CaseCreationResponseDto>
                        (EHttpRestVerb.POST, caseCreationUrl, headers, alertDto, parameters, ref error);

                    //Decrypt CaseID in CreateCase response with Tpm
                    DecryptCaseIdWithTpm(caseResponse, error);
                    // Past this check ServiceRequest is non-null, which the property reads below
                    // rely on.
                    if (!CaseResponse(caseResponse))
                    {
                        Logger.Info($"Case Creation operation failed; No response or the status are not handled: [WarrantyStatus:{caseResponse?.WarrantyStatus}], [CaseStatus:{caseResponse?.CaseStatus}]");
                        continue;
                    }
                    // Prefers the decrypted id; SecureData is empty when key or data decryption
                    // failed.
                    string caseId = !string.IsNullOrEmpty(caseResponse.SecureData) ? caseResponse.SecureData : caseResponse.ServiceRequest.Id;
                    
                    // A reply accepted only through CaseStatus may have neither a request id nor a
                    // decrypted id; a unique "NoCaseId" prefix keeps the record storable.
                    if (string.IsNullOrEmpty(caseId))
                    {
                        caseId = "NoCaseId" + Guid.NewGuid().ToString();
                        Logger.Info("Updating NoCaseId in caseDetails to save the case record in ServiceNow Email Case scenario.");
                    }

                    // Null text fields from the reply become empty strings. The next statement
                    // assigns Type through a ScanResultBase cast, so the Type declared on the base
                    // class is the one set.
                    CaseDetails caseDetails = new CaseDetails
                    {
                        ServiceTag = caseResponse.ServiceTag ?? string.Empty,
                        CaseId = caseId,
                        Title = caseResponse.ServiceRequest.Title ?? string.Empty,
                        Status = caseResponse.ServiceRequest.Status ?? string.Empty,
                        SubStatus = caseResponse.ServiceRequest.SubStatus ?? string.Empty,
                        Severity = caseResponse.ServiceRequest.Severity ?? string.Empty,
                        CaseSource = caseResponse.ServiceRequest.Source ?? string.Empty,
                        CreatedOn = caseResponse.ServiceRequest.CreatedOn ?? string.Empty,
                        LastUpdatedOn = caseResponse.ServiceRequest.LastUpdatedOn ?? string.Empty,
                        IsProcessRetryRequired = caseResponse.ProcessRetryRequired
                    };
                    ((ScanResultBase)caseDetails).Type = caseResponse.ServiceRequest.Type ?? string.Empty;

                    // Only accepted replies reach the list, so its length can be smaller than the
                    // number of alerts.
                    caseResult.Add(caseDetails);
                    Logger.Info($"Case Status for Alert [TrapId: {alert.TrapId}][EventId: {alert.EventId}] is {caseDetails.Status} ");
                }

                Logger.Debug($"CreateCase({caseResult.Count})");
            }
            catch (Exception e)
            {
                // Any exception ends the loop, and alerts already processed keep their cases in
                // the result.
                Logger.Error($"Unexpected exception occurred during CreateCase : {e.Message}");
            }
            // Returned as an array; after a failure it holds the cases gathered before the
            // exception.
            return caseResult.ToArray();
        }


        /// <summary>
        /// Validate if case is successfully logged
        /// </summary>
        /// <param name="caseResponse"></param>
        /// <returns></returns>
        private static bool CaseResponse(CaseCreationResponseDto caseResponse)
        {
            // Accepts a reply that has a service request with an id. With no id, it accepts only
            // when CaseStatus equals the CaseCreated enum name, ignoring case. A null reply or a
            // missing service request is rejected.
            if (caseResponse != null && caseResponse.ServiceRequest != null)
            {
                if (!string.IsNullOrEmpty(caseResponse.ServiceRequest.Id))
                {
                    return true;
                }
                else
                {
                    return CaseStatusType.CaseCreated.ToString().Equals(caseResponse.CaseStatus, StringComparison.OrdinalIgnoreCase);
                }
            }
            return false;
        }

        /// <summary>
        /// alert is Scheduled if eventsource is LocalHardwareScan, or HealthScanResult with scansource ScheduledScan,
        /// 
        /// alert is Monitored if eventsource is HealthMonitor
        /// </summary>
        /// <param name="alert"></param>
        /// <returns>returns true if event source is not onDemandAlert</returns>
        private static bool ScheduledOrMonitoredAlert(AlertDetails alert)
        {
            // Any other source, or HealthScanResult with a different scan source, counts as
            // on-demand.
            return (alert.EventSource == EEventSource.LocalHardwareScan || alert.EventSource == EEventSource.HealthMonitor || ((alert.EventSource == EEventSource.HealthScanResult) && (alert.ScanSource == EScanSource.ScheduledScan)));
        }

        /// <summary>
        /// Case creation will fail if there is any issue in Tpm 3006 (TPMAuthenticationError), 3007(TPMSelectError), 3008(TimeOut), 3009(SignVerificationFailed), 3010(EncryptionFailed)
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private static bool IsTpmErrorCode(int code)
        {
            // Compares against five constants from AlertManagementConstants; only codes matching
            // one of them trigger the debug-log upload in DecryptCaseIdWithTpm.
            return code == AlertManagementConstants.TpmParameterMissing || code == AlertManagementConstants.TpmTimestampInvalid || code == AlertManagementConstants.TpmErrorWhileSignatureValidation || code == AlertManagementConstants.TpmInvalidRequest || code == AlertManagementConstants.TpmEncryptionFailed;
        }

        /// <summary>
        /// Decrypt the CaseID from CreateCase response
        /// </summary>
        /// <param name="caseCreationResponseModel"></param>
        /// <param name="errorCode"></param>
        private void DecryptCaseIdWithTpm(CaseCreationResponseDto caseCreationResponseModel, string errorCode)
        {
            // A null reply needs no decryption, and CaseResponse rejects it afterwards.
            if (caseCreationResponseModel == null)
            {
                return;
            }
            
            // Without both the encrypted key and the encrypted id nothing is decrypted, and the
            // method only reacts to the error code.
            if (string.IsNullOrEmpty(caseCreationResponseModel.AccessKey) || string.IsNullOrEmpty(caseCreationResponseModel.SecureData))
            {
                Logger.Error("Decryption failed in CreateCase reponse, calling Tpm Reregister");
                // The code is parsed with Convert.ToInt32; non-numeric text throws, and the
                // exception ends CreateCase through its catch.
                if (!string.IsNullOrEmpty(errorCode))
                {
                    // Re-registration runs only for the encryption-failed and invalid-request
                    // codes, while the debug-log upload below runs for the wider set checked by
                    // IsTpmErrorCode.
                    if (Convert.ToInt32(errorCode) == AlertManagementConstants.TpmEncryptionFailed || Convert.ToInt32(errorCode) == AlertManagementConstants.TpmInvalidRequest)
                    {
                        Logger.Error("SignVerification Or Encryption failed during alert operation, calling Tpm Reregister");
                        //Call Tpmreregister in case the Case creation failed with Signing OR Encryption failure
                        this.TpmHelper?.ReRegisterAsync().GetAsyncResult();
                    }

                    //Call Tpm file upload in case of the failed case creation, so that we can capture the Tpm logs and analyse.
                    if (IsTpmErrorCode(Convert.ToInt32(errorCode)))
                        FileUpload?.UploadTpmFailureDebugLogsAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                }
                return;
            }

            // The TPM helper decrypts the access key to yield the symmetric key for the AES-GCM
            // step.
            string symmetricKey = TpmHelper.GetDecryptedDataAsync(caseCreationResponseModel.AccessKey).GetAsyncResult();
            if (string.IsNullOrEmpty(symmetricKey))
            {
                Logger.Error("Failed to decrypt the symmetric key");
                // Clearing SecureData makes CreateCase fall back to ServiceRequest.Id for the case
                // id.
                caseCreationResponseModel.SecureData = string.Empty;
                return;
            }

            // An empty result here also leaves SecureData empty after the assignment below, so the
            // same fallback to ServiceRequest.Id applies.
            string caseid = _aesEncryptDecrypt.Decrypt(caseCreationResponseModel.SecureData, symmetricKey);
            if (string.IsNullOrEmpty(caseid))
            {
                Logger.Error("Failed to decrypt case id ");
            }

            // Replace caseid with decrypted caseid
            Logger.Info("Case id decryption with Tpm Success");
            caseCreationResponseModel.SecureData = caseid;
        }

        /// <summary>
        /// Pass the formed data to Tpm to sign
        /// Data-Timestamp:ServiceTag:SortedAlertRecommendationIds
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <param name="alerts"></param>
        /// <param name="deviceServiceTag"></param>
        /// <returns></returns>
        private string GetTpmSignedDataForCase(string timeStamp, IEnumerable<AlertDetails> alerts, string deviceServiceTag)
        {
            try
            {
                // Alerts without a recommendation id contribute the literal text null, so the
                // signed text has one item per alert.
                string nullRecId = "null";
                // Stays empty unless at least one alert has a recommendation id; for example, two
                // alerts without ids give T::null:null for timestamp T.
                string serviceTag = string.Empty;
                const string _alertDataSeperator = ":";
                List<string> recommendationIdUniqueCase = new List<string>();
                foreach (AlertDetails alert in alerts)
                {
                    string recommendationId = nullRecId;
                    //Use null if Recommendation id is empty.
                    if (alert != null && !String.IsNullOrEmpty(alert.AlertRecommendations.RecommendationId))
                    {
                        recommendationId = alert.AlertRecommendations.RecommendationId;
                        serviceTag = deviceServiceTag;
                    }
                    recommendationIdUniqueCase.Add(recommendationId);
                }
                // Sorting with the default string comparer makes the signed text independent of
                // alert order; ids B, A and one missing id give T:TAG:A:B:null.
                recommendationIdUniqueCase.Sort();
                string alertData = String.Join(_alertDataSeperator, recommendationIdUniqueCase);
                var dataForTpmsign = $"{timeStamp}{_alertDataSeperator}{serviceTag}{_alertDataSeperator}{alertData}";

                Logger.Debug("Data formed for signing: " + dataForTpmsign);
                // Blocks on the TPM helper, and its result becomes the SignedTag header.
                return TpmHelper.GetSignedDataAsync(dataForTpmsign).GetAsyncResult();

            }
            catch(Exception ex)
            {
                Logger.Error("Error occured while getting sign data from Tpm: " + ex.Message);
                return null;
            }
            
        }

        /// <summary>
        /// return ClientDto
        /// </summary>
        /// <param name="caseRequestDto"></param>
        /// <returns> ClientDto </returns>
        private static ClientDto GetClientDto(CaseRequestDto caseRequestDto)
        {
            // Built from the tenant id on the request; ClientType and SubClientType are fixed
            // constants, and email opt-in is always true.
            return new ClientDto
            {
                Id = caseRequestDto.TenatiD,
                ClientType = AlertManagementConstants.ClientType,
                SubClientType = ClientSubType.SDD.ToString(),
                EmailOptIn = true
            };
        }

        /// <summary>
        /// Returns AlertDto
        /// </summary>
        /// <param name="caseRequestDto"></param>
        /// <param name="alert"></param>
        /// <returns>AlertDto</returns>
        private AlertDto GetCaseCreationDto(ClientDto client, CaseRequestDto caseRequestDto, AlertDetails alert)
        {
            // Maps one alert onto the request body. Empty TrapId and EventId become null, a null
            // FusId becomes an empty string, and RequestTechnician is false when null. Timestamp
            // converts the Unix time with DateTimeFormat and removes the last colon, the one
            // inside the offset, so +05:30 becomes +0530.
            return new AlertDto
            {
                TrapId = string.IsNullOrEmpty(alert.TrapId) ? null : alert.TrapId,
                EventId = string.IsNullOrEmpty(alert.EventId) ? null : alert.EventId,
                EventSource = string.IsNullOrEmpty(alert.EventSource.ToString()) ? null : alert.EventSource.ToString(),
                RequestTechnician = alert.RequestTechnician != null && Convert.ToBoolean(alert.RequestTechnician),
                ServiceTag = caseRequestDto.ServiceTag,
                PartSerialNo = alert.EPpid,
                Code = alert.EpsaValidationCode,
                FileToken = alert.FusId ?? string.Empty,
                Timestamp = alert.AlertTimeStamp.ConvertToSystemDateTimeFromUnixTimeStamp().ToString(DateTimeFormat, CultureInfo.InvariantCulture).Remove(alert.AlertTimeStamp.ConvertToSystemDateTimeFromUnixTimeStamp().ToString(DateTimeFormat, CultureInfo.InvariantCulture).LastIndexOf(':'), 1),
                RecommendationId = alert.AlertRecommendations.RecommendationId,
                AlertType = alert.IsScheduledOrMonitoredAlert ? AlertType.SCHEDULED.ToString() : AlertType.ON_DEMAND.ToString(),
                AgentSource = "COMMERCIAL",
                Notes = string.Empty,
                CaseSeverity = alert.CaseSeverity.ToString(),
                Severity = alert.Severity.ToString(),
                Message = alert.AlertMessage,
                Properties = GetProperties(caseRequestDto.DeviceDetails),
                Client = new ClientDetails
                {
                    Id = client.Id,
                    ClientType = AlertManagementConstants.ClientType,
                    SubClientType = ClientSubType.SDD.ToString(),
                    EmailOptIn = true
                }
            };
        }

        /// <summary>
        /// Set properties for AlertDto
        /// </summary>
        /// <param name="deviceDetails"></param>
        private List<NameValuePair> GetProperties(DeviceDetails deviceDetails)
        {
            // Produces MAC_ADDRESS (only when the device reports one), then LOGGED_USER and
            // IS_ONETOONE_CUST, in that order.
            List<NameValuePair> table = new List<NameValuePair>();

            // An IdentificationInformation of FALSE, in any letter case, swaps the user name for
            // DeviceName; null or any other value keeps the real name.
            string username = (deviceDetails.IdentificationInformation != null
                && deviceDetails.IdentificationInformation.Equals("FALSE", StringComparison.OrdinalIgnoreCase))
                ? DeviceName : _utility.GetUserName();
            if (!string.IsNullOrEmpty(deviceDetails.MacAddress))
            {
                // The same FALSE rule decides whether the real MAC or DeviceName is sent.
                string macAddress = (deviceDetails.IdentificationInformation != null
                && deviceDetails.IdentificationInformation.Equals("FALSE", StringComparison.OrdinalIgnoreCase))
                ? DeviceName : deviceDetails.MacAddress;
                table.Add(new NameValuePair()
                {
                    Name = "MAC_ADDRESS",
                    Value = macAddress
                });
            }

            // Covers a blank name returned by the utility.
            if (String.IsNullOrWhiteSpace(username))
            {
                username = DeviceName;
            }

            table.Add(new NameValuePair()
            {
                Name = "LOGGED_USER",
                Value = username
            });

            // false.ToString() gives False, so the value sent is FALSE.
            table.Add(new NameValuePair()
            {
                Name = "IS_ONETOONE_CUST",
                Value = false.ToString().ToUpper()
            });

            return table;
        }
    }

    /// <summary>
    /// Request body for one alert. Each property carries both a JSON name and a data-contract name,
    /// so either serializer writes the same camelCase keys. GetCaseCreationDto does not set
    /// RecommendationStatus, so it goes out with its default.
    /// </summary>
    [DataContract]
    public class AlertDto
    {
        /// <summary>
        /// trap id
        /// </summary>
        [JsonPropertyName("trapId")]
        [DataMember(Name = "trapId")]
        public string TrapId { get; set; }

        /// <summary>
        /// event id
        /// </summary>
        [JsonPropertyName("eventId")]
        [DataMember(Name = "eventId")]
        public string EventId { set; get; }

        /// <summary>
        /// event source 
        /// </summary>
        [JsonPropertyName("eventSource")]
        [DataMember(Name = "eventSource")]
        public string EventSource { get; set; }

        /// <summary>
        /// request technician that user wants technician
        /// </summary>
        [JsonPropertyName("requestTechnician")]
        [DataMember(Name = "requestTechnician")]
        public bool RequestTechnician { get; set; }

        /// <summary>
        /// device service tag on which alert has triggered
        /// </summary>
        [JsonPropertyName("serviceTag")]
        [DataMember(Name = "serviceTag")]
        public string ServiceTag { set; get; }

        /// <summary>
        /// part serial number
        /// </summary>
        [JsonPropertyName("partSerialNo")]
        [DataMember(Name = "partSerialNo")]
        public string PartSerialNo { get; set; }

        /// <summary>
        /// EPSA id
        /// </summary>
        [JsonPropertyName("code")]
        [DataMember(Name = "code")]
        public string Code { get; set; }

        /// <summary>
        /// unique identifier returned from phonehome
        /// </summary>
        [JsonPropertyName("fileToken")]
        [DataMember(Name = "fileToken")]
        public string FileToken { get; set; }

        /// <summary>
        /// Recommendation id of the alert
        /// </summary>
        [JsonPropertyName("recommendationId")]
        [DataMember(Name = "recommendationId")]
        public string RecommendationId { get; set; }

        /// <summary>
        /// alert timestamp
        /// </summary>
        [JsonPropertyName("timestamp")]
        [DataMember(Name = "timestamp")]
        public string Timestamp { get; set; }

        /// <summary>
        /// whether alert is scheduled or ondemand
        /// </summary>
        [JsonPropertyName("alertType")]
        [DataMember(Name = "alertType")]
        public string AlertType { get; set; }

        /// <summary>
        /// agent source
        /// </summary>
        [JsonPropertyName("agentSource")]
        [DataMember(Name = "agentSource")]
        public string AgentSource { get; set; }

        /// <summary>
        /// notes
        /// </summary>
        [JsonPropertyName("notes")]
        [DataMember(Name = "notes")]
        public string Notes { get; set; }

        /// <summary>
        /// alert severity
        /// </summary>
        [JsonPropertyName("caseSeverity")]
        [DataMember(Name = "caseSeverity")]
        public string CaseSeverity { get; set; }

        /// <summary>
        /// alert severity
        /// </summary>
        [JsonPropertyName("severity")]
        [DataMember(Name = "severity")]
        public string Severity { get; set; }

        /// <summary>
        /// alert message 
        /// </summary>
        [JsonPropertyName("message")]
        [DataMember(Name = "message")]
        public string Message { get; set; }

        /// <summary>
        /// properties which has device identification details like PII, MAC address
        /// </summary>
        [JsonPropertyName("properties")]
        [DataMember(Name = "properties")]
        public List<NameValuePair> Properties { get; set; }

        /// <summary>
        /// Recommendation Status
        /// </summary>
        [JsonPropertyName("recommendationStatus")]
        [DataMember(Name = "recommendationStatus")]
        public string RecommendationStatus { get; set; }

        /// <summary>
        /// client object used to authenticate alert
        /// </summary>
        [JsonPropertyName("client")]
        [DataMember(Name = "client")]
        public ClientDetails Client { get; set; }
    }

    /// <summary>
    /// Client block nested in AlertDto; GetCaseCreationDto sets every field except
    /// PreferredLanguage.
    /// </summary>
    [DataContract]
    public class ClientDetails
    {
        /// <summary>
        /// client tenant id
        /// </summary>
        [JsonPropertyName("id")]
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// SAAGENT
        /// </summary>
        [JsonPropertyName("clientType")]
        [DataMember(Name = "clientType")]
        public string ClientType { get; set; }

        /// <summary>
        /// always be SDD in case of TD
        /// </summary>
        [JsonPropertyName("subClientType")]
        [DataMember(Name = "subClientType")]
        public string SubClientType { get; set; }

        /// <summary>
        /// default true
        /// </summary>
        [JsonPropertyName("emailOptIn")]
        [DataMember(Name = "emailOptIn")]
        public bool EmailOptIn { get; set; }

        /// <summary>
        /// OS locale
        /// </summary>
        [JsonPropertyName("preferredLanguage")]
        [DataMember(Name = "preferredLanguage")]
        public string PreferredLanguage { get; set; }
    }

    /// <summary>
    /// Reply to one case-creation POST. DecryptCaseIdWithTpm overwrites SecureData in place with
    /// the decrypted id or an empty string, and CreateCase then prefers it as the case id.
    /// </summary>
    [DataContract]
    public class CaseCreationResponseDto
    {
        /// <summary>
        /// Specify whether the device has valid warranty
        /// </summary>
        [JsonPropertyName("warrantyStatus")]
        [DataMember(Name = "warrantyStatus")]
        public string WarrantyStatus { get; set; }

        /// <summary>
        /// Specify whether the case is created
        /// </summary>
        [JsonPropertyName("caseStatus")]
        [DataMember(Name = "caseStatus")]
        public string CaseStatus { get; set; }

        /// <summary>
        /// remind to retry in case of PHD webservice connectivity issue
        /// </summary>
        [JsonPropertyName("processRetryRequired")]
        [DataMember(Name = "processRetryRequired")]
        public bool ProcessRetryRequired { get; set; }

        /// <summary>
        /// Email delivery confirmation
        /// </summary>
        [JsonPropertyName("emailSentToAdmin")]
        [DataMember(Name = "emailSentToAdmin")]
        public bool EmailSentToAdmin { get; set; }

        /// <summary>
        /// Specify the Resolution details in case of error scenario
        /// </summary>
        [JsonPropertyName("resolution")]
        [DataMember(Name = "resolution")]
        public MessageCode Resolution { get; set; }

        /// <summary>
        /// Entitlement info
        /// </summary>
        [JsonPropertyName("entilement")]
        [DataMember(Name = "entilement")]
        public Entilement Entilement { get; set; }

        /// <summary>
        /// Return ServiceRequestDto object
        /// </summary>
        [JsonPropertyName("serviceRequest")]
        [DataMember(Name = "serviceRequest")]
        public ServiceRequestDto ServiceRequest { get; set; }

        /// <summary>
        /// Copied into CaseDetails.ServiceTag, with null turned into an empty string.
        /// </summary>
        [JsonPropertyName("serviceTag")]
        [DataMember(Name = "serviceTag")]
        public string ServiceTag { get; set; }

        [JsonPropertyName("recommendationId")]
        [DataMember(Name = "recommendationId")]
        public string RecommendationId { get; set; }

        /// <summary>
        /// Encrypted case id with tpm
        /// </summary>
        [JsonPropertyName("secureData")]
        [DataMember(Name = "secureData")]
        public string SecureData { get; set; }

        /// <summary>
        /// Symmetric key returned in encrypted form
        /// </summary>
        [JsonPropertyName("accessKey")]
        [DataMember(Name = "accessKey")]
        public string AccessKey { get; set; }
    }

    /// <summary>
    /// Code and message pair carried in the reply's resolution field.
    /// </summary>
    [DataContract]
    public class MessageCode
    {
        /// <summary>
        /// Specify the code in case of error scenario
        /// </summary>
        [JsonPropertyName("code")]
        [DataMember(Name = "code")]
        public string Code { get; set; }

        /// <summary>
        /// Specify error message
        /// </summary>
        [JsonPropertyName("message")]
        [DataMember(Name = "message")]
        public string Message { get; set; }
    }
    [DataContract]
    public class PartInfo
    {
        /// <summary>
        /// parts name
        /// </summary>
        [JsonPropertyName("name")]
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// parts quantity
        /// </summary>
        [JsonPropertyName("quantity")]
        [DataMember(Name = "quantity")]
        public string Quantity { get; set; }
    }
}
