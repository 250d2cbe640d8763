/*
 * Picks credentials by environment name for three server services: recommendation, case creation
 * and case query. Each service has an API key and a server access card. Every lookup parses the
 * name into EEnvironmentType and switches on it, returning the UAT, Prod or SIT property of the
 * shared access provider instance. Any other parsed value falls back to the Prod credential.
 * GetAccessProviderKey reads a static key instead of the instance.
 */
using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.Utilities;
using Torritix.SupportAssist.Client.Utilities.KeyCodeConverters;
using System.Runtime.Versioning;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{
    /// <summary>
    /// Maps an environment name to the matching recommendation, case creation and case query
    /// credentials held by TorritixServerAccessProvider.
    /// </summary>
    [SupportedOSPlatform("windows")]
    public class AlertManagementKeyProvider : IAlertManagementKeyProvider
    {
        /// <summary>
        /// Reads a static member directly, with no environment lookup, so it returns the same value
        /// in every environment.
        /// </summary>
        public string GetAccessProviderKey() => TorritixServerAccessProvider.AccessProviderKey;

        /// <summary>
        /// For example, "UAT" returns UATRecommendationeApiKey, while any parsed value outside the
        /// three named cases returns the Prod key.
        /// </summary>
        public string GetRecommadationApiKey(string environmentType)
        {
            switch (EnumUtility<EEnvironmentType>.Parse(environmentType))
            {
                case EEnvironmentType.UAT:
                    return TorritixServerAccessProvider.Instance.UATRecommendationeApiKey;

                case EEnvironmentType.Prod:
                    return TorritixServerAccessProvider.Instance.PRODRecommendationeApiKey;

                case EEnvironmentType.SIT:
                    return TorritixServerAccessProvider.Instance.SITRecommendationeApiKey;

                default:
                    return TorritixServerAccessProvider.Instance.PRODRecommendationeApiKey;
            }
        }

        /// <summary>
        /// Selects the access card that goes with the recommendation API key above, using the same
        /// environment switch and the same Prod fallback.
        /// </summary>
        public string GetRecommadationServerAccessCard(string environmentType)
        {
            switch (EnumUtility<EEnvironmentType>.Parse(environmentType))
            {
                case EEnvironmentType.UAT:
                    return TorritixServerAccessProvider.Instance.UATRecommendationServerAccessCard;

                case EEnvironmentType.Prod:
                    return TorritixServerAccessProvider.Instance.PRODRecommendationServerAccessCard;

                case EEnvironmentType.SIT:
                    return TorritixServerAccessProvider.Instance.SITRecommendationServerAccessCard;

                default:
                    return TorritixServerAccessProvider.Instance.PRODRecommendationServerAccessCard;
            }
        }

        /// <summary>
        /// Selects the case-creation key using the same three-way switch; any value other than UAT
        /// or SIT yields PRODCaseCreationeApiKey.
        /// </summary>
        public string GetCaseCreationApiKey(string environmentType)
        {
            switch (EnumUtility<EEnvironmentType>.Parse(environmentType))
            {
                case EEnvironmentType.UAT:
                    return TorritixServerAccessProvider.Instance.UATCaseCreationeApiKey;

                case EEnvironmentType.Prod:
                    return TorritixServerAccessProvider.Instance.PRODCaseCreationeApiKey;

                case EEnvironmentType.SIT:
                    return TorritixServerAccessProvider.Instance.SITCaseCreationeApiKey;

                default:
                    return TorritixServerAccessProvider.Instance.PRODCaseCreationeApiKey;
            }
        }

        /// <summary>
        /// Selects the case-creation access card; an input such as "SIT" returns
        /// SITCaseCreationServerAccessCard.
        /// </summary>
        public string GetCaseCreationServerAccessCard(string environmentType)
        {
            switch (EnumUtility<EEnvironmentType>.Parse(environmentType))
            {
                case EEnvironmentType.UAT:
                    return TorritixServerAccessProvider.Instance.UATCaseCreationServerAccessCard;

                case EEnvironmentType.Prod:
                    return TorritixServerAccessProvider.Instance.PRODCaseCreationServerAccessCard;

                case EEnvironmentType.SIT:
                    return TorritixServerAccessProvider.Instance.SITCaseCreationServerAccessCard;

                default:
                    return TorritixServerAccessProvider.Instance.PRODCaseCreationServerAccessCard;
            }
        }

        /// <summary>
        /// Selects the case-query key; Prod and the default branch return the same property.
        /// </summary>
        public string GetCaseQueryeApiKey(string environmentType)
        {
            switch (EnumUtility<EEnvironmentType>.Parse(environmentType))
            {
                case EEnvironmentType.UAT:
                    return TorritixServerAccessProvider.Instance.UATCaseQueryeApiKey;

                case EEnvironmentType.Prod:
                    return TorritixServerAccessProvider.Instance.PRODCaseQueryeApiKey;

                case EEnvironmentType.SIT:
                    return TorritixServerAccessProvider.Instance.SITCaseQueryeApiKey;

                default:
                    return TorritixServerAccessProvider.Instance.PRODCaseQueryeApiKey;
            }
        }

        /// <summary>
        /// Selects the case-query access card; as in every method here, parsing happens on each
        /// call and nothing is cached.
        /// </summary>
        public string GetCaseQueryServerAccessCard(string environmentType)
        {
            switch (EnumUtility<EEnvironmentType>.Parse(environmentType))
            {
                case EEnvironmentType.UAT:
                    return TorritixServerAccessProvider.Instance.UATCaseQueryServerAccessCard;

                case EEnvironmentType.Prod:
                    return TorritixServerAccessProvider.Instance.PRODCaseQueryServerAccessCard;

                case EEnvironmentType.SIT:
                    return TorritixServerAccessProvider.Instance.SITCaseQueryServerAccessCard;

                default:
                    return TorritixServerAccessProvider.Instance.PRODCaseQueryServerAccessCard;
            }
        }
    }
}
