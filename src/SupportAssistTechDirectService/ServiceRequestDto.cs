using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.SupportAssistTechDirectService
{
    /// <summary>
    /// Request record for the support service. Each property carries both a JSON name and a data
    /// contract name, and the two must match, so the System.Text.Json path and the DataContract
    /// path read and write the same wire field. Every date here is a plain string, so no parsing or
    /// time zone handling happens on read; a missing field simply stays null, including Parts.
    /// </summary>
    [DataContract]
    public class ServiceRequestDto
    {
        /// <summary>
        /// Service Request Id
        /// </summary>
        [JsonPropertyName("id")]
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// ServiceRequest Title
        /// </summary>
        [JsonPropertyName("title")]
        [DataMember(Name = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Status of the case
        /// </summary>
        [JsonPropertyName("status")]
        [DataMember(Name = "status")]
        public string Status { get; set; }

        /// <summary>
        /// Sub-status of the case with more details
        /// </summary>
        [JsonPropertyName("subStatus")]
        [DataMember(Name = "subStatus")]
        public string SubStatus { get; set; }

        /// <summary>
        /// Severity of the case
        /// </summary>
        [JsonPropertyName("severity")]
        [DataMember(Name = "severity")]
        public string Severity { get; set; }

        /// <summary>
        /// ServiceRequest Created On
        /// </summary>
        [JsonPropertyName("createdOn")]
        [DataMember(Name = "createdOn")]
        public string CreatedOn { get; set; }

        /// <summary>
        /// ServiceRequest ClosedOn
        /// </summary>
        [JsonPropertyName("closedOn")]
        [DataMember(Name = "closedOn")]
        public string ClosedOn { get; set; }

        /// <summary>
        /// Last Updated Time of SR
        /// </summary>
        [JsonPropertyName("lastUpdatedOn")]
        [DataMember(Name = "lastUpdatedOn")]
        public string LastUpdatedOn { get; set; }

        /// <summary>
        /// Source of the SR
        /// </summary>
        [JsonPropertyName("source")]
        [DataMember(Name = "source")]
        public string Source { get; set; }

        /// <summary>
        /// Type of the SR Request
        /// </summary>
        [JsonPropertyName("type")]
        [DataMember(Name = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Sub Type of the SR Request
        /// </summary>
        [JsonPropertyName("subType")]
        [DataMember(Name = "subType")]
        public string SubType { get; set; }

        /// <summary>
        /// List of Parts Requested to Replace
        /// </summary>
        [JsonPropertyName("parts")]
        [DataMember(Name = "parts")]
        public List<PartInfo> Parts { get; set; }
    }
}
