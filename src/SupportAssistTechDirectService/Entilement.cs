using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.SupportAssistTechDirectService
{
    /// <summary>
    /// Warranty details returned inside an alert reply, under the wire name "entilement". The class
    /// and property keep that spelling, and renaming either attribute value would stop the field
    /// from binding, leaving the property null. All values are strings passed through as received,
    /// with no validation on read.
    /// </summary>
    [DataContract]
    public class Entilement
    {
        /// <summary>
        /// Region where contract identified by this proposition resides
        /// </summary>
        [JsonPropertyName("regionId")]
        [DataMember(Name = "regionId")]
        public string RegionId { get; set; }

        /// <summary>
        /// BU under which the warranty identified by this proposition is bought
        /// </summary>
        [JsonPropertyName("buId")]
        [DataMember(Name = "buId")]
        public string BuId { get; set; }

        /// <summary>
        /// A coarse, business focused descriptor of the warranty
        /// </summary>
        [JsonPropertyName("type")]
        [DataMember(Name = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Business representation of service level
        /// </summary>
        [JsonPropertyName("serviceLevelCode")]
        [DataMember(Name = "serviceLevelCode")]
        public string ServiceLevelCode { get; set; }

        /// <summary>
        /// Display name for service level
        /// </summary>
        [JsonPropertyName("displayName")]
        [DataMember(Name = "displayName")]
        public string DisplayName { get; set; }
    }
}
