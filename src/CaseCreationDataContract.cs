/*
 * Defines the body of a case creation request. A request holds one client, one device and a list
 * of alerts; the client nests primary and secondary contacts plus a shipping block with its own
 * contact pair, and every contact nests an address. Each property has a JsonPropertyName for
 * System.Text.Json and a DataMember for data contract serializers with the same camelCase name, so
 * both produce the same field names. The classes hold no logic and no validation: values are
 * whatever the caller sets, and unset references stay null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{
    /// <summary>
    /// DataContract makes serialization opt-in, so DataContractSerializer writes only members
    /// marked DataMember. A new property without that attribute is left out of that format, while
    /// System.Text.Json would still write it.
    /// </summary>
    [DataContract]
    public class CaseCreationRequestModel
    {
        /// <summary>
        /// The two attribute names must stay identical; renaming only one makes the JSON and data
        /// contract outputs disagree for the same object.
        /// </summary>
        [JsonPropertyName("client")]
        [DataMember(Name = "client")]
        public CaseCreationClient Client
        {
            get; set;
        }

        [JsonPropertyName("device")]
        [DataMember(Name = "device")]
        public CaseCreationDevice Device
        {
            get; set;
        }

        /// <summary>
        /// A null list and an empty list differ on the wire: with default System.Text.Json options
        /// a null list is written as null, while an empty list is written as [].
        /// </summary>
        [JsonPropertyName("alerts")]
        [DataMember(Name = "alerts")]
        public List<CaseCreationAlert> Alerts
        {
            get; set;
        }
    }
    /// <summary>
    /// Describes one alert. No DataMember sets Order, so a data contract serializer writes these
    /// members in alphabetical order, while System.Text.Json follows declaration order.
    /// </summary>
    [DataContract]
    public class CaseCreationAlert
    {
        [JsonPropertyName("trapId")]
        [DataMember(Name = "trapId")]
        public string TrapId
        {
            get; set;
        }

        [JsonPropertyName("eventId")]
        [DataMember(Name = "eventId")]
        public string EventId
        {
            get; set;
        }

        [JsonPropertyName("eventSource")]
        [DataMember(Name = "eventSource")]
        public string EventSource
        {
            get; set;
        }

        [JsonPropertyName("partSerialNo")]
        [DataMember(Name = "partSerialNo")]
        public string PartSerialNo
        {
            get; set;
        }

        [JsonPropertyName("recommendationId")]
        [DataMember(Name = "recommendationId")]
        public string RecommendationId
        {
            get; set;
        }

        /// <summary>
        /// Typed as object, so System.Text.Json serializes the stored value by its runtime type and
        /// fills the property with a JsonElement on deserialization. A data contract serializer
        /// fails on a runtime type that is neither primitive nor a registered known type.
        /// </summary>
        [JsonPropertyName("requestTechnician")]
        [DataMember(Name = "requestTechnician")]
        public object RequestTechnician
        {
            get; set;
        }

        [JsonPropertyName("serviceTag")]
        [DataMember(Name = "serviceTag")]
        public string ServiceTag
        {
            get; set;
        }

        /// <summary>
        /// Uses the same object typing as RequestTechnician: a string, number or nested object all
        /// fit here, and the wire shape depends on what the caller assigns.
        /// </summary>
        [JsonPropertyName("code")]
        [DataMember(Name = "code")]
        public object Code
        {
            get; set;
        }

        [JsonPropertyName("fileToken")]
        [DataMember(Name = "fileToken")]
        public string FileToken
        {
            get; set;
        }

        /// <summary>
        /// Kept as a string, so no date format is enforced here; whatever text the caller formats
        /// is sent as is.
        /// </summary>
        [JsonPropertyName("timestamp")]
        [DataMember(Name = "timestamp")]
        public string Timestamp
        {
            get; set;
        }

        [JsonPropertyName("alertType")]
        [DataMember(Name = "alertType")]
        public string AlertType
        {
            get; set;
        }

        [JsonPropertyName("agentSource")]
        [DataMember(Name = "agentSource")]
        public string AgentSource
        {
            get; set;
        }

        [JsonPropertyName("notes")]
        [DataMember(Name = "notes")]
        public string Notes
        {
            get; set;
        }

        /// <summary>
        /// CaseSeverity and Severity are separate free-text fields; nothing here ties one to the
        /// other or checks their values.
        /// </summary>
        [JsonPropertyName("caseSeverity")]
        [DataMember(Name = "caseSeverity")]
        public string CaseSeverity
        {
            get; set;
        }

        [JsonPropertyName("severity")]
        [DataMember(Name = "severity")]
        public string Severity
        {
            get; set;
        }

        [JsonPropertyName("message")]
        [DataMember(Name = "message")]
        public string Message
        {
            get; set;
        }

        /// <summary>
        /// Name and value pairs carried with the alert beyond its fixed fields.
        /// </summary>
        [JsonPropertyName("properties")]
        [DataMember(Name = "properties")]
        public List<CaseCreationProperty> Properties
        {
            get; set;
        }
    }
    /// <summary>
    /// A plain name and value pair, both strings; this type does not prevent duplicate names in the
    /// list.
    /// </summary>
    [DataContract]
    public class CaseCreationProperty
    {
        [JsonPropertyName("name")]
        [DataMember(Name = "name")]
        public string Name
        {
            get; set;
        }
        [JsonPropertyName("value")]
        [DataMember(Name = "value")]
        public string Value
        {
            get; set;
        }
    }
    /// <summary>
    /// Describes the sending client, including opt-in flags, a token, and contact and shipping
    /// details.
    /// </summary>
    [DataContract]
    public class CaseCreationClient
    {
        [JsonPropertyName("type")]
        [DataMember(Name = "type")]
        public string Type
        {
            get; set;
        }

        [JsonPropertyName("profileId")]
        [DataMember(Name = "profileId")]
        public string ProfileId
        {
            get; set;
        }

        [JsonPropertyName("id")]
        [DataMember(Name = "id")]
        public string Id
        {
            get; set;
        }

        [JsonPropertyName("subClientType")]
        [DataMember(Name = "subClientType")]
        public string SubClientType
        {
            get; set;
        }

        [JsonPropertyName("hostname")]
        [DataMember(Name = "hostname")]
        public string Hostname
        {
            get; set;
        }

        [JsonPropertyName("ipAddress")]
        [DataMember(Name = "ipAddress")]
        public string IpAddress
        {
            get; set;
        }

        [JsonPropertyName("version")]
        [DataMember(Name = "version")]
        public string Version
        {
            get; set;
        }

        [JsonPropertyName("companyName")]
        [DataMember(Name = "companyName")]
        public string CompanyName
        {
            get; set;
        }

        /// <summary>
        /// The ISO suffix keeps its capitals on the wire because the attributes spell the name out
        /// exactly.
        /// </summary>
        [JsonPropertyName("countryCodeISO")]
        [DataMember(Name = "countryCodeISO")]
        public string CountryCodeISO
        {
            get; set;
        }

        /// <summary>
        /// The bool fields here cannot be null, so an unset flag is always sent as false and an
        /// absent field reads back as false.
        /// </summary>
        [JsonPropertyName("emailOptIn")]
        [DataMember(Name = "emailOptIn")]
        public bool EmailOptIn
        {
            get; set;
        }

        [JsonPropertyName("reportingOptIn")]
        [DataMember(Name = "reportingOptIn")]
        public bool ReportingOptIn
        {
            get; set;
        }

        [JsonPropertyName("registrationStatus")]
        [DataMember(Name = "registrationStatus")]
        public string RegistrationStatus
        {
            get; set;
        }

        /// <summary>
        /// Only a flag carried in the request; these classes do no masking themselves.
        /// </summary>
        [JsonPropertyName("piiMaskingEnabled")]
        [DataMember(Name = "piiMaskingEnabled")]
        public bool PiiMaskingEnabled
        {
            get; set;
        }

        [JsonPropertyName("idmAccessToken")]
        [DataMember(Name = "idmAccessToken")]
        public string IdmAccessToken
        {
            get; set;
        }

        [JsonPropertyName("isTdUser")]
        [DataMember(Name = "isTdUser")]
        public bool IsTdUser
        {
            get; set;
        }

        /// <summary>
        /// PrimaryContact and SecondaryContact have the same fields but are distinct types, so a
        /// value of one cannot be assigned to the other without copying each field.
        /// </summary>
        [JsonPropertyName("primaryContact")]
        [DataMember(Name = "primaryContact")]
        public PrimaryContact PrimaryContact
        {
            get; set;
        }

        [JsonPropertyName("secondaryContact")]
        [DataMember(Name = "secondaryContact")]
        public SecondaryContact SecondaryContact
        {
            get; set;
        }

        /// <summary>
        /// Shipping reuses the same two contact types as a second, independent contact pair;
        /// setting the client contacts does not fill these.
        /// </summary>
        [JsonPropertyName("shipping")]
        [DataMember(Name = "shipping")]
        public Shipping Shipping
        {
            get; set;
        }
    }

    /// <summary>
    /// Describes the one device named in the request; each alert also has its own ServiceTag, and
    /// nothing here checks that the two match.
    /// </summary>
    [DataContract]
    public class CaseCreationDevice
    {
        [JsonPropertyName("serviceTag")]
        [DataMember(Name = "serviceTag")]
        public string ServiceTag
        {
            get; set;
        }

        [JsonPropertyName("name")]
        [DataMember(Name = "name")]
        public string Name
        {
            get; set;
        }

        [JsonPropertyName("type")]
        [DataMember(Name = "type")]
        public string Type
        {
            get; set;
        }

        [JsonPropertyName("ip")]
        [DataMember(Name = "ip")]
        public string Ip
        {
            get; set;
        }

        [JsonPropertyName("model")]
        [DataMember(Name = "model")]
        public string Model
        {
            get; set;
        }

        [JsonPropertyName("os")]
        [DataMember(Name = "os")]
        public string Os
        {
            get; set;
        }

        [JsonPropertyName("osVersion")]
        [DataMember(Name = "osVersion")]
        public string OsVersion
        {
            get; set;
        }

        /// <summary>
        /// A non-nullable flag that defaults to false when not set.
        /// </summary>
        [JsonPropertyName("diagnosticOptIn")]
        [DataMember(Name = "diagnosticOptIn")]
        public bool DiagnosticOptIn
        {
            get; set;
        }

        [JsonPropertyName("subType")]
        [DataMember(Name = "subType")]
        public string SubType
        {
            get; set;
        }

        [JsonPropertyName("family")]
        [DataMember(Name = "family")]
        public string Family
        {
            get; set;
        }

        [JsonPropertyName("make")]
        [DataMember(Name = "make")]
        public string Make
        {
            get; set;
        }
    }
    /// <summary>
    /// Contact details; every field is free text except PreferredContactHours and Address.
    /// </summary>
    [DataContract]
    public class PrimaryContact
    {
        [JsonPropertyName("firstName")]
        [DataMember(Name = "firstName")]
        public string FirstName
        {
            get; set;
        }

        [JsonPropertyName("lastName")]
        [DataMember(Name = "lastName")]
        public string LastName
        {
            get; set;
        }

        [JsonPropertyName("country")]
        [DataMember(Name = "country")]
        public string Country
        {
            get; set;
        }

        [JsonPropertyName("timeZone")]
        [DataMember(Name = "timeZone")]
        public string TimeZone
        {
            get; set;
        }

        [JsonPropertyName("phoneNumber")]
        [DataMember(Name = "phoneNumber")]
        public string PhoneNumber
        {
            get; set;
        }

        [JsonPropertyName("alternatePhoneNumber")]
        [DataMember(Name = "alternatePhoneNumber")]
        public string AlternatePhoneNumber
        {
            get; set;
        }

        [JsonPropertyName("faxNumber")]
        [DataMember(Name = "faxNumber")]
        public string FaxNumber
        {
            get; set;
        }

        [JsonPropertyName("emailAddress")]
        [DataMember(Name = "emailAddress")]
        public string EmailAddress
        {
            get; set;
        }

        [JsonPropertyName("alternateEmailAddress")]
        [DataMember(Name = "alternateEmailAddress")]
        public string AlternateEmailAddress
        {
            get; set;
        }

        [JsonPropertyName("preferredContactMethod")]
        [DataMember(Name = "preferredContactMethod")]
        public string PreferredContactMethod
        {
            get; set;
        }

        [JsonPropertyName("preferredContactTimeframe")]
        [DataMember(Name = "preferredContactTimeframe")]
        public string PreferredContactTimeframe
        {
            get; set;
        }

        [JsonPropertyName("preferredLanguage")]
        [DataMember(Name = "preferredLanguage")]
        public string PreferredLanguage
        {
            get; set;
        }

        /// <summary>
        /// Typed as object like the alert's Code, so its wire shape follows the runtime value, and
        /// it reads back as a JsonElement under System.Text.Json.
        /// </summary>
        [JsonPropertyName("preferredContactHours")]
        [DataMember(Name = "preferredContactHours")]
        public object PreferredContactHours
        {
            get; set;
        }

        /// <summary>
        /// One AddressModel type serves both contact classes, so a change to it changes the address
        /// shape of both contacts.
        /// </summary>
        [JsonPropertyName("address")]
        [DataMember(Name = "address")]
        public AddressModel Address
        {
            get; set;
        }
    }

    /// <summary>
    /// Postal address with three free-text lines; any line the caller does not set stays null and
    /// is sent as null under default options.
    /// </summary>
    [DataContract]
    public class AddressModel
    {
        [JsonPropertyName("addressLine1")]
        [DataMember(Name = "addressLine1")]
        public string AddressLine1
        {
            get; set;
        }

        [JsonPropertyName("addressLine2")]
        [DataMember(Name = "addressLine2")]
        public string AddressLine2
        {
            get; set;
        }

        [JsonPropertyName("addressLine3")]
        [DataMember(Name = "addressLine3")]
        public string AddressLine3
        {
            get; set;
        }

        [JsonPropertyName("city")]
        [DataMember(Name = "city")]
        public string City
        {
            get; set;
        }

        [JsonPropertyName("state")]
        [DataMember(Name = "state")]
        public string State
        {
            get; set;
        }

        [JsonPropertyName("zip")]
        [DataMember(Name = "zip")]
        public string Zip
        {
            get; set;
        }

        [JsonPropertyName("country")]
        [DataMember(Name = "country")]
        public string Country
        {
            get; set;
        }
    }

    /// <summary>
    /// Mirrors PrimaryContact field for field, including the wire names, so both serialize to the
    /// same shape.
    /// </summary>
    [DataContract]
    public class SecondaryContact
    {
        [JsonPropertyName("firstName")]
        [DataMember(Name = "firstName")]
        public string FirstName
        {
            get; set;
        }

        [JsonPropertyName("lastName")]
        [DataMember(Name = "lastName")]
        public string LastName
        {
            get; set;
        }

        [JsonPropertyName("country")]
        [DataMember(Name = "country")]
        public string Country
        {
            get; set;
        }

        [JsonPropertyName("timeZone")]
        [DataMember(Name = "timeZone")]
        public string TimeZone
        {
            get; set;
        }

        [JsonPropertyName("phoneNumber")]
        [DataMember(Name = "phoneNumber")]
        public string PhoneNumber
        {
            get; set;
        }

        [JsonPropertyName("alternatePhoneNumber")]
        [DataMember(Name = "alternatePhoneNumber")]
        public string AlternatePhoneNumber
        {
            get; set;
        }

        [JsonPropertyName("faxNumber")]
        [DataMember(Name = "faxNumber")]
        public string FaxNumber
        {
            get; set;
        }

        [JsonPropertyName("emailAddress")]
        [DataMember(Name = "emailAddress")]
        public string EmailAddress
        {
            get; set;
        }

        [JsonPropertyName("alternateEmailAddress")]
        [DataMember(Name = "alternateEmailAddress")]
        public string AlternateEmailAddress
        {
            get; set;
        }

        [JsonPropertyName("preferredContactMethod")]
        [DataMember(Name = "preferredContactMethod")]
        public string PreferredContactMethod
        {
            get; set;
        }

        [JsonPropertyName("preferredContactTimeframe")]
        [DataMember(Name = "preferredContactTimeframe")]
        public string PreferredContactTimeframe
        {
            get; set;
        }

        [JsonPropertyName("preferredLanguage")]
        [DataMember(Name = "preferredLanguage")]
        public string PreferredLanguage
        {
            get; set;
        }

        [JsonPropertyName("preferredContactHours")]
        [DataMember(Name = "preferredContactHours")]
        public object PreferredContactHours
        {
            get; set;
        }

        [JsonPropertyName("address")]
        [DataMember(Name = "address")]
        public AddressModel Address
        {
            get; set;
        }
    }

    /// <summary>
    /// Holds only a contact pair for shipping and has no address fields of its own; addresses come
    /// from each contact's Address.
    /// </summary>
    [DataContract]
    public class Shipping
    {
        [JsonPropertyName("primaryContact")]
        [DataMember(Name = "primaryContact")]
        public PrimaryContact PrimaryContact
        {
            get; set;
        }

        [JsonPropertyName("secondaryContact")]
        [DataMember(Name = "secondaryContact")]
        public SecondaryContact SecondaryContact
        {
            get; set;
        }
    }
}
