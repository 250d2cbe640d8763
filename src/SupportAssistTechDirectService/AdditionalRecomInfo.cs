using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.SupportAssistTechDirectService
{
    /// <summary>
    /// Extra recommendation detail that accompanies a reply. The wire names keep the spellings
    /// "replacebleUnitType" and "additionalRecomInfo"; correcting them would stop these fields from
    /// binding. RecommendedServiceType applies when recommendationStatus is false. Messages is
    /// null, not empty, when absent.
    /// </summary>
    [DataContract]
    public class AdditionalRecomInfo
    {
        /// <summary>
        /// Message
        /// </summary>
        [JsonPropertyName("messages")]
        [DataMember(Name = "messages")]
        public List<MessageCode> Messages { get; set; }

        /// <summary>
        /// UnitType Of the device
        /// </summary>
        [JsonPropertyName("replacebleUnitType")]
        [DataMember(Name = "replacebleUnitType")]
        public string ReplacebleUnitType { get; set; }

        /// <summary>
        /// Current Service Type
        /// </summary>
        [JsonPropertyName("serviceType")]
        [DataMember(Name = "serviceType")]
        public string ServiceType { get; set; }

        /// <summary>
        /// Recommended Service Type.
        /// If recommendationStatus is false
        /// </summary>
        [JsonPropertyName("recommendedServiceType")]
        [DataMember(Name = "recommendedServiceType")]
        public string RecommendedServiceType { get; set; }

        /// <summary>
        /// DiagnosticId
        /// </summary>
        [JsonPropertyName("diagnosticId")]
        [DataMember(Name = "diagnosticId")]
        public string DiagnosticId { get; set; }
    }
}
