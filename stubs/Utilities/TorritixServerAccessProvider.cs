// Stand-in for the agent maker's key store: API keys and access cards of this project's server stand-in, per environment.
namespace Torritix.SupportAssist.Client.Utilities.KeyCodeConverters
{
    /// <summary>Keys for the recommendation and case servers, per environment.</summary>
    public sealed class TorritixServerAccessProvider
    {
        /// <summary>Key that endPoints.json is encrypted under.</summary>
        public const string AccessProviderKey = "alertmanagement-endpoints-key";

        /// <summary>The one instance.</summary>
        public static TorritixServerAccessProvider Instance { get; } = new TorritixServerAccessProvider();

        public string PRODRecommendationeApiKey => "prod-recommendation-apikey";
        public string UATRecommendationeApiKey => "uat-recommendation-apikey";
        public string SITRecommendationeApiKey => "sit-recommendation-apikey";
        public string PRODRecommendationServerAccessCard => "prod-recommendation-card";
        public string UATRecommendationServerAccessCard => "uat-recommendation-card";
        public string SITRecommendationServerAccessCard => "sit-recommendation-card";
        public string PRODCaseCreationeApiKey => "prod-casecreation-apikey";
        public string UATCaseCreationeApiKey => "uat-casecreation-apikey";
        public string SITCaseCreationeApiKey => "sit-casecreation-apikey";
        public string PRODCaseCreationServerAccessCard => "prod-casecreation-card";
        public string UATCaseCreationServerAccessCard => "uat-casecreation-card";
        public string SITCaseCreationServerAccessCard => "sit-casecreation-card";
        public string PRODCaseQueryeApiKey => "prod-casequery-apikey";
        public string UATCaseQueryeApiKey => "uat-casequery-apikey";
        public string SITCaseQueryeApiKey => "sit-casequery-apikey";
        public string PRODCaseQueryServerAccessCard => "prod-casequery-card";
        public string UATCaseQueryServerAccessCard => "uat-casequery-card";
        public string SITCaseQueryServerAccessCard => "sit-casequery-card";
    }
}
