namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{
    /// <summary>
    /// Interface for alert management key provider.
    /// </summary>
    public interface IAlertManagementKeyProvider
    {
        /// <summary>
        /// Get Access provider key
        /// </summary>
        /// <returns></returns>
        string GetAccessProviderKey();

        /// <summary>
        /// Gets Recommadation Api Key.
        /// </summary>
        /// <returns></returns>
        string GetRecommadationApiKey(string environmentType);

        /// <summary>
        /// Gets Recommadation ServerAccessCard
        /// </summary>
        /// <returns></returns>
        string GetRecommadationServerAccessCard(string environmentType);

        /// <summary>
        /// Gets Case CreationAccess Api Key
        /// </summary>
        /// <returns></returns>
        string GetCaseCreationApiKey(string environmentType);

        /// <summary>
        /// Gets Case Creation Server AccessCard
        /// </summary>
        /// <returns></returns>
        string GetCaseCreationServerAccessCard(string environmentType);

        /// <summary>
        /// Gets Case Query Api Key
        /// </summary>
        /// <returns></returns>
        string GetCaseQueryeApiKey(string environmentType);

        /// <summary>
        /// Gets Case Query Server Access Card
        /// </summary>
        /// <returns></returns>
        string GetCaseQueryServerAccessCard(string environmentType);
    }
}
