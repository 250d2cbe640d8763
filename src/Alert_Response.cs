/*
 * Data contracts for a case query response: a list of case records plus optional accessKey and
 * secureData strings. Each property carries both a System.Text.Json name and a DataContract name
 * with the same spelling, so either serializer maps the same payload.
 */
using System.Text.Json.Serialization;
using Torritix.SupportAssist.Client.DomainModel;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement;

/// <summary>
/// Generic ApiResponse will be populated at the end of API request. It has common fields all response will hold.
/// Additional information can be added through ApiResponse object.
/// </summary>
[DataContract]
public class CaseQueryResponseModel
{
    /// <summary>
    /// There is no initializer, so this stays null when a payload has no "cases" member.
    /// </summary>
    [JsonPropertyName("cases")]
    [DataMember(Name = "cases")]
    public List<Cases> Cases { get; set; }
    
    [JsonPropertyName("accessKey")]
    [DataMember(Name = "accessKey")]
    public string? AccessKey { get; set; }
    
    [JsonPropertyName("secureData")]
    [DataMember(Name = "secureData")]
    public string? SecureData { get; set; }
}

/// <summary>
/// One case record. Dates and severity stay plain strings, so deserializing neither parses nor
/// checks them.
/// </summary>
[DataContract]
public class Cases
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

    /// <summary>
    /// Maps to the all-lowercase wire name "servicetag", unlike the camelCase names around it.
    /// </summary>
    [JsonPropertyName("servicetag")]
    [DataMember(Name = "servicetag")]
    public string Servicetag { get; set; }

    [JsonPropertyName("slNo")]
    [DataMember(Name = "slNo")]
    public string? SlNo { get; set; }

    [JsonPropertyName("severity")]
    [DataMember(Name = "severity")]
    public string Severity { get; set; }

    [JsonPropertyName("createdOn")]
    [DataMember(Name = "createdOn")]
    public string CreatedOn { get; set; }

    [JsonPropertyName("lastUpdateOn")]
    [DataMember(Name = "lastUpdateOn")]
    public string LastUpdateOn { get; set; }

    [JsonPropertyName("source")]
    [DataMember(Name = "source")]
    public string? Source { get; set; }
}
