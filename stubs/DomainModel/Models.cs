// Stand-in for the agent maker's DomainModel library: the data types the AlertManagement plug-in uses.
namespace Torritix.SupportAssist.Client.DomainModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>One alert with its recommendation.</summary>
    public class AlertDetails
    {
        public string TrapId { get; set; }
        public string EventId { get; set; }
        public EEventSource EventSource { get; set; }
        public EScanSource ScanSource { get; set; }
        public ESeverity Severity { get; set; }
        public ECaseSeverity CaseSeverity { get; set; }
        public string AlertMessage { get; set; }
        public long AlertTimeStamp { get; set; }
        public long ModifiedTime { get; set; }
        public bool IsScheduledOrMonitoredAlert { get; set; }
        public bool IsEnqueued { get; set; }
        public bool? RequestTechnician { get; set; }
        public string EPpid { get; set; }
        public string EpsaValidationCode { get; set; }
        public string BatchId { get; set; }
        public string FusId { get; set; }
        public string CaseId { get; set; }
        public string DiagFilePath { get; set; }
        public string Entitlements { get; set; }
        public EAlertResolutionType ResolutionType { get; set; }
        public EAlertStatus AlertStatus { get; set; }
        public AlertRecommendations AlertRecommendations { get; set; } = new AlertRecommendations();
        public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
        public BsodAlertDetails BsodAlertDetails { get; set; }
        public BsodWerAlertDetails BsodWERAlertDetails { get; set; }
        public FreeFallAlertDetails FreeFallAlertDetails { get; set; }
    }

    /// <summary>Recommendation the server gave for an alert.</summary>
    public class AlertRecommendations
    {
        public string RecommendationId { get; set; }
        public string RecommendationCode { get; set; }
        public string RecommendationMessage { get; set; }
        public ERecommendationStatus RecommendationStatus { get; set; }
        public bool IsProcessRetryRequired { get; set; }
        public string ODEDiagnosticId { get; set; }
        public long RecommendationDateTime { get; set; }
        public EReplacebleUnitType ReplacebleUnit { get; set; }
        public EAlertServiceType RecommendedServiceType { get; set; }
        public EAlertServiceType ServiceType { get; set; }
    }

    /// <summary>Blue screen details of a DDV alert.</summary>
    public class BsodAlertDetails
    {
        public string BugCheckCode { get; set; }
        public string Parameter1 { get; set; }
        public string Parameter2 { get; set; }
        public string Parameter3 { get; set; }
        public string Parameter4 { get; set; }
        public string DeviceName { get; set; }
        public string DriverVersion { get; set; }
        public string DriverPath { get; set; }
        public string ReportId { get; set; }
        public DateTime BsodTimeStamp { get; set; }
    }

    /// <summary>Blue screen details reported through Windows Error Reporting.</summary>
    public class BsodWerAlertDetails
    {
        public string BugCheckCode { get; set; }
        public string Parameter1 { get; set; }
        public string Parameter2 { get; set; }
        public string Parameter3 { get; set; }
        public string Parameter4 { get; set; }
        public string OSVersion { get; set; }
        public string ServicePack { get; set; }
        public string Product { get; set; }
        public string BucketType { get; set; }
        public string BugCheckDescription { get; set; }
        public DateTime EventLoggedTime { get; set; }
        public string FaultBucket { get; set; }
        public string ReportId { get; set; }
    }

    /// <summary>Free fall details of a DDV alert.</summary>
    public class FreeFallAlertDetails
    {
        public string End_FileTimestamp { get; set; }
        public string Start_FileTimestamp { get; set; }
        public string Fall_Height_In_Centimeters { get; set; }
    }

    /// <summary>Common base of scan results.</summary>
    public class ScanResultBase
    {
        public string Type { get; set; }
    }

    /// <summary>A support case.</summary>
    public class CaseDetails : ScanResultBase
    {
        public string CaseId { get; set; }
        public string SecureCaseId { get; set; }
        public string AccessKey { get; set; }
        public string ServiceTag { get; set; }
        public string Title { get; set; }
        public string Status { get; set; }
        public string SubStatus { get; set; }
        public string Severity { get; set; }
        public string CaseSource { get; set; }
        public string CreatedOn { get; set; }
        public string ClosedOn { get; set; }
        public string LastUpdatedOn { get; set; }
        public long ModifiedTime { get; set; }
        public bool IsProcessRetryRequired { get; set; }
        public string ErrorDescription { get; set; }
    }

    /// <summary>The device the agent runs on.</summary>
    public class DeviceDetails
    {
        public string ServiceTag { get; set; }
        public string DeviceName { get; set; }
        public string Type { get; set; }
        public string Model { get; set; }
        public string Company { get; set; }
        public string IPAddress { get; set; }
        public string MacAddress { get; set; }
        public string OSArchitecture { get; set; }
        public string OSVersion { get; set; }
        public string IdentificationInformation { get; set; }
    }

    /// <summary>Where and which build of the agent is installed.</summary>
    public class InstallDetails
    {
        public string Version { get; set; }
        public string Build { get; set; }
        public string ProgramDataDir { get; set; }
        public string ProgramDataDDVDir { get; set; }
    }

    /// <summary>Registration of the device.</summary>
    public class RegisterResponse
    {
        public string RegistrationId { get; set; }
        public bool IsAnonymousRegistration { get; set; }
    }

    /// <summary>A customer contact.</summary>
    public class CustomerContact
    {
        public EContactType ContactType { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string Email { get; set; }
        public string AltrenateEmail { get; set; }
        public string PrimaryNumber { get; set; }
        public string AltrenatePhoneNumber { get; set; }
        public string PreferedLanguage { get; set; }
        public string PreferedContactMethod { get; set; }
        public string PreferedContactTimeFrame { get; set; }
        public Address ShippingAddress { get; set; }
    }

    /// <summary>A postal address.</summary>
    public class Address
    {
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string City { get; set; }
        public string StateCode { get; set; }
        public string ZipOrPostalCode { get; set; }
        public string Country { get; set; }
        public string TimeZone { get; set; }
    }

    /// <summary>Customer and contacts sent with a case.</summary>
    public class Customer
    {
        public string Company { get; set; }
        public string CountryISO { get; set; }
        public CustomerContact PrimaryContact { get; set; }
        public CustomerContact SecondaryContact { get; set; }
    }

    /// <summary>A language and one of its cultures.</summary>
    public class LanguageDetails
    {
        public string Language { get; set; }
        public string Culture { get; set; }
    }

    /// <summary>Alerts and identity sent for a recommendation or a case.</summary>
    public class RecommendationDto
    {
        public IEnumerable<AlertDetails> FilteredAlerts { get; set; }
        public string BatchId { get; set; }
        public string FusId { get; set; }
        public string RegistrationId { get; set; }
        public string AccessToken { get; set; }
        public DeviceDetails Device { get; set; }
        public bool IsTdAccount { get; set; }
        public bool IsAnonymousUpload { get; set; }
        public string PolicyVersion { get; set; }
    }

    /// <summary>Contacts sent with a case.</summary>
    public class PhoneHomeServerDto
    {
        public CustomerContact PrimaryContact { get; set; }
        public CustomerContact SecondaryContact { get; set; }
    }

    /// <summary>Code and message of a server answer.</summary>
    public class ResponseDetails
    {
        public int Code { get; set; }
        public string Message { get; set; }
    }

    /// <summary>Identity sent with a TechDirect recommendation request.</summary>
    public class AlertRequest
    {
        public string ServiceTag { get; set; }
        public string JWTToken { get; set; }
        public string TenatiD { get; set; }
        public string FusId { get; set; }
        public bool IsAnonymousUpload { get; set; }
        public DeviceDetails DeviceDetails { get; set; }
    }

    /// <summary>Identity sent with a TechDirect case request.</summary>
    public class CaseRequestDto
    {
        public string ServiceTag { get; set; }
        public string JWTToken { get; set; }
        public string TenatiD { get; set; }
        public string Reason { get; set; }
        public DeviceDetails DeviceDetails { get; set; }
        public CustomerContact PrimaryContact { get; set; }
    }

    /// <summary>Whether the signed-in account is a TechDirect user.</summary>
    public class TechDirectUserResponse
    {
        public bool IsTechDirectUser { get; set; }
    }

    /// <summary>Batch and file ids of an upload.</summary>
    public class FileUploadResponse
    {
        public string BatchId { get; set; }
        public string FusId { get; set; }
    }

    /// <summary>How a scheduled event is triggered.</summary>
    public class SchedulerConfiguration
    {
        public PrimaryTriggerCondition PrimaryTriggerCondition { get; set; }
        public int TimeIntervalInMinutes { get; set; }
        public int EventId { get; set; }
        public string EventSource { get; set; }
    }

    /// <summary>Identity of an agent plug-in.</summary>
    public class AgentPluginInfo
    {
        public string PluginName { get; set; }
        public Guid PluginGuid { get; set; }
        public string PluginVersion { get; set; }
        public string PluginDescription { get; set; }
        public string PluginApiVersion { get; set; }
    }
}
