/*
 * Holds the data shapes for a recommendation exchange. A request model carries one client
 * descriptor and a list of request entries. A response model carries trapId, eventId, eventSource
 * and partSerialNo, which mirror fields of a request entry, together with nested entitlement,
 * additional-info and resolution parts. Every property has matching JsonPropertyName and
 * DataMember names, so System.Text.Json and DataContractSerializer read and write the same
 * camelCase keys. The types hold no logic: callers fill them, serialize them and read replies back
 * into them.
 */
using Torritix.SupportAssist.Client.Plugin.AlertManagement.SupportAssistTechDirectService;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{
    /// <summary>
    /// With DataContract present, DataContractSerializer is opt-in and writes only members marked
    /// DataMember. A property added without DataMember would be skipped by that serializer, while
    /// System.Text.Json would still write it under its C# name, so the two outputs would differ.
    /// </summary>
    [DataContract]
    public class RecommendationRequestModel
    {

        [JsonPropertyName("client")]
        [DataMember(Name = "client")]
        public RecommendationClient Client { get; set; }

        /// <summary>
        /// A list lets several entries share a single client descriptor in one payload. When the
        /// key is absent on read, this stays null rather than becoming an empty list.
        /// </summary>
        [JsonPropertyName("recommendationRequest")]
        [DataMember(Name = "recommendationRequest")]
        public List<RecommendationRequest> RecommendationRequest { get; set; }
    }

    [DataContract]
    public class RecommendationClient
    {
        [JsonPropertyName("type")]
        [DataMember(Name = "type")]
        public string Type { get; set; }

        [JsonPropertyName("id")]
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [JsonPropertyName("subType")]
        [DataMember(Name = "subType")]
        public string SubType { get; set; }
    }


    [DataContract]
    public class RecommendationRequest
    {

        [JsonPropertyName("trapId")]
        [DataMember(Name = "trapId")]
        public string TrapId { get; set; }

        [JsonPropertyName("eventId")]
        [DataMember(Name = "eventId")]
        public string EventId { get; set; }

        [JsonPropertyName("eventSource")]
        [DataMember(Name = "eventSource")]
        public string EventSource { get; set; }

        /// <summary>
        /// Because this is typed as object, System.Text.Json reads any JSON value here into a
        /// JsonElement, not a concrete type, so code that uses it must inspect the element's kind
        /// first.
        /// </summary>
        [JsonPropertyName("requestTechnician")]
        [DataMember(Name = "requestTechnician")]
        public object RequestTechnician { get; set; }

        [JsonPropertyName("serviceTag")]
        [DataMember(Name = "serviceTag")]
        public string ServiceTag { get; set; }

        [JsonPropertyName("partSerialNo")]
        [DataMember(Name = "partSerialNo")]
        public string PartSerialNo { get; set; }

        /// <summary>
        /// Like RequestTechnician, this accepts a string, number or object on the wire and surfaces
        /// it as an untyped value.
        /// </summary>
        [JsonPropertyName("code")]
        [DataMember(Name = "code")]
        public object Code { get; set; }

        [JsonPropertyName("fileToken")]
        [DataMember(Name = "fileToken")]
        public string FileToken { get; set; }

        /// <summary>
        /// The timestamp stays a string, so no date parsing or format check happens here, and the
        /// sender's text passes through unchanged.
        /// </summary>
        [JsonPropertyName("timestamp")]
        [DataMember(Name = "timestamp")]
        public string Timestamp { get; set; }

        [JsonPropertyName("alertType")]
        [DataMember(Name = "alertType")]
        public string AlertType { get; set; }

        [JsonPropertyName("agentSource")]
        [DataMember(Name = "agentSource")]
        public string AgentSource { get; set; }

        [JsonPropertyName("notes")]
        [DataMember(Name = "notes")]
        public string Notes { get; set; }

        [JsonPropertyName("caseSeverity")]
        [DataMember(Name = "caseSeverity")]
        public string CaseSeverity { get; set; }

        [JsonPropertyName("severity")]
        [DataMember(Name = "severity")]
        public string Severity { get; set; }

        [JsonPropertyName("message")]
        [DataMember(Name = "message")]
        public string Message { get; set; }

        [JsonPropertyName("deviceType")]
        [DataMember(Name = "deviceType")]
        public string DeviceType { get; set; }
    }

    [DataContract]
    public class RecommendationResponseModel
    {
        [JsonPropertyName("trapId")]
        [DataMember(Name = "trapId")]
        public string TrapId { get; set; }

        [JsonPropertyName("eventId")]
        [DataMember(Name = "eventId")]
        public string EventId { get; set; }

        [JsonPropertyName("eventSource")]
        [DataMember(Name = "eventSource")]
        public string EventSource { get; set; }

        [JsonPropertyName("partSerialNo")]
        [DataMember(Name = "partSerialNo")]
        public string PartSerialNo { get; set; }

        [JsonPropertyName("recommendationId")]
        [DataMember(Name = "recommendationId")]
        public string RecommendationId { get; set; }

        [JsonPropertyName("warrantyStatus")]
        [DataMember(Name = "warrantyStatus")]
        public string WarrantyStatus { get; set; }

        [JsonPropertyName("recommendationStatus")]
        [DataMember(Name = "recommendationStatus")]
        public string RecommendationStatus { get; set; }

        [JsonPropertyName("caseStatus")]
        [DataMember(Name = "caseStatus")]
        public string CaseStatus { get; set; }

        /// <summary>
        /// Binding depends on the exact key "entilement". If this attribute's name stopped matching
        /// the key the other side sends, the value would not bind and the property would be left
        /// null.
        /// </summary>
        [JsonPropertyName("entilement")]
        [DataMember(Name = "entilement")]
        public Entilement Entilement { get; set; }

        [JsonPropertyName("additionalRecomInfo")]
        [DataMember(Name = "additionalRecomInfo")]
        public AdditionalRecomInfoModel AdditionalRecomInfo { get; set; }

        [JsonPropertyName("resolution")]
        [DataMember(Name = "resolution")]
        public Resolution Resolution { get; set; }

        /// <summary>
        /// As a non-nullable bool, this reads as false when the key is missing, so an absent flag
        /// cannot be told apart from an explicit false.
        /// </summary>
        [JsonPropertyName("processRetryRequired")]
        [DataMember(Name = "processRetryRequired")]
        public bool ProcessRetryRequired { get; set; }
    }

    /// <summary>
    /// All five members are object-typed, so each comes back as a JsonElement (or null) under
    /// System.Text.Json and needs converting before use.
    /// </summary>
    [DataContract]
    public class Entilement
    {
        [JsonPropertyName("regionId")]
        [DataMember(Name = "regionId")]
        public object RegionId { get; set; }

        [JsonPropertyName("buId")]
        [DataMember(Name = "buId")]
        public object BuId { get; set; }

        [JsonPropertyName("type")]
        [DataMember(Name = "type")]
        public object Type { get; set; }

        [JsonPropertyName("serviceLevelCode")]
        [DataMember(Name = "serviceLevelCode")]
        public object ServiceLevelCode { get; set; }

        [JsonPropertyName("displayName")]
        [DataMember(Name = "displayName")]
        public object DisplayName { get; set; }
    }

    [DataContract]
    public class AdditionalRecomInfoModel
    {
        [JsonPropertyName("messages")]
        [DataMember(Name = "messages")]
        public List<MessageCode> Messages { get; set; }

        /// <summary>
        /// The key "replacebleUnitType" is matched exactly on both serializers, so its spelling
        /// here must follow the payload.
        /// </summary>
        [JsonPropertyName("replacebleUnitType")]
        [DataMember(Name = "replacebleUnitType")]
        public string ReplacebleUnitType { get; set; }

        [JsonPropertyName("serviceType")]
        [DataMember(Name = "serviceType")]
        public string ServiceType { get; set; }

        [JsonPropertyName("recommendedServiceType")]
        [DataMember(Name = "recommendedServiceType")]
        public string RecommendedServiceType { get; set; }

        [JsonPropertyName("diagnosticId")]
        [DataMember(Name = "diagnosticId")]
        public string DiagnosticId { get; set; }
    }
}
