using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.SupportAssistTechDirectService
{
    /// <summary>
    /// Public key split into modulus and exponent strings. The shown code applies no encoding or
    /// length checks, so both must already be in the form the service expects.
    /// </summary>
    [DataContract]
    public class DeviceKeyDto
    {
        /// <summary>
        /// Public Key of the Device
        /// </summary>
        [JsonPropertyName("modulus")]
        [DataMember(Name = "modulus")]
        public string Modulus { get; set; }

        /// <summary>
        /// Public key exponent
        /// </summary>
        [JsonPropertyName("exponent")]
        [DataMember(Name = "exponent")]
        public string Exponent { get; set; }
    }
}
