namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{
    /// <summary>
    /// Define the interface IAlertUtility
    /// </summary>
    public interface IAlertUtility
    {
        /// <summary>
        /// It gets the user name
        /// </summary>
        /// <returns>UserName</returns>
        string GetUserName();
    }
}
