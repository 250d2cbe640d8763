using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.SupportAssistTechDirectService
{
    /// <summary>
    /// Client installation record that wraps the DeviceDto. Locale has an internal setter, so only
    /// code in this assembly assigns it, and a System.Text.Json read may leave it null. The boolean
    /// flags default to false when unset, although the comments describe EmailOptIn and
    /// ReportingOptIn as always true, so the sender has to set them explicitly.
    /// RegStatusModifiedDate is a string the caller formats as MM/dd/yyyy, for example 03/07/2024,
    /// and it is sent only for registered or unregistered status, not preregistered. GroupName
    /// appears here and on DeviceDto, and the shown code does not keep the two in step.
    /// SymmetricKey and IdmAccessToken are serialized like any other field.
    /// </summary>
    [DataContract]
    public class ClientDto
    {
        /// <summary>
        /// GUID identifier of the ClientSentDevice record.
        /// </summary>
        [JsonPropertyName("id")]
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// This property will be sent as Client
        /// </summary>
        [JsonPropertyName("type")]
        [DataMember(Name = "type")]
        public string Type { get; set; }

        /// <summary>
        /// SupportAssist
        /// </summary>
        [JsonPropertyName("clientType")]
        [DataMember(Name = "clientType")]
        public string ClientType { get; set; }

        /// <summary>
        /// Default As Desktop
        /// More Details will be Captured in Notes
        /// </summary>
        [JsonPropertyName("subClientType")]
        [DataMember(Name = "subClientType")]
        public string SubClientType { get; set; }

        /// <summary>
        /// SupportAssist Hostname
        /// </summary>
        [JsonPropertyName("hostName")]
        [DataMember(Name = "hostName")]
        public string HostName { get; set; }

        /// <summary>
        /// SupportAssist Public IP Address
        /// </summary>
        [JsonPropertyName("ipaddress")]
        [DataMember(Name = "ipaddress")]
        public string IpAddress { get; set; }

        /// <summary>
        /// Version of SupportAssist used to Send Entitlement
        /// </summary>
        [JsonPropertyName("version")]
        [DataMember(Name = "version")]
        public string Version { get; set; }

        /// <summary>
        /// Customer Company Name
        /// </summary>
        [JsonPropertyName("companyName")]
        [DataMember(Name = "companyName")]
        public string CompanyName { get; set; }

        /// <summary>
        /// Customer Location ISO
        /// </summary>
        [JsonPropertyName("countryCodeISO")]
        [DataMember(Name = "countryCodeISO")]
        public string CountryCodeIso { get; set; }

        /// <summary>
        /// Value of Marketing Please notify me option
        /// Always TRUE
        /// </summary>
        [JsonPropertyName("emailOptIn")]
        [DataMember(Name = "emailOptIn")]
        public bool EmailOptIn { get; set; }

        /// <summary>
        /// Value of SwitchToConnectivity
        /// Deprecated
        /// </summary>
        [JsonPropertyName("enableConnectivity")]
        [DataMember(Name = "enableConnectivity")]
        public bool EnableConnectivity { get; set; }

        /// <summary>
        /// Always TRUE
        /// </summary>
        [JsonPropertyName("reportingOptIn")]
        [DataMember(Name = "reportingOptIn")]
        public bool ReportingOptIn { get; set; }

        /// <summary>
        /// Type of PreRegistration
        /// </summary>
        [JsonPropertyName("registrationStatus")]
        [DataMember(Name = "registrationStatus")]
        public string RegistrationStatus { get; set; }

        /// <summary>
        /// RegistrationComments
        /// Deprecated
        /// </summary>
        [JsonPropertyName("registrationComments")]
        [DataMember(Name = "registrationComments")]
        public string RegistrationComments { get; set; }

        /// <summary>
        ///  If registrationStatus is unregistered or registered. This needs to be sent. 
        ///  If preregistered don't send.
        ///  Format MM/dd/yyyy
        /// </summary>
        [JsonPropertyName("regstatusModifiedDate")]
        [DataMember(Name = "regstatusModifiedDate")]
        public string RegStatusModifiedDate { get; set; }

        /// <summary>
        /// Agent Version.
        /// </summary>
        [JsonPropertyName("policyVersion")]
        [DataMember(Name = "policyVersion")]
        public string PolicyVersion { get; set; }

        /// <summary>
        /// IdmAccessToken
        /// </summary>
        [JsonPropertyName("idmAccessToken")]
        [DataMember(Name = "idmAccessToken")]
        public string IdmAccessToken { get; set; }

        /// <summary>
        /// ClientSentDevice
        /// </summary>
        [JsonPropertyName("device")]
        [DataMember(Name = "device")]
        public DeviceDto Device { get; set; }

        /// <summary>
        /// GroupName
        /// </summary>
        [JsonPropertyName("groupName")]
        [DataMember(Name = "groupName")]
        public string GroupName { get; set; }

        /// <summary>
        /// Session Encryption Key
        /// </summary>
        [JsonPropertyName("symmetricKey")]
        [DataMember(Name = "symmetricKey")]
        public string SymmetricKey { get; set; }

        /// <summary>
        /// Additional notes
        /// </summary>
        [JsonPropertyName("notes")]
        [DataMember(Name = "notes")]
        public string Notes { get; set; }

        /// <summary>
        /// Locale
        /// </summary>
        [JsonPropertyName("locale")]
        [DataMember(Name = "locale")]
        public string Locale { get; internal set; }
    }
}
