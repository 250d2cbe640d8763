using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.SupportAssistTechDirectService
{
    /// <summary>
    /// Reply to a sent alert. Every status is a string, not a bool or enum, so comparisons such as
    /// "TRUE" depend on the exact text the service returns. RecommendationId must be kept because
    /// updating the active alert needs it. Nested objects stay null when the service omits them, so
    /// check Entilement, AdditionalRecomInfo and Resolution before use.
    /// </summary>
    [DataContract]
    public class AlertResponseDto
    {
        /// <summary>
        ///Trap ID number you sent us to identify the event that caused the error.
        /// </summary>
        [JsonPropertyName("trapId")]
        [DataMember(Name = "trapId")]
        public string TrapId { get; set; }

        /// <summary>
        /// Event ID
        /// </summary>
        [JsonPropertyName("eventId")]
        [DataMember(Name = "eventId")]
        public string EventId { get; set; }

        /// <summary>
        /// Event Source
        /// </summary>
        [JsonPropertyName("eventSource")]
        [DataMember(Name = "eventSource")]
        public string EventSource { get; set; }

        /// <summary>
        /// Part Serial Number
        /// </summary>
        [JsonPropertyName("partSerialNo")]
        [DataMember(Name = "partSerialNo")]
        public string PartSerialNo { get; set; }

        /// <summary>
        /// RecommendationId
        /// This is required to Update Active Alert
        /// </summary>
        [JsonPropertyName("recommendationId")]
        [DataMember(Name = "recommendationId")]
        public string RecommendationId { get; set; }

        /// <summary>
        /// Device warranty status
        /// Always Pending
        /// </summary>
        [JsonPropertyName("warrantyStatus")]
        [DataMember(Name = "warrantyStatus")]
        public string WarrantyStatus { get; set; }

        /// <summary>
        /// Always TRUE
        /// </summary>
        [JsonPropertyName("recommendationStatus")]
        [DataMember(Name = "recommendationStatus")]
        public string RecommendationStatus { get; set; }

        /// <summary>
        /// Always TRUE
        /// </summary>
        [JsonPropertyName("caseStatus")]
        [DataMember(Name = "caseStatus")]
        public string CaseStatus { get; set; }

        /// <summary>
        /// Entitlement Details
        /// </summary>
        [JsonPropertyName("entilement")]
        [DataMember(Name = "entilement")]
        public Entilement Entilement { get; set; }

        /// <summary>
        /// Reason of Failure
        /// </summary>
        [JsonPropertyName("additionalRecomInfo")]
        [DataMember(Name = "additionalRecomInfo")]
        public AdditionalRecomInfo AdditionalRecomInfo { get; set; }

        /// <summary>
        /// Resolution Details
        /// </summary>
        [JsonPropertyName("resolution")]
        [DataMember(Name = "resolution")]
        public MessageCode Resolution { get; set; }
    }
}
