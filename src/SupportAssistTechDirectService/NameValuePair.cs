/*
 * Holds one name string and one value string, serialized under the keys "name" and "value".
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.SupportAssistTechDirectService
{
    /// <summary>
    /// Each property carries both a JsonPropertyName and a DataMember name, so System.Text.Json and
    /// DataContract serializers read and write the same keys.
    /// </summary>
    [DataContract]
    public class NameValuePair
    {
        /// <summary>
        /// Name
        /// </summary>
        [JsonPropertyName("name")]
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Value
        /// </summary>
        [JsonPropertyName("value")]
        [DataMember(Name = "value")]
        public string Value { get; set; }
    }
}
