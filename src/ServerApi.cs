/*
 * Sends alerts to remote REST services for three flows: fetching recommendations for filtered
 * alerts, creating support cases from them, and querying existing cases by the device's service
 * tag. Each flow reads its endpoint in encrypted form from endPoints.json, decrypts it with the
 * key provider's access key, checks the domain, and builds headers through GetHeaderDetails. When
 * the TPM status check reports hardware, it also adds a timestamp and a TPM signature over a
 * string specific to that flow. Recommendation replies are written back onto the caller's alert
 * objects. Case replies are mapped to CaseDetails, and the case id is decrypted through the TPM
 * and AES-GCM when the request was signed. Plugins are looked up through the resolver on every
 * property read, while install details and configuration are loaded once and cached.
 */
using Torritix.SupportAssist.Client.AgentContracts;
using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.Logger;
using Torritix.SupportAssist.Client.RestFramework;
using Torritix.SupportAssist.Client.ServiceRegistry;
using Torritix.SupportAssist.Client.Utilities;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Torritix.SupportAssist.Client.SecurityHelper;
using System.Text.Json;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{

    /// <summary>
    /// Funtion for recommendation and case creation alerts
    /// </summary>
    public class ServerApi : IApiHelper
    {
        private readonly ILogger _logger = LogManager.GetLogger(typeof(ServerApi));
        private readonly ICertificateUtility _certificateUtility;

        /// <summary>
        /// Install Details
        /// </summary>
        private InstallDetails installDetails;

        /// <summary>
        /// Plugin resolver instance.
        /// </summary>
        private readonly IPluginResolver _pluginResolver;

        /// <summary>
        /// RestClient instance
        /// </summary>
        private readonly IRestClient _restClient;

        /// <summary>
        /// AESEncryption instance.
        /// </summary>
        private readonly IEncryptionDecryption _encryptionDecryption;

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        private IConfigurationRoot configuration;


        /// <summary>
        /// Key provider
        /// </summary>
        private readonly IAlertManagementKeyProvider _alertManagementKeyProvider;


        /// <summary>
        /// AlertProcess instance.
        /// </summary>
        private readonly IAlertProcessor _processor;

        /// <summary>
        /// AESEncryptionDecryption instance
        /// </summary>

        private readonly IAesGcmEncryptionDecryption _aesEncryptDecrypt;

        /// <summary>
        /// Gets the configuration details.
        /// </summary>
        private InstallDetails InstallDetails
        {
            // The install details are loaded from the central data store on the first read and
            // cached in the installDetails field. The flows read installDetails.Version directly
            // from that field for their ClientVersion header, so they depend on GetHeaderDetails
            // having read this property first.
            get
            {
                if (installDetails == null)
                {
                    // This blocks on the async call. A null result is not cached, so the next read
                    // asks the store again.
                    installDetails = CentralDataStore.GetInstallDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                }
                return installDetails;
            }
        }

        /// <summary>
        /// Gets the file upload instance.
        /// </summary>
        private IFileUpload FileUpload => _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(IFileUpload)) as IFileUpload;

        /// <summary>
        /// Gets the CentralDataStore instance.
        /// </summary>
        private ICentralDataStore CentralDataStore => _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(ICentralDataStore)) as ICentralDataStore;

        /// <summary>
        ///Gets the from Tpm Helper plugin.
        /// </summary>
        private ITpmHelper TpmHelper => _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(ITpmHelper)) as ITpmHelper;

        /// <summary>
        /// Gets the policy management instance from Policy management plugin.
        /// </summary>
        private IPolicyManager PolicyManager => _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(IPolicyManager)) as IPolicyManager;

        /// <summary>
        /// Gets the MyAccount instance from MyAccount plugin.
        /// </summary>
        private IMyAccount MyAccount => _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(IMyAccount)) as IMyAccount;

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        private IConfigurationRoot Configuration
        {
            get
            {
                // The configuration is built from endPoints.json only on the first read. The three
                // flows read their encrypted RecommendationUrl, CaseCreationUrl and CaseQueryUrl
                // entries from it.
                if (configuration == null)
                {
                    IConfigurationBuilder builder =
                      new ConfigurationBuilder().AddJsonFile("endPoints.json");
                    configuration = builder.Build();
                }
                return configuration;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerApi" /> class.
        /// </summary>
        /// <param name="pluginResolver">The plugin resolver.</param>
        public ServerApi(IPluginResolver pluginResolver, IRestClient restClient, IEncryptionDecryption encryptionDecryption, ICertificateUtility certificateUtility, IAlertManagementKeyProvider alertManagementKeyProvider, IAesGcmEncryptionDecryption aesGcmEncryptionDecryption, IAlertProcessor alertProcessor)
        {
            // Only services are injected here. The data store, TPM helper, file upload, policy
            // manager and account plugins are resolved through _pluginResolver each time their
            // property is read.
            _pluginResolver = pluginResolver;
            _restClient = restClient;
            _processor = alertProcessor;
            _encryptionDecryption = encryptionDecryption;
            _certificateUtility = certificateUtility;
            _alertManagementKeyProvider = alertManagementKeyProvider;
            _aesEncryptDecrypt = aesGcmEncryptionDecryption;
        }


        #region GetRecomendation

        /// <summary>
        /// Gets the recommendation details
        /// </summary>
        public IEnumerable<AlertDetails> GetRecommendation(RecommendationDto recommendationDto, out ResponseDetails response)
        {
            // response stays null only when the method returns early because the domain is
            // rejected. Every other path sets it: 200 with mapped alerts, a code from
            // TpmErrorResponse when the reply is empty, or 500 when an exception occurs.
            response = null;
            string tpmErrorCode = string.Empty;
            try
            {
                // The request model is built first so that the same object is both signed and
                // posted. A null dto gives a model without a Client, so reading Client.SubType
                // further down throws, and the catch returns code 500.
                RecommendationRequestModel recommendationReq = ConvertToRecommendationReq(recommendationDto);

                _logger.Info(">> GetRecommendation");
                // The endpoint is stored encrypted and is decrypted with the key provider's access
                // key. The decrypted URI is checked before any request is sent.
                string uri = _encryptionDecryption.DecryptString(Configuration?["RecommendationUrl"], _alertManagementKeyProvider.GetAccessProviderKey());
                // A URI whose domain fails validation is never called. The caller gets an empty
                // list, and response is still null.
                if (!_certificateUtility.ValidateDomain(uri))
                {
                    _logger.Error("Invalid Domain from recommendation url.");
                    return new List<AlertDetails>();
                }
                // Reading InstallDetails inside GetHeaderDetails fills the installDetails field
                // that the ClientVersion header below relies on. The returned dictionary is new
                // for each call, so the TimeStamp and SignedTag entries added below do not leak
                // into other requests.
                Dictionary<string, string> customHeaders = GetHeaderDetails(EAlertFlow.GetRecommendation);
                // Item1 of the TPM status tuple decides whether the request is signed. When it is
                // false, the request is sent without signature headers.
                bool isHardware = TpmHelper.CheckTpmStatusAsync(false).GetAsyncResult().Item1;
                if (isHardware)
                {
                    // The same timestamp goes into the signed string and into the TimeStamp
                    // header, so both carry the identical value.
                    string timeStamp = DateTime.Now.ToUnixTimeStamp().ToString();
                    string signedTag = GetTpmSignedDataForRecommendation(timeStamp, recommendationReq);
                    // If signing fails, the helper returns null. The request is still sent, just
                    // without the TimeStamp and SignedTag headers.
                    if (!string.IsNullOrEmpty(signedTag))
                    {
                        customHeaders.Add("TimeStamp", timeStamp);
                        customHeaders.Add("SignedTag", signedTag);
                        _logger.Info("GetRecommendation request is succesfully signed with Tpm");
                    }
                }

                // The device details supply only the DeviceID header. A null result leaves that
                // header value null.
                DeviceDetails deviceDetails = CentralDataStore.GetDeviceDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult();

                var additionalHeaders = new Dictionary<string, string>
            {
                { "ClientVersion", installDetails?.Version },
                { "SubClientType", recommendationReq.Client.SubType },
                { "DeviceID", deviceDetails?.ServiceTag },
            };
                // The REST client fills tpmErrorCode by reference. The code is used only when the
                // reply is empty.
                var recommendationResponse = _restClient.PerformAction<RecommendationRequestModel, RecommendationResponseModel[]>
                ( EHttpRestVerb.POST, uri, customHeaders, recommendationReq, additionalHeaders, ref tpmErrorCode);


                // A null reply, an empty array or a null first element all count as no answer.
                // TpmErrorResponse then turns the error code into the response details and may
                // re-register the TPM or upload logs.
                if (recommendationResponse == null || recommendationResponse.Length == 0 || recommendationResponse[0] == null)
                {
                    _logger.Info("Getting Null response from server for Recommendation List");
                    response = TpmErrorResponse(tpmErrorCode);
                    return new List<AlertDetails>();

                }
                else
                {
                    _logger.Info("Received response from server for Recommendation List");
                    response = new ResponseDetails() { Code = 200, Message = "OK" };
                    // ToAlertType writes the recommendations onto the objects in
                    // recommendationDto.FilteredAlerts and returns that same sequence, so the
                    // caller's alerts are changed in place.
                    return ToAlertType(recommendationResponse, recommendationDto.FilteredAlerts);

                }              
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown by a non-numeric error code in
                // TpmErrorResponse, ends here with code 500 and the exception message.
                response = new ResponseDetails() {Code = 500, Message = ex.Message };
                _logger.Error($"Unexpected exception occurred during GetRecommendation in Recommendation Rest Api : {ex.Message}");
                return new List<AlertDetails>();
            }
        }


        /// <summary>
        /// Tpm error response
        /// </summary>
        /// <param name="errorCode"></param>
        private ResponseDetails TpmErrorResponse(string errorCode)
        {
            // An empty code is reported as 400 Bad Request. A non-numeric code makes
            // Convert.ToInt32 throw, and when called from GetRecommendation that becomes a 500
            // response in its catch.
            if (!string.IsNullOrEmpty(errorCode))
            {
                // The encryption-failed and invalid-request codes trigger TPM re-registration.
                // Both are also in IsTpmErrorCode, so the same code also causes the debug log
                // upload below.
                if (Convert.ToInt32(errorCode) == AlertManagementConstants.TpmEncryptionFailed || Convert.ToInt32(errorCode) == AlertManagementConstants.TpmInvalidRequest)
                {
                    _logger.Error("SignVerification Or Encryption failed during alert operation, calling Tpm Reregister");
                    TpmHelper?.ReRegisterAsync().GetAsyncResult();
                }
                if (IsTpmErrorCode(Convert.ToInt32(errorCode)))
                {
                    // The upload runs for any of the codes IsTpmErrorCode accepts. It is skipped
                    // when the resolver returns no file upload plugin.
                    FileUpload?.UploadTpmFailureDebugLogsAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                }
                // Any numeric code, TPM-related or not, becomes the response code with the message
                // Error.
                return new ResponseDetails() { Code = Convert.ToInt32(errorCode), Message = "Error" };
            }
            return new ResponseDetails() { Code = 400, Message = "Bad Request." };
        }

        /// <summary>
        /// This is a membership test against five constants: parameter missing, invalid timestamp,
        /// signature validation error, invalid request and encryption failed. TpmErrorResponse and
        /// DecryptCaseIdWithTpm both use it to decide on the log upload.
        /// </summary>
        private static bool IsTpmErrorCode(int code)
        {
            return code == AlertManagementConstants.TpmParameterMissing || code == AlertManagementConstants.TpmTimestampInvalid || code == AlertManagementConstants.TpmErrorWhileSignatureValidation || code == AlertManagementConstants.TpmInvalidRequest || code == AlertManagementConstants.TpmEncryptionFailed;
        }

        /// <summary>
        /// Converting responsemodel to alert type
        /// </summary>
        /// <param name="responseList"></param>
        /// <param name="filteredAlerts"></param>
        /// <returns></returns>
        private IEnumerable<AlertDetails> ToAlertType(RecommendationResponseModel[] responseList, IEnumerable<AlertDetails> filteredAlerts)
        {
            // A null array returns a new empty list. The filtered alerts are then not returned, so
            // their recommendations stay as they were.
            if (responseList == null)
            {
                return new List<AlertDetails>();
            }
            _logger.Info($"Recommendation Response Data Count: {responseList.Length}");

            // Each response is matched against every filtered alert through
            // ValidationUtility.IsValidAlert on event source, event id and trap id. An alert
            // matched by several responses keeps the recommendation from the last one, because
            // each match replaces AlertRecommendations as a whole.
            foreach (RecommendationResponseModel response in responseList)
            {
                foreach (AlertDetails validAlert in filteredAlerts.Where(filteredAlert => ValidationUtility.IsValidAlert(filteredAlert.EventSource.ToString(), filteredAlert.EventId, filteredAlert.TrapId, response.EventSource, response.EventId, response.TrapId)))
                {
                    _logger.Debug($"Validated: Event ID: {validAlert.EventId}, Trap ID: {validAlert.TrapId}, Recommendation: {response.RecommendationId}, Status: {response.RecommendationStatus}");

                    // RecommendationDateTime records the local time of this mapping as a Unix
                    // timestamp, not a time sent by the server.
                    validAlert.AlertRecommendations = new AlertRecommendations
                    {
                        RecommendationId = response.RecommendationId,
                        RecommendationCode = response.Resolution.Code,
                        RecommendationMessage = response.Resolution.Message,
                        RecommendationStatus = EnumUtility<ERecommendationStatus>.Parse(Convert.ToString(response.RecommendationStatus)),
                        IsProcessRetryRequired = response.ProcessRetryRequired,
                        ODEDiagnosticId = response.AdditionalRecomInfo?.DiagnosticId,
                        RecommendationDateTime = DateTime.Now.ToUnixTimeStamp(),
                    };

                    // Replaceable unit and both service types are filled only for completed
                    // recommendations. Other statuses leave those fields at the defaults of the
                    // new AlertRecommendations object.
                    if (validAlert.AlertRecommendations.RecommendationStatus == ERecommendationStatus.COMPLETED)
                    {
                        validAlert.AlertRecommendations.ReplacebleUnit = EnumUtility<EReplacebleUnitType>.Parse(Convert.ToString(response.AdditionalRecomInfo?.ReplacebleUnitType));
                        // GetServiceType turns the server's display text into enum member names
                        // before parsing. For example, "Parts and Labor" becomes "PartsAndLabor".
                        validAlert.AlertRecommendations.RecommendedServiceType = EnumUtility<EAlertServiceType>.Parse(GetServiceType(response.AdditionalRecomInfo?.RecommendedServiceType));
                        validAlert.AlertRecommendations.ServiceType = EnumUtility<EAlertServiceType>.Parse(GetServiceType(response.AdditionalRecomInfo?.ServiceType));
                    }
                }
            }
            // Alerts that no response matched come back unchanged, still holding whatever
            // AlertRecommendations they had before.
            return filteredAlerts;
        }


        /// <summary>
        /// Service type from its display text.
        /// </summary>
        /// <param name="serviceType"></param>
        /// <returns></returns>
        private static string GetServiceType(string serviceType)
        {
            // The match is exact and case-sensitive. Any other text, including null, is returned
            // as given and left to the caller's enum parse.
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

        #endregion GetRecomendation



        #region Case Creation

        /// <summary>
        /// Create case
        /// </summary>
        /// <returns></returns>
        public IEnumerable<CaseDetails> CreateCase(PhoneHomeServerDto phoneHomeServerDto, RecommendationDto recommendationDto)
        {
            List<CaseDetails> cases = [];
            try
            {
                // Case creation needs both dtos and at least one filtered alert. Otherwise an
                // empty list is returned and the server is not called.
                if (recommendationDto == null || phoneHomeServerDto == null || recommendationDto.FilteredAlerts == null || !recommendationDto.FilteredAlerts.Any())
                {
                    _logger.Error("No recommendation found for case creation");
                    return cases;
                }
                // Building the request dereferences the primary contact and the device details. If
                // those are missing, the code falls into the catch below and the result is an
                // empty list.
                CaseCreationRequestModel caseCreationRequest = ConvertToCaseCreationRequest(phoneHomeServerDto, recommendationDto);
                string errorCode = string.Empty;

                // The endpoint is decrypted with the same access key as in the other flows, and
                // its domain is checked before use.
                string uri = _encryptionDecryption.DecryptString(Configuration?["CaseCreationUrl"], _alertManagementKeyProvider.GetAccessProviderKey());
                if (!_certificateUtility.ValidateDomain(uri))
                {
                    _logger.Error("Invalid Domain case creation Url.");
                    return new List<CaseDetails>();
                }

                // GetHeaderDetails loads the install details, which the ClientVersion header below
                // reads from the cached field.
                Dictionary<string, string> customHeaders = GetHeaderDetails(EAlertFlow.CaseCreation);
                bool isHardware = TpmHelper.CheckTpmStatusAsync(false).GetAsyncResult().Item1;
                // Only a signed request has the SecureData of its response decrypted through the
                // TPM below.
                bool isTpmSignEntryptDecrpt = false;

                if (isHardware)
                {
                    string timeStamp = DateTime.Now.ToUnixTimeStamp().ToString();
                    // The signature covers the timestamp, a service tag and the sorted
                    // recommendation ids of the alerts, as formed in GetTpmSignedDataForCase.
                    string signedTag = GetTpmSignedDataForCase(timeStamp, caseCreationRequest);
                    if (!string.IsNullOrEmpty(signedTag))
                    {
                        customHeaders.Add("TimeStamp", timeStamp);
                        customHeaders.Add("SignedTag", signedTag);
                        isTpmSignEntryptDecrpt = true;
                        _logger.Info("Create case request is succesfully signed with Tpm");
                    }
                }

                // A null device details object makes the null-conditional read give null, so the
                // DeviceID header is sent as null rather than throwing.
                string serviceTag = CentralDataStore.GetDeviceDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult()?.ServiceTag;

                EProjectType subClientType = CentralDataStore.GetSubClientTypeAsync().GetAsyncResult();
                var additionalHeaders = new Dictionary<string, string>
            {
                { "ClientVersion", installDetails?.Version },
                { "SubClientType", subClientType.ToString() },
                { "DeviceID", serviceTag },
            };


                // The REST client returns errorCode by reference. It is passed to the decryption
                // step, which uses it only when the access key or secure data is missing.
                var caseCreationResponse = _restClient.PerformAction<CaseCreationRequestModel, CaseCreationResponseModel>(EHttpRestVerb.POST, uri, customHeaders, caseCreationRequest, additionalHeaders, ref errorCode);

               
                if (isTpmSignEntryptDecrpt && caseCreationResponse != null)
                {
                    // The decrypted text replaces SecureData. If decryption fails, SecureData
                    // becomes an empty string rather than null, so
                    // ConvertResponseToCaseDetailsList passes it to GetCaseId, where parsing fails
                    // and the case id becomes empty.
                    caseCreationResponse.SecureData = DecryptCaseIdWithTpm(caseCreationResponse.AccessKey, caseCreationResponse.SecureData, errorCode);
                }

                // This is logged for every reply, including null. A null reply maps to an empty
                // list.
                _logger.Info($"Case Creation operation Succeded");
                cases = ConvertResponseToCaseDetailsList(caseCreationResponse);
                return cases;
            }
            catch (Exception ex)
            {
                _logger.Error($"Unexpected exception occurred during CaseCreation : {ex.Message}");
            }
            return cases;
        }


        #endregion Case Creation

        #region Case Query


        /// <summary>
        ///Querying cases from server.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<CaseDetails> CaseQuery(string registrationId, DeviceDetails deviceDetails)
        {
            // An empty result is returned for a rejected domain, a null reply or an exception.
            // Callers cannot tell these cases apart from a device with no cases.
            IEnumerable<CaseDetails> cases = [];
            try
            {
                string uri = _encryptionDecryption.DecryptString(Configuration?["CaseQueryUrl"], _alertManagementKeyProvider.GetAccessProviderKey());
                if (!_certificateUtility.ValidateDomain(uri))
                {
                    _logger.Error("Invalid Domain during case query excution.");
                    return cases;
                }

                // The sub client type is read before the headers because it goes into the
                // SubClientType header below.
                EProjectType subClientType = CentralDataStore.GetSubClientTypeAsync().GetAsyncResult();
                Dictionary<string, string> customHeaders = GetHeaderDetails(EAlertFlow.CaseQuery);
                bool isTpmSignEntryptDecrpt = false;

                // Item1 of the TPM status tuple decides whether the query is signed and whether
                // the reply's SecureData is decrypted.
                bool isHardware = TpmHelper.CheckTpmStatusAsync(false).GetAsyncResult().Item1;
                if (isHardware)
                {
                    string timeStamp = DateTime.Now.ToUnixTimeStamp().ToString();
                    // deviceDetails must not be null, because its ServiceTag is read here and in
                    // the headers below. A null value throws, and the catch returns no cases.
                    string signedTag = GetTpmSignedDataForCaseQuery(timeStamp, deviceDetails.ServiceTag);
                    if (!string.IsNullOrEmpty(signedTag))
                    {
                        customHeaders.Add("TimeStamp", timeStamp);
                        customHeaders.Add("SignedTag", signedTag);
                        isTpmSignEntryptDecrpt = true;
                        _logger.Info("CaseQuery request is succesfully signed with Tpm");
                    }
                }

                var additionalHeaders = new Dictionary<string, string>
            {
                { "ClientVersion", installDetails?.Version },
                { "SubClientType", subClientType.ToString() },
                { "DeviceID", deviceDetails.ServiceTag },
            };

                // The service tag is added to the query string as it is, without URL encoding.
                string url = $"{uri}?serviceTag={deviceDetails.ServiceTag}";
                _logger.Info("Calling server for Case Query URL");
                // The REST client sets errorCode. In this flow it is only logged for a null reply,
                // or passed to decryption.
                var caseQueryResponse = _restClient.GetResponse<CaseQueryResponseModel>(url, customHeaders, additionalHeaders, out string errorCode);
                if (caseQueryResponse != null)
                {
                    if (isTpmSignEntryptDecrpt)
                    {
                        // A query reply carries its own AccessKey and SecureData. They are
                        // decrypted in the same way as after case creation.
                        caseQueryResponse.SecureData = DecryptCaseIdWithTpm(caseQueryResponse.AccessKey, caseQueryResponse.SecureData, errorCode);
                    }
                    _logger.Info("Received response from server for Case Query List");
                    // The decrypted SecureData, if present, becomes the case id of every case in
                    // the reply, as GetCaseDetailsMapp shows.
                    cases = GetCaseDetailsMapp(caseQueryResponse);
                }
                else
                {
                    _logger.Error($"Error in CaseQuery Service with ErrorCode : {errorCode}");
                    return cases;
                }
                return cases;
            }
            catch (Exception ex)
            {
                _logger.Error($"Error in CaseQuery API Unexpected exception occurred during CaseQuery : {ex.Message}");
            }
            return cases;
        }




        /// <summary>
        /// Decrypt case id using tpm
        /// </summary>
        /// <param name="accessKey"></param>
        /// <param name="secureData"></param>
        /// <returns></returns>
        private string DecryptCaseIdWithTpm(string accessKey, string secureData, string errorCode)
        {
            // Without both an access key and secure data, nothing can be decrypted. The server
            // error code then decides on re-registration and log upload, as in TpmErrorResponse,
            // and an empty string is returned.
            if (string.IsNullOrEmpty(accessKey) || string.IsNullOrEmpty(secureData))
            {
                _logger.Error("Decryption failed in CreateCase reponse, calling Tpm Reregister");
                if (!string.IsNullOrEmpty(errorCode))
                {
                    if (Convert.ToInt32(errorCode) == AlertManagementConstants.TpmEncryptionFailed || Convert.ToInt32(errorCode) == AlertManagementConstants.TpmInvalidRequest)
                    {
                        _logger.Error("SignVerification Or Encryption failed during alert operation, calling Tpm Reregister");
                        TpmHelper?.ReRegisterAsync().GetAsyncResult();
                    }
                    if (IsTpmErrorCode(Convert.ToInt32(errorCode)))
                    {
                        FileUpload?.UploadTpmFailureDebugLogsAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                    }
                }
                return string.Empty;
            }
            // This is a two-step decryption. The TPM helper decrypts the access key into a
            // symmetric key, and AES-GCM then decrypts SecureData with that key. An empty key
            // stops the process before the AES step.
            string symmetricKey = TpmHelper.GetDecryptedDataAsync(accessKey).GetAsyncResult();
            if (string.IsNullOrEmpty(symmetricKey))
            {
                _logger.Error("Failed to decrypt the symmetric key");
                return string.Empty;
            }
            string caseRecommendationKey = _aesEncryptDecrypt.Decrypt(secureData, symmetricKey);
            // An empty result is logged but still returned, and the success message below is
            // logged as well. Callers therefore receive an empty string.
            if (string.IsNullOrEmpty(caseRecommendationKey))
            {
                _logger.Error("Failed to decrypt case id ");
            }
            _logger.Info("Case id decryption with Tpm Success");
            return caseRecommendationKey;
        }

        /// <summary>
        /// Get tpm signed data string for recommendation
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <param name="recommendationRequestModel"></param>
        /// <returns></returns>
        private string GetTpmSignedDataForRecommendation(string timeStamp, RecommendationRequestModel recommendationRequestModel)
        {
            try
            {
                // Empty event or trap ids are written as the text null, so each request adds
                // exactly three entries to the list.
                string No_Value = "null";
                string serviceTag = string.Empty;
                List<string> recommendationList = [];
                // Every request adds its event id, trap id and event source. The service tag kept
                // is the one from the last request, and it stays empty when there are no requests.
                foreach (RecommendationRequest recommendationRequest in recommendationRequestModel.RecommendationRequest)
                {
                    string eventId = string.IsNullOrEmpty(recommendationRequest.EventId) ? No_Value : recommendationRequest.EventId;
                    recommendationList.Add(eventId);
                    string trapId = string.IsNullOrEmpty(recommendationRequest.TrapId) ? No_Value : recommendationRequest.TrapId;
                    recommendationList.Add(trapId);
                    string eventSource = recommendationRequest.EventSource.ToString() ?? No_Value;
                    serviceTag = recommendationRequest.ServiceTag;
                    recommendationList.Add(eventSource);
                }
                // Sorting the pooled values makes the signed string independent of request order.
                // For example, with stamp T, tag X, event ids 7 and 5, empty trap ids and source s
                // on both, the string is T:X:5:7:null:null:s:s.
                recommendationList.Sort();
                string recommendationValue = string.Join(":", recommendationList);
                string dataToSign = $"{timeStamp}:{serviceTag}:{recommendationValue}";
                _logger.Debug("Data formed for signing: " + dataToSign);
                // The signing call runs synchronously. Any exception, including one from a null
                // request list, is logged and null is returned, so the request goes out unsigned.
                return TpmHelper.GetSignedDataAsync(dataToSign).GetAsyncResult();
            }
            catch (Exception ex)
            {
                _logger.Error($"Error occured while getting sign data from Tpm: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Get tpm signed data string for case
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <param name="caseCreationRequest"></param>
        /// <returns></returns>
        private string GetTpmSignedDataForCase(string timeStamp, CaseCreationRequestModel caseCreationRequest)
        {
            try
            {
                string No_Value = "null";
                string serviceTag = string.Empty;
                List<string> recommendationList = [];
                // Each alert adds exactly one entry: its recommendation id, or null when the alert
                // or its id is missing. The service tag comes from the last alert that has an id,
                // so with no ids it stays empty.
                foreach (CaseCreationAlert alert in caseCreationRequest.Alerts)
                {
                    string recommendationId = No_Value;
                    if (alert != null && !string.IsNullOrEmpty(alert.RecommendationId))
                    {
                        recommendationId = alert.RecommendationId;
                        serviceTag = alert.ServiceTag;
                    }

                    recommendationList.Add(recommendationId);
                }
                // For example, stamp T, tag X and alerts with ids B, none and A give T:X:A:B:null
                // after sorting.
                recommendationList.Sort();
                string recommendationValue = string.Join(":", recommendationList);
                string dataToSign = $"{timeStamp}:{serviceTag}:{recommendationValue}";
                _logger.Debug("Data formed for signing: " + dataToSign);
                return TpmHelper.GetSignedDataAsync(dataToSign).GetAsyncResult();
            }
            catch (Exception ex)
            {
                _logger.Error($"Error occured while getting sign data from Tpm: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Get tpm signed data string for case query
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <param name="serviceTag"></param>
        /// <returns></returns>
        private string GetTpmSignedDataForCaseQuery(string timeStamp, string serviceTag)
        {
            try
            {
                // For example, stamp T and tag X give T:X. Nothing about the alerts is signed for
                // a query.
                string dataToSign = $"{timeStamp}:{serviceTag}";
                _logger.Debug("Data formed for signing: " + dataToSign);
                return TpmHelper.GetSignedDataAsync(dataToSign).GetAsyncResult();
            }
            catch (Exception ex)
            {
                _logger.Error($"Error occured while getting sign data from GetTpmSignedDataForCaseQuery: {ex.Message}");
                return null;
            }
        }


        /// <summary>
        /// helper method to convert case query response model to case details
        /// </summary>
        /// <param name="caseQueryResponse"></param>
        /// <returns></returns>
        private static List<CaseDetails> GetCaseDetailsMapp(CaseQueryResponseModel caseQueryResponse)
        {
            var caseDetailsList = new List<CaseDetails>();
            // Cases must not be null. An empty list gives an empty result.
            if (caseQueryResponse.Cases.Count > 0)
            {
                foreach (var queryCase in caseQueryResponse.Cases)
                {
                    // When SecureData is set, that single value becomes the case id of every case
                    // in the reply; otherwise each case keeps its own Id. A null LastUpdateOn
                    // falls back to the current local time as text.
                    var caseDetail = new CaseDetails
                    {
                        CaseId = caseQueryResponse.SecureData == null ? queryCase.Id : caseQueryResponse.SecureData,
                        ServiceTag = queryCase.Servicetag,
                        Status = queryCase.Status,
                        Severity = queryCase.Severity,
                        Title = queryCase.Title,
                        CreatedOn = queryCase.CreatedOn,
                        LastUpdatedOn = queryCase.LastUpdateOn == null ? DateTime.Now.ToString() : queryCase.LastUpdateOn,
                        ModifiedTime = DateTime.Now.ToUnixTimeStamp()
                    };
                    caseDetailsList.Add(caseDetail);
                }

            }
            return caseDetailsList;
        }

        /// <summary>
        /// Get header details to use in REST API call header
        /// </summary>
        /// <param name="alertFlow">Alert flow</param>
        /// <returns>List of keys</returns>
        private Dictionary<string, string> GetHeaderDetails(Enum alertFlow)
        {
            // The build number from the install details selects which api key and access card the
            // key provider returns for the flow.
            string version = InstallDetails.Build;

            var details = new Dictionary<string, string>();

            // A value that is not an EAlertFlow, or a flow without a case, gives an empty
            // dictionary. The dictionary never holds TimeStamp or SignedTag, so the callers' Add
            // calls for those keys cannot hit a duplicate key.
            if (alertFlow is EAlertFlow flow)
            {
                switch (flow)
                {
                    case EAlertFlow.GetRecommendation:
                        details.Add("apikey", _alertManagementKeyProvider.GetRecommadationApiKey(version));
                        details.Add("ContentType", "application/json");
                        details.Add("SupportAssist-API-Key", _alertManagementKeyProvider.GetRecommadationServerAccessCard(version));
                        break;

                    case EAlertFlow.CaseCreation:
                        details.Add("apikey", _alertManagementKeyProvider.GetCaseCreationApiKey(version));
                        details.Add("ContentType", "application/json");
                        details.Add("SupportAssist-API-Key", _alertManagementKeyProvider.GetCaseCreationServerAccessCard(version));
                        break;

                    // The case query is sent as a GET without a body, and this branch adds no
                    // ContentType entry.
                    case EAlertFlow.CaseQuery:
                        {
                            details.Add("apikey", _alertManagementKeyProvider.GetCaseQueryeApiKey(version));
                            details.Add("SupportAssist-API-Key", _alertManagementKeyProvider.GetCaseQueryServerAccessCard(version));
                        }
                        break;
                }
            }
            return details;
        }

        /// <summary>
        /// Helper method to convert phonehome server dto to case creation  request model
        /// </summary>
        /// <param name="primaryContact">Log collection object</param>
        /// <param name="secondaryContact">Reported fault information</param>
        ///  <param name="deviceDetails">Device Details</param>
        /// <returns>Phone home data object with data format suitable for Phonehome</returns>
        private Customer GetPhoneHomeCustomer(CustomerContact primaryContact, CustomerContact secondaryContact, DeviceDetails deviceDetails)
        {
            // A secondary contact counts only when it has a first name. It then takes over the
            // primary contact's preferred language, and this changes the caller's object.
            if (primaryContact != null && secondaryContact != null && !string.IsNullOrEmpty(secondaryContact.FirstName))
            {
                secondaryContact.PreferedLanguage = primaryContact.PreferedLanguage;
            }
            // Company prefers the primary contact's company and falls back to the device's
            // company. deviceDetails is then read, so it must be set in that case. CountryISO asks
            // GetCountryDetails for the non-code form, which tries the numeric ISO value first.
            return new Customer()
            {
                Company = primaryContact != null && !string.IsNullOrEmpty(primaryContact.CompanyName) ? primaryContact.CompanyName : deviceDetails.Company,
                CountryISO = primaryContact != null ? GetCountryDetails(primaryContact, false) : null,
                PrimaryContact = primaryContact != null ? GetCustomerContact(primaryContact) : null,
                SecondaryContact = secondaryContact != null && !string.IsNullOrEmpty(secondaryContact.FirstName) ? GetCustomerContact(secondaryContact) : null,
            };
        }

        /// <summary>
        /// To convert culture code to language
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        private string GetCulture(string language)
        {
            _logger.Debug(nameof(GetCulture));
            // The region is the last part of the UI culture name. For example, "en-US" gives "US";
            // a name without a region, such as "en", matches no lookup entry.
            string uiCulture = Convert.ToString(CultureInfo.CurrentUICulture).Split('-').Last();
            // The default culture lookup is filtered to entries for the language. The UI region is
            // kept when one of those entries has it; otherwise the first entry's culture is used.
            // The lookup therefore needs at least one entry for the language, or the indexing
            // throws.
            IEnumerable<LanguageDetails> defaultCultures = ApplicationConstants.DefaultCultureLookup.Where(x => x.Language.Equals(language));
            LanguageDetails[] languageDetails = defaultCultures as LanguageDetails[] ?? defaultCultures.ToArray();
            if (!languageDetails.Any(languageDetail => languageDetail.Culture == uiCulture))
                return languageDetails[0].Culture;
            return uiCulture;
        }

        /// <summary>
        /// Mapping preferred language value
        /// </summary>
        /// <param name="locale"></param>
        /// <param name="culture"></param>
        /// <param name="supportedLanguages"></param>
        /// <returns></returns>
        private static string GetPreferredLanguageForLocaleCulture(string locale, string culture, List<string> supportedLanguages)
        {
            string preferredLanguage;
            // Locales outside the supported list fall back to en. Inside the list, most return the
            // bare locale, and a few get a region: zh through SetLanguageForChineseCulture, ar
            // always as ar-SA, pt only with BR, fr only with CA, and nb becomes no for NO and en
            // otherwise. For example, pt with PT gives pt.
            if (supportedLanguages.Contains(locale))
            {
                if (string.Compare(locale, "zh", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    preferredLanguage = SetLanguageForChineseCulture(culture, locale);
                }
                else if (string.Compare(locale, "ar", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    preferredLanguage = locale + "-SA";
                }
                else if (string.Compare(locale, "pt", StringComparison.OrdinalIgnoreCase) == 0 && string.Compare(culture, "BR", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    preferredLanguage = locale + "-" + culture;
                }
                else if (string.Compare(locale, "fr", StringComparison.OrdinalIgnoreCase) == 0 && string.Compare(culture, "CA", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    preferredLanguage = locale + "-" + culture;
                }
                else if (string.Compare(locale, "nb", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    preferredLanguage = string.Compare(culture, "NO", StringComparison.OrdinalIgnoreCase) == 0 ? "no" : "en";
                }
                else
                {
                    preferredLanguage = locale;
                }
            }
            else
            {
                preferredLanguage = "en";
            }
            return preferredLanguage;
        }

        /// <summary>
        /// Logic to decide preferred language for chinese locale
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="locale"></param>
        /// <returns></returns>
        private static string SetLanguageForChineseCulture(string culture, string locale)
        {
            string preferredLanguage = string.Empty;
            // CN and TW match in any case, and the culture is appended as given, so zh with tw
            // gives zh-tw. Other regions, such as HK, give en, and a null culture throws on
            // ToUpper.
            if (culture.ToUpper().Equals("CN") || culture.ToUpper().Equals("TW"))
            {
                preferredLanguage = locale + "-" + culture;
            }
            else
            {
                preferredLanguage = "en";
            }
            return preferredLanguage;
        }

        /// <summary>
        /// Helper method to convert phonehome server dto to case creation  request model
        /// </summary>
        /// <param name="phoneHomeServerDto">Log collection object</param>
        /// <param name="recommendationDto">Reported fault information</param>
        /// <returns>Phone home data object with data format suitable for Phonehome</returns>
        private CaseCreationRequestModel ConvertToCaseCreationRequest(PhoneHomeServerDto phoneHomeServerDto, RecommendationDto recommendationDto)
        {
            // The device details and sub client type are fetched here, and CaseCreationAlertsList
            // fetches them again on its own.
            DeviceDetails deviceDetails = CentralDataStore.GetDeviceDetailsAsync().GetAsyncResult();
            EProjectType subClientType = CentralDataStore.GetSubClientTypeAsync().GetAsyncResult();
            // The customer's company fallback uses recommendationDto.Device. The Device section of
            // the request uses the data store's device details instead.
            Customer customer = GetPhoneHomeCustomer(phoneHomeServerDto.PrimaryContact, phoneHomeServerDto.SecondaryContact, recommendationDto.Device);
            // customer.PrimaryContact is dereferenced throughout, so a primary contact is
            // required. The secondary contact reuses the primary contact's country and time zone,
            // and the access token is fetched synchronously from the account plugin while the
            // object is built.
            CaseCreationRequestModel caseCreationRequest = new CaseCreationRequestModel
            {
                Client = new CaseCreationClient
                {
                    Id = recommendationDto.RegistrationId,
                    Type = AlertManagementConstants.ClientType,
                    SubClientType = subClientType.ToString(),
                    Hostname = deviceDetails.GetHostNameByPii(deviceDetails.DeviceName),
                    IpAddress = deviceDetails.IPAddress,
                    Version = InstallDetails?.Version,
                    CompanyName = customer.Company,
                    CountryCodeISO = customer.CountryISO,
                    EmailOptIn = true,
                    ReportingOptIn = true,
                    RegistrationStatus = "ACTIVE",
                    PiiMaskingEnabled = false,
                    IdmAccessToken = MyAccount.GetAccessTokenAsync().GetAsyncResult(),
                    IsTdUser = false,
                    PrimaryContact = new PrimaryContact
                    {
                        FirstName = customer.PrimaryContact.FirstName,
                        LastName = customer.PrimaryContact.LastName,
                        Country = customer.PrimaryContact.ShippingAddress.Country,
                        TimeZone = customer.PrimaryContact.ShippingAddress.TimeZone,
                        PhoneNumber = customer.PrimaryContact.PrimaryNumber,
                        AlternatePhoneNumber = customer.PrimaryContact.AltrenatePhoneNumber,
                        FaxNumber = string.Empty,
                        EmailAddress = customer.PrimaryContact.Email,
                        AlternateEmailAddress = customer.PrimaryContact.AltrenateEmail,
                        PreferredContactMethod = customer.PrimaryContact.PreferedContactMethod,
                        PreferredContactTimeframe = customer.PrimaryContact.PreferedContactTimeFrame,
                        PreferredLanguage = customer.PrimaryContact.PreferedLanguage
                    },
                    SecondaryContact = customer.SecondaryContact != null ? new SecondaryContact
                    {
                        FirstName = customer.SecondaryContact.FirstName,
                        LastName = customer.SecondaryContact.LastName,
                        Country = customer.PrimaryContact.ShippingAddress.Country,    //primary contact for country
                        TimeZone = customer.PrimaryContact.ShippingAddress.TimeZone,   //primary contact for zone
                        PhoneNumber = customer.SecondaryContact.PrimaryNumber,
                        AlternatePhoneNumber = customer.SecondaryContact.AltrenatePhoneNumber,
                        FaxNumber = string.Empty,
                        EmailAddress = customer.SecondaryContact.Email,
                        AlternateEmailAddress = customer.SecondaryContact.AltrenateEmail,
                        PreferredContactMethod = customer.SecondaryContact.PreferedContactMethod,
                        PreferredContactTimeframe = customer.SecondaryContact.PreferedContactTimeFrame,
                        PreferredLanguage = customer.SecondaryContact.PreferedLanguage
                    } : null,
                    Shipping = ShippingAddres(customer)
                },
                Device = new CaseCreationDevice
                {
                    ServiceTag = deviceDetails.ServiceTag,
                    Name = deviceDetails.DeviceName,
                    Type = deviceDetails.Type,
                    Ip = deviceDetails.IPAddress,
                    Model = deviceDetails.Model,
                    Os = deviceDetails.OSArchitecture,
                    OsVersion = deviceDetails.OSVersion
                },
                Alerts = CaseCreationAlertsList(recommendationDto)
            };
            return caseCreationRequest;
        }

        /// <summary>
        /// Preparing shipping address object.
        /// </summary>
        /// <param name="customer"></param>
        /// <returns></returns>
        private static Shipping ShippingAddres(Customer customer)
        {
            // Only a null customer gives null. A customer without a secondary contact gets an
            // empty SecondaryContact object here, while the Client section sets it to null.
            if (customer == null)
            {
                return null;
            }
            return new Shipping
            {
                PrimaryContact = new PrimaryContact
                {
                    FirstName = customer.PrimaryContact.FirstName,
                    LastName = customer.PrimaryContact.LastName,
                    TimeZone = customer.PrimaryContact.ShippingAddress?.TimeZone,
                    PhoneNumber = customer.PrimaryContact.PrimaryNumber,
                    AlternatePhoneNumber = customer.PrimaryContact.AltrenatePhoneNumber,
                    EmailAddress = customer.PrimaryContact.Email,
                    Address = new AddressModel
                    {
                        AddressLine1 = customer.PrimaryContact.ShippingAddress?.AddressLine1,
                        AddressLine2 = customer.PrimaryContact.ShippingAddress?.AddressLine2,
                        AddressLine3 = customer.PrimaryContact.ShippingAddress?.AddressLine3,
                        City = customer.PrimaryContact.ShippingAddress?.City,
                        State = customer.PrimaryContact.ShippingAddress?.StateCode,
                        Zip = customer.PrimaryContact.ShippingAddress?.ZipOrPostalCode,
                        Country = customer.PrimaryContact.ShippingAddress?.Country
                    }
                },
                SecondaryContact = customer.SecondaryContact != null ? new SecondaryContact
                {
                    FirstName = customer.SecondaryContact.FirstName,
                    LastName = customer.SecondaryContact.LastName,
                    TimeZone = customer.SecondaryContact.ShippingAddress?.TimeZone,
                    PhoneNumber = customer.SecondaryContact.PrimaryNumber,
                    AlternatePhoneNumber = customer.SecondaryContact.AltrenatePhoneNumber,
                    EmailAddress = customer.SecondaryContact.Email,
                    Address = new AddressModel
                    {
                        AddressLine1 = customer.SecondaryContact.ShippingAddress?.AddressLine1,
                        AddressLine2 = customer.SecondaryContact.ShippingAddress?.AddressLine2,
                        AddressLine3 = customer.SecondaryContact.ShippingAddress?.AddressLine3,
                        City = customer.SecondaryContact.ShippingAddress?.City,
                        State = customer.SecondaryContact.ShippingAddress?.StateCode,
                        Zip = customer.SecondaryContact.ShippingAddress?.ZipOrPostalCode,
                        Country = customer.SecondaryContact.ShippingAddress?.Country
                    }
                } : new SecondaryContact()
            };
        }

        /// <summary>
        /// Method to create case creation alert list.
        /// </summary>
        /// <param name="recommendationDto"></param>
        /// <returns></returns>
        private List<CaseCreationAlert> CaseCreationAlertsList(RecommendationDto recommendationDto)
        {
            // The device details and sub client type are read once and shared by every alert in
            // the list.
            List<CaseCreationAlert> caseCreationAlertsList = [];
            DeviceDetails deviceDetails = CentralDataStore.GetDeviceDetailsAsync().GetAsyncResult();
            EProjectType subClientType = CentralDataStore.GetSubClientTypeAsync().GetAsyncResult();
            foreach (AlertDetails auertDetails in recommendationDto.FilteredAlerts)
            {
                // The computed flag is stored on the caller's alert before it selects SCHEDULED or
                // ON_DEMAND below.
                auertDetails.IsScheduledOrMonitoredAlert = ScheduledOrMonitoredAlert(auertDetails);
           
                var caseCreationAlert = new CaseCreationAlert
               {
                  TrapId = auertDetails.TrapId,
                  EventId = auertDetails.EventId,
                  EventSource = auertDetails.EventSource.ToString(),
                  PartSerialNo = auertDetails.EPpid
              };

                // Alerts without a recommendation keep a null RecommendationId, which the case
                // signature records as the text null.
                if (auertDetails.AlertRecommendations != null)
                {
                    if (auertDetails.AlertRecommendations.RecommendationId != null)
                    {
                        caseCreationAlert.RecommendationId = auertDetails.AlertRecommendations.RecommendationId;
                    }
                } 

                // A null RequestTechnician counts as false.
                caseCreationAlert.RequestTechnician = (auertDetails.RequestTechnician.HasValue && auertDetails.RequestTechnician.Value);
                caseCreationAlert.ServiceTag = deviceDetails.ServiceTag;
                caseCreationAlert.Code = auertDetails.EpsaValidationCode;
                // The alert's own FusId wins, and the dto's FusId is used when it is empty.
                // ConvertToRecommendationReq always uses the dto's value.
                caseCreationAlert.FileToken = string.IsNullOrEmpty(auertDetails.FusId) ? recommendationDto.FusId : auertDetails.FusId;
                caseCreationAlert.ServiceTag = deviceDetails.ServiceTag;
                // The alert's Unix timestamp is turned into a date and formatted with the module's
                // DateTimeFormat. The same conversion is used for recommendation requests.
                caseCreationAlert.Timestamp = auertDetails.AlertTimeStamp.ConvertToSystemDateTimeFromUnixTimeStamp().ToString(AlertManagement.DateTimeFormat);
                caseCreationAlert.AlertType = auertDetails.IsScheduledOrMonitoredAlert ? AlertType.SCHEDULED.ToString() : AlertType.ON_DEMAND.ToString();
                caseCreationAlert.AgentSource = subClientType.ToString().ToUpperInvariant();
                caseCreationAlert.Notes = string.Empty;
                caseCreationAlert.CaseSeverity = auertDetails.CaseSeverity.ToString();
                caseCreationAlert.Severity = auertDetails.Severity.ToString();
                caseCreationAlert.Message = auertDetails.AlertMessage;
                // Properties must be non-null here; each entry becomes a name/value pair.
                caseCreationAlert.Properties = new List<CaseCreationProperty>();
                foreach (var keyvalue in auertDetails.Properties)
                {
                    var caseCreationProperty = new CaseCreationProperty
                    {
                        Value = keyvalue.Value,
                        Name = keyvalue.Key
                    };
                    caseCreationAlert.Properties.Add(caseCreationProperty);
                } 
                caseCreationAlertsList.Add(caseCreationAlert);
            }

            return caseCreationAlertsList;
        }

        /// <summary>
        /// Check if scheduled or monitored or network alert
        /// </summary>
        /// <param name="alert">Alert object</param>
        /// <returns>true if event is scheduled or monitored or network alert</returns>
        private static bool ScheduledOrMonitoredAlert(AlertDetails alert)
        {
            // This returns true for the hardware schedule and hardware monitoring sources, and for
            // the software schedule only when the scan source is the hardware health schedule.
            // Every other alert is treated as on-demand.
            return ((alert.EventSource == EEventSource.InternalHardwareSchedule) || (alert.EventSource == EEventSource.InternalHardwareMonitoring)
                || ((alert.EventSource == EEventSource.InternalSoftwareSchedule)
                && ((alert.ScanSource == EScanSource.HardwareHealthSchedule)))); 
        }

        /// <summary>
        /// Helper method to convert phonehome server dto to request model
        /// </summary>
        /// <param name="recommendationReqDto">Log collection object</param>
        /// <returns>Recommendation data object with data format suitable for request</returns>
        private RecommendationRequestModel ConvertToRecommendationReq(RecommendationDto recommendationReqDto)
        {
            // A null dto returns an empty model whose Client and RecommendationRequest are left
            // unset.
            RecommendationRequestModel recommendationRequestModel = new();
            if (recommendationReqDto != null)
            {
                DeviceDetails deviceDetails = CentralDataStore.GetDeviceDetailsAsync().GetAsyncResult();
                EProjectType subClientType = CentralDataStore.GetSubClientTypeAsync().GetAsyncResult();
                recommendationRequestModel.Client = new RecommendationClient
                {
                    Id = recommendationReqDto.RegistrationId,
                    Type = AlertManagementConstants.ClientType,
                    SubType = subClientType.ToString()
                };
                recommendationRequestModel.RecommendationRequest = [];
                // One request is built per filtered alert, in the same order, and FilteredAlerts
                // must not be null. Unlike case creation, every request carries the dto's FusId as
                // its file token.
                foreach (var eventDeatils in recommendationReqDto.FilteredAlerts)
                {
                    RecommendationRequest recommendationReq = new()
                    {
                        AlertType = ScheduledOrMonitoredAlert(eventDeatils) ? AlertType.SCHEDULED.ToString() : AlertType.ON_DEMAND.ToString(),
                        AgentSource = subClientType.ToString().ToUpperInvariant(),
                        DeviceType = deviceDetails.Type,
                        EventId = eventDeatils.EventId,
                        EventSource = eventDeatils.EventSource.ToString(),
                        FileToken = recommendationReqDto.FusId,
                        Message = eventDeatils.AlertMessage,
                        Notes = string.Empty,
                        PartSerialNo = eventDeatils.EPpid,
                        RequestTechnician = eventDeatils.RequestTechnician,
                        Severity = eventDeatils.Severity.ToString(),
                        ServiceTag = deviceDetails.ServiceTag,
                        Timestamp = eventDeatils.AlertTimeStamp.ConvertToSystemDateTimeFromUnixTimeStamp().ToString(AlertManagement.DateTimeFormat),
                        TrapId = eventDeatils.TrapId,
                        Code = eventDeatils.EpsaValidationCode,
                        CaseSeverity = eventDeatils.CaseSeverity.ToString()
                    };
                    recommendationRequestModel.RecommendationRequest.Add(recommendationReq);
                }
            }
            return recommendationRequestModel;
        }

        /// <summary>
        /// Get Customer Contact model
        /// </summary>
        /// <param name="customerContact">Customer Contact</param>
        /// <returns>CustomerContact containing details for Api model</returns>
        private CustomerContact GetCustomerContact(CustomerContact customerContact)
        {
            // The address is copied into a new object so that the country can be replaced by its
            // code form without changing the caller's address. Without a shipping address the copy
            // stays empty and only gets the NA state code below.
            var shippingAddress = new Torritix.SupportAssist.Client.DomainModel.Address();
            if (customerContact.ShippingAddress != null)
            {
                customerContact.ShippingAddress.CopyTo(shippingAddress);
                shippingAddress.Country = GetCountryDetails(customerContact, true);
            }

            // The language is the contact's own preference, or else the processor's default. Only
            // the part before the first hyphen is kept as the locale; GetCulture picks the region
            // and GetPreferredLanguageForLocaleCulture combines the two. For example, pt-BR with
            // UI region BR and a matching lookup entry gives pt-BR.
            string defaultLanguage = customerContact.PreferedLanguage;

            if (string.IsNullOrEmpty(defaultLanguage))
            {
                defaultLanguage = _processor.GetPreferredLanguage();
            }

            string locale = defaultLanguage.Split('-')[0];
            string culture = GetCulture(locale);
            List<string> supportedLanguages = CentralDataStore.GetSupportedLanguagesAsync().GetAsyncResult();
            defaultLanguage = GetPreferredLanguageForLocaleCulture(locale, culture, supportedLanguages);

            // Contacts of type TorritixUs with no contact method default to telephone.
            if (string.IsNullOrEmpty(customerContact.PreferedContactMethod) && customerContact.ContactType == EContactType.TorritixUs)
            {
                // The default is written to the caller's contact before the copy, so it shows up
                // in both objects.
                customerContact.PreferedContactMethod = "telephone";
            }
            CustomerContact customer = new();
            // CopyTo fills the new contact. The language and shipping address are then overwritten
            // with the values worked out above.
            customerContact.CopyTo(customer);
            customer.PreferedLanguage = defaultLanguage;
            customer.ShippingAddress = shippingAddress;
            //transmit device does not send state code, so adding NA in its place. 
            customer.ShippingAddress.StateCode = !string.IsNullOrEmpty(customer.ShippingAddress.StateCode) ? customer.ShippingAddress.StateCode : "NA";
            if (customerContact.ContactType == EContactType.TorritixUs)
            {
                _logger.Info("State code is:" + customer.ShippingAddress.StateCode + " ");
            }

            return customer;
        }

        /// <summary>
        /// Method to get country codes details.
        /// </summary>
        /// <param name="customerContact"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        private string GetCountryDetails(CustomerContact customerContact, bool code)
        {
            _logger.Debug(nameof(GetCountryDetails));
            // There is no country to report without an address or with an empty country, so the
            // result is an empty string.
            if (customerContact.ShippingAddress == null)
                return string.Empty;
            if (string.IsNullOrEmpty(customerContact.ShippingAddress.Country))
                return string.Empty;
            // For the non-code form, the ISO 3166 helper is tried first. A result of "0" means no
            // match and falls through to splitting.
            if (!code)
            {
                string numericValue = Iso3166Helper.NumericIsoCode(customerContact.ShippingAddress.Country);
                if (!numericValue.Equals("0"))
                {
                    return numericValue;
                }
            }

            // Combined values are split on both ':' and '-'. The first part is returned for the
            // code form and the second for the other. For example, AA-BB gives AA with code true,
            // and BB with code false when the numeric lookup fails. A plain value is returned as
            // stored.
            if (customerContact.ShippingAddress.Country.Contains(':') || customerContact.ShippingAddress.Country.Contains('-'))
            {
                var countryArray = customerContact.ShippingAddress.Country.Split(':', '-');
                if (!code)
                {
                    return countryArray[1];
                }
                return countryArray[0];
            }

            return customerContact.ShippingAddress.Country;
        }

        /// <summary>
        /// Convert response string to case Details
        /// </summary>
        /// <param name="caseCreationResponseModel">Response String</param>
        /// <returns>Alert object list</returns>
        private List<CaseDetails> ConvertResponseToCaseDetailsList(CaseCreationResponseModel caseCreationResponseModel)
        {
            // A null reply gives an empty list without reading the device details.
            if (caseCreationResponseModel == null)
            {
                return [];
            }
            List<CaseDetails> caseDetailsList = [];
            DeviceDetails deviceDetails = CentralDataStore.GetDeviceDetailsAsync().GetAsyncResult();
            // One CaseDetails is built per alert response, and AlertResponseList must not be null.
            // The service tag comes from the data store, not from the reply.
            foreach (AlertResponse alertResponse in caseCreationResponseModel.AlertResponseList)
            {
                // A null SecureData takes the id from the alert's service request. Otherwise
                // GetCaseId reads it from the decrypted JSON, so every alert in the reply gets the
                // same id. The AccessKey is copied onto every case.
                var caseDetails = new CaseDetails
                {
                    CaseId = caseCreationResponseModel.SecureData == null ? alertResponse?.ServiceRequest.Id : GetCaseId(caseCreationResponseModel.SecureData),
                    ServiceTag = deviceDetails.ServiceTag,
                    ModifiedTime = DateTime.Now.ToUnixTimeStamp(),
                    AccessKey = caseCreationResponseModel.AccessKey,
                    
                };
                // A null alert response still yields a case with an id, service tag, access key
                // and modified time, but no other fields.
                if (alertResponse != null)
                {
                    caseDetails.SecureCaseId = caseCreationResponseModel.SecureData;
                    caseDetails.Title = alertResponse.ServiceRequest.Title;
                    caseDetails.Status = alertResponse.CaseStatus;
                    caseDetails.SubStatus = alertResponse.ServiceRequest.SubStatus;
                    caseDetails.CaseSource = alertResponse.ServiceRequest.Source;
                    caseDetails.Severity = alertResponse.ServiceRequest.Severity;
                    caseDetails.CreatedOn = alertResponse.ServiceRequest.CreatedOn;
                    caseDetails.ClosedOn = alertResponse.ServiceRequest.ClosedOn;
                    caseDetails.LastUpdatedOn = !string.IsNullOrEmpty(alertResponse.ServiceRequest.LastUpdateOn) ? alertResponse.ServiceRequest.LastUpdateOn : DateTime.Now.ToString();
                    caseDetails.IsProcessRetryRequired = alertResponse.ProcessRetryRequired;
                }
                caseDetails.ModifiedTime = DateTime.Now.ToUnixTimeStamp();
                caseDetailsList.Add(caseDetails);
            }
            return caseDetailsList;
        }

        /// <summary>
        /// Get caseId from secure data
        /// </summary>
        /// <param name="secureData"></param>
        /// <returns>CaseId</returns>
        private string GetCaseId(string secureData)
        {
            try
            {
                // SecureData is read as a JSON array of SecureData objects, and the first
                // element's Id is used. An empty array, the JSON literal null, a null string or
                // invalid JSON all give an empty string.
                var secureDataList = JsonSerializer.Deserialize<List<SecureData>>(secureData);
                return secureDataList?.FirstOrDefault()?.Id ?? string.Empty;
            }
            catch (Exception ex)
            {
                _logger.Error($"Error occurred while getting CaseId from secure data: {ex.Message}");
                return string.Empty;
            }
        }

        #endregion Case Query


        /// <summary>Check the Torritix/Partner Dispatch triggered or not, if not triggered then decide
        /// whether the case is created automatically.</summary>
        /// <param name="myAccount">IMyAccount instance</param>
        /// <param name="isDispatch">Whether a dispatch has been triggered</param>
        /// <returns>Enum: CaseRecoomendationStatus</returns>
        public ECaseRecommendationStatus GetCaseRecommendationStatus(IMyAccount myAccount, bool isDispatch)
        {
            // The app setting is read as a bool, with false as the default when it cannot be read
            // as one.
            bool isTorritixProUserEnabled = CentralDataStore.GetAppSettingsValueAsync
                        (EAppSetting.EnableTorritixProUserFlag).GetAsyncResult().GetBoolValueFromString(false);

            RegisterResponse registerResponse = CentralDataStore.GetRegistrationDetailsAsync().GetAsyncResult();

            // A registration counts only when it is not anonymous and has an id that is not blank.
            bool isRegistrationPresent = !registerResponse.IsAnonymousRegistration && !string.IsNullOrWhiteSpace(registerResponse.RegistrationId);

            // The setting alone is not enough. The policy feature state must be on and a
            // registration must be present, or the flag is cleared.
            if (isTorritixProUserEnabled)
            {
                // feature State for Torritix Pro user 
                isTorritixProUserEnabled = PolicyManager.GetFeatureStateAsync(EFeatureName.PERMIT_DPU_ACCESS, ELaunchContext.TorritixSupportAssist).GetAsyncResult() && isRegistrationPresent;
            }

            // The user type is read through the passed-in account, not through the MyAccount
            // plugin property, and both calls block until they finish.
            string token = myAccount.GetAccessTokenAsync().ConfigureAwait(false).GetAwaiter().GetResult();
            TechDirectUserResponse techDirectUserResponse = myAccount.GetTechDirectUserResponseAsync(token).ConfigureAwait(false).GetAwaiter().GetResult();
            // Auto case creation is chosen only when there is no dispatch, the user-type flag is
            // false, and the setting, feature state and registration all hold. For example, the
            // setting on with an anonymous registration gives ShowCaseCreationOption.
            bool isTechDirectUser = techDirectUserResponse != null && techDirectUserResponse.IsTechDirectUser;

            // Check if Torritix or Partner Dispatch has been triggered
            if (isDispatch || isTechDirectUser || !isTorritixProUserEnabled)
            {
                _logger.Info("Proceed to show case creation option.");
                return ECaseRecommendationStatus.ShowCaseCreationOption;
            }

            // If not triggered, and if the TorritixProUserFlag is set to true, then it is a Torritix Pro user
            // In that case execute the auto case creation
            _logger.Info("Proceed to auto case creation.");
            return ECaseRecommendationStatus.AutoCaseCreation;
        }

        /// <summary>Checks whether the site is enabled to use the assist module for the service provider or not.</summary>
        /// <returns>True, if enabled else false.</returns>
        public bool ValidateSiteConfiguration()
        {
            // Always returns true, so callers never see a disabled site from this class.
            return true;
        }

        /// <summary>Determines whether the service provider needs to include contact information for the case or not.</summary>
        /// <returns>True, if needed else false.</returns>
        public bool IsContactRequiredForCase()
        {
            // Always returns true, so contact information is always requested for cases.
            return true;
        }
    }
}
