// Stand-in for the agent maker's RespositoryClient library: reads Policy.xml.
namespace TorritixTechSA.RespositoryClient.Common
{
    using System.IO;
    using System.Xml.Serialization;
    using Torritix.SupportAssist.Client.XmlSchemaDefinition.Generated;

    /// <summary>Shared file helpers.</summary>
    public static class CommonUtility
    {
        /// <summary>Reads a Policy.xml file; a null or missing file name throws.</summary>
        public static Policies ReadPolicies(string fileName)
        {
            using FileStream stream = File.OpenRead(fileName);
            return (Policies)new XmlSerializer(typeof(Policies)).Deserialize(stream);
        }
    }
}
