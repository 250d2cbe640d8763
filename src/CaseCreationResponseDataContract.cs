/*
 * Defines the reply to a case creation request. A top-level model holds one entitlement, a list of
 * per-alert responses and two string fields, and each alert response may nest a resolution and a
 * service request. As in the request types, each property has matching JsonPropertyName and
 * DataMember names, so System.Text.Json and data contract serializers read the same fields. Fields
 * missing from a reply keep their defaults: null for strings and objects, and false for flags.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{
    [DataContract]
    public class CaseCreationResponseModel
    {
        [JsonPropertyName("entitlement")]
        [DataMember(Name = "entitlement")]
        public Entitlement Entitlement
        {
            get; set;
        }

        /// <summary>
        /// Stays null when the reply has no alertResponseList, so readers need a null check before
        /// enumerating it.
        /// </summary>
        [JsonPropertyName("alertResponseList")]
        [DataMember(Name = "alertResponseList")]
        public List<AlertResponse> AlertResponseList
        {
            get; set;
        }

        /// <summary>
        /// Declared as a string, so the value is taken as raw text and is not parsed into the
        /// SecureData class defined below.
        /// </summary>
        [JsonPropertyName("secureData")]
        [DataMember(Name = "secureData")]
        public string SecureData
        {
            get; set;
        }

        [JsonPropertyName("accessKey")]
        [DataMember(Name = "accessKey")]
        public string AccessKey
        {
            get; set;
        }
    }
    /// <summary>
    /// One entry per alert response; ServiceTag and RecommendationId use the same wire names as the
    /// matching fields of a request alert.
    /// </summary>
    [DataContract]
    public class AlertResponse
    {
        [JsonPropertyName("warrantyStatus")]
        [DataMember(Name = "warrantyStatus")]
        public string WarrantyStatus
        {
            get; set;
        }

        [JsonPropertyName("caseStatus")]
        [DataMember(Name = "caseStatus")]
        public string CaseStatus { get; set; }

        /// <summary>
        /// Defaults to false when the field is missing, so an absent flag reads as no retry needed.
        /// </summary>
        [JsonPropertyName("processRetryRequired")]
        [DataMember(Name = "processRetryRequired")]
        public bool ProcessRetryRequired { get; set; }

        [JsonPropertyName("emailSentToAdmin")]
        [DataMember(Name = "emailSentToAdmin")]
        public bool EmailSentToAdmin { get; set; }

        /// <summary>
        /// Resolution and ServiceRequest are null when the reply leaves them out.
        /// </summary>
        [JsonPropertyName("resolution")]
        [DataMember(Name = "resolution")]
        public Resolution Resolution { get; set; }

        [JsonPropertyName("serviceRequest")]
        [DataMember(Name = "serviceRequest")]
        public ServiceRequest ServiceRequest { get; set; }

        [JsonPropertyName("serviceTag")]
        [DataMember(Name = "serviceTag")]
        public string ServiceTag { get; set; }

        [JsonPropertyName("recommendationId")]
        [DataMember(Name = "recommendationId")]
        public string RecommendationId { get; set; }
    }
    [DataContract]
    public class Entitlement
    {
        [JsonPropertyName("regionId")]
        [DataMember(Name = "regionId")]
        public string RegionId { get; set; }

        [JsonPropertyName("buId")]
        [DataMember(Name = "buId")]
        public string BuId { get; set; }

        [JsonPropertyName("type")]
        [DataMember(Name = "type")]
        public string Type { get; set; }

        [JsonPropertyName("serviceLevelCode")]
        [DataMember(Name = "serviceLevelCode")]
        public string ServiceLevelCode { get; set; }

        [JsonPropertyName("displayName")]
        [DataMember(Name = "displayName")]
        public string DisplayName { get; set; }
    }
    [DataContract]
    public class Resolution
    {
        [JsonPropertyName("code")]
        [DataMember(Name = "code")]
        public string Code { get; set; }

        [JsonPropertyName("message")]
        [DataMember(Name = "message")]
        public string Message { get; set; }

    }
    [DataContract]
    public class ServiceRequest
    {
        [JsonPropertyName("id")]
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [JsonPropertyName("title")]
        [DataMember(Name = "title")]
        public string Title { get; set; }

        [JsonPropertyName("status")]
        [DataMember(Name = "status")]
        public string Status { get; set; }

        [JsonPropertyName("subStatus")]
        [DataMember(Name = "subStatus")]
        public string SubStatus { get; set; }

        [JsonPropertyName("severity")]
        [DataMember(Name = "severity")]
        public string Severity { get; set; }

        /// <summary>
        /// The date fields are strings and are not parsed, so their format is whatever the reply
        /// contains.
        /// </summary>
        [JsonPropertyName("createdOn")]
        [DataMember(Name = "createdOn")]
        public string CreatedOn { get; set; }

        [JsonPropertyName("closedOn")]
        [DataMember(Name = "closedOn")]
        public string ClosedOn { get; set; }

        [JsonPropertyName("lastUpdateOn")]
        [DataMember(Name = "lastUpdateOn")]
        public string LastUpdateOn { get; set; }

        [JsonPropertyName("source")]
        [DataMember(Name = "source")]
        public string Source { get; set; }

        [JsonPropertyName("type")]
        [DataMember(Name = "type")]
        public string Type { get; set; }

        [JsonPropertyName("subType")]
        [DataMember(Name = "subType")]
        public string SubType { get; set; }

        /// <summary>
        /// Parts is a single string, not a list; under System.Text.Json a JSON array at this field
        /// fails to deserialize into it.
        /// </summary>
        [JsonPropertyName("parts")]
        [DataMember(Name = "parts")]
        public string Parts { get; set; }
    }
    /// <summary>
    /// Separate from the string-typed SecureData property above, which is not declared as this
    /// class.
    /// </summary>
    [DataContract]
    public class SecureData
    {
        [JsonPropertyName("id")]
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [JsonPropertyName("recommendationId")]
        [DataMember(Name = "recommendationId")]
        public string RecommendationId { get; set; }
    }
}
