/*
 * Finds the user name for the current Windows session. When the injected RDP utility reports an
 * RDP session, its user name is used; otherwise the UserName of the first Win32_ComputerSystem
 * instance is read through WMI. Any failure is logged and gives an empty string.
 */
using Torritix.SupportAssist.Client.Logger;
using Torritix.SupportAssist.Client.SystemInformation.RDP;
using TorritixTechSA.RespositoryClient.Common;
using System;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.Versioning;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{
    /// <summary>
    /// Alert utilities for AlertManagement plugin module
    /// </summary>
    [SupportedOSPlatform("windows")]
    public class AlertUtility : IAlertUtility
    {
        /// <summary>
        /// Instance of Logger.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType!);
        /// <summary>
        /// RdpSessionUtility instance.
        /// </summary>
        private readonly IRdpSessionUtility _rdpSessionUtility;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rdpSessionUtility">RDP session utility.</param>
        public AlertUtility(IRdpSessionUtility rdpSessionUtility)
        {
            _rdpSessionUtility = rdpSessionUtility;
        }

        /// <summary>
        /// GetUserName -  Retrieve Current logged_in Username
        /// </summary>
        /// <returns>string</returns>
        public string GetUserName()
        {
            // Stays empty if anything below throws, so callers get an empty string instead of an
            // exception.
            string username = string.Empty;
            try
            {
                IRdpSessionInfo? sessionInfo = _rdpSessionUtility.GetSessionInfo(true);

                // A null session info falls through to the WMI query, the same as a non-RDP
                // session.
                if (sessionInfo is not null && sessionInfo.IsRdp)
                {
                    username = sessionInfo.UserName;
                }
                else
                {
                    using ManagementObjectSearcher objectSearcher = new ManagementObjectSearcher("SELECT UserName FROM Win32_ComputerSystem");
                    using ManagementObjectCollection objectCollection = objectSearcher.Get();
                    // First throws when the query returns no instances, and the catch turns that
                    // into an empty result; a null UserName value casts to null and is returned as
                    // null.
                    username = (string)objectCollection.Cast<ManagementBaseObject>().First()["UserName"];
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occurred while getting username : " + ex.Message);
            }
            return username;
        }
    }
}
