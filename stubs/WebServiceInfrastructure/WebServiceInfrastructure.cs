// Stand-in for the agent maker's WebServiceInfrastructure library: the gateway key provider and response codes.
namespace Torritix.SupportAssist.Client.WebServiceInfrastructure
{
    using Torritix.SupportAssist.Client.DomainModel;
    using Torritix.SupportAssist.Client.Utilities;
    using Torritix.SupportAssist.Client.Utilities.KeyCodeConverters;

    /// <summary>Keys for the agent's web services.</summary>
    public interface IEApiKeyProvider
    {
        /// <summary>Key that endPoints.json is encrypted under.</summary>
        string GetAccessProviderKey();

        /// <summary>API key of the TechDirect gateway for an environment (Prod when unknown).</summary>
        string GetSatdGatewayApiKey(string environmentType);
    }

    /// <summary>Implementation of <see cref="IEApiKeyProvider"/>.</summary>
    public class EApiKeyProvider : IEApiKeyProvider
    {
        public string GetAccessProviderKey() => TorritixServerAccessProvider.AccessProviderKey;

        public string GetSatdGatewayApiKey(string environmentType)
        {
            return EnumUtility<EEnvironmentType>.Parse(environmentType).ToString().ToLowerInvariant() + "-satd-gateway-apikey";
        }
    }

    /// <summary>TPM error codes a server can answer with.</summary>
    public enum ETPMErrorCode
    {
        ValidatorNotFoundErrorCode = 3006,
        UnableToGetCertForDecryption = 3007,
        InitModuleFailed = 3008,
        SignErrorCode = 3009,
        EncryptErrorCode = 3010
    }

    /// <summary>Status of a recommendation answer.</summary>
    public enum ERecommendationResponseStatus
    {
        Success = 200
    }

    /// <summary>HTTP response codes.</summary>
    public enum EHttpResponseCode
    {
        ERROR_BAD_REQUEST = 400
    }
}
