using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.SupportAssistTechDirectService
{
    /// <summary>
    /// Device description sent with the client record. HostName has an internal setter, so only
    /// code in this assembly assigns it. System.Text.Json skips non-public setters unless told
    /// otherwise, so a JSON read may leave HostName null. Properties marked deprecated or optional
    /// still go on the wire, as null when unset.
    /// </summary>
    [DataContract]
    public class DeviceDto
    {
        /// <summary>
        /// ServiceTag
        /// </summary>
        [JsonPropertyName("serviceTag")]
        [DataMember(Name = "serviceTag")]
        public string ServiceTag { get; set; }

        /// <summary>
        /// Product Type
        /// Ex APEX
        /// </summary>
        [JsonPropertyName("type")]
        [DataMember(Name = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Operating System of the device
        /// Ex Windows
        /// </summary>
        [JsonPropertyName("os")]
        [DataMember(Name = "os")]
        public string OperatingSystem { get; set; }

        /// <summary>
        /// Public key of the device
        /// </summary>
        [JsonPropertyName("deviceKey")]
        [DataMember(Name = "deviceKey")]
        public DeviceKeyDto DeviceKey { get; set; }

        /// <summary>
        /// OS Host name of the System
        /// </summary>
        [JsonPropertyName("hostname")]
        [DataMember(Name = "hostname")]
        public string HostName { get; internal set; }

        /// <summary>
        /// Deprecated
        /// </summary>
        [JsonPropertyName("deviceType")]
        [DataMember(Name = "deviceType")]
        public string DeviceType { get; set; }

        /// <summary>
        /// Asset Tag of the System
        /// </summary>
        [JsonPropertyName("assetTag")]
        [DataMember(Name = "assetTag")]
        public string AssetTag { get; set; }

        /// <summary>
        /// SKU of the system
        /// Optional
        /// </summary>
        [JsonPropertyName("deviceSKU")]
        [DataMember(Name = "deviceSKU")]
        public string DeviceSKU { get; set; }

        /// <summary>
        /// Group Name for the System
        /// </summary>
        [JsonPropertyName("groupName")]
        [DataMember(Name = "groupName")]
        public string GroupName { get; set; }

        /// <summary>
        /// Language of the OS
        /// </summary>
        [JsonPropertyName("language")]
        [DataMember(Name = "language")]
        public string Language { get; set; }
    }
}
