using System;
using System.Collections.Generic;
using Torritix.SupportAssist.Client.DomainModel;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.DdvAlertProcessor
{
    /// <summary>
    /// Watches a data directory for alert files and processes each one. Start and Stop bracket the
    /// watcher, and both take the same directory.
    /// </summary>
    public interface IDdvFileProcessor
    {
        /// <summary>
        ///  Starts file watcher
        /// </summary>
        void Start(string ddvDataDirectory);

        /// <summary>
        ///  Stop file watcher
        /// </summary>
        void Stop();

        /// <summary>
        /// Get the list of all the file paths greater than or equal the time stamp to be processed
        /// </summary>
        /// <param name="ddvLastTimeStamp">Time stamp</param>
        /// <returns></returns>
        Queue<String> GetFilesFromTimeStamp(DateTime ddvLastTimeStamp, string ddvDataDirectory);

        /// <summary>
        /// Process the DDV files into alert and invoke recomendation API
        /// </summary>
        /// <param name="filePath"></param>
        void ProcessDdvAlertFile(string filePath);

        /// <summary>
        /// Acts on the recommendations already received for processed alerts, using the status
        /// given by the caller.
        /// </summary>
        void ProcessRecommendationsReceivedForAlerts(ECaseRecommendationStatus status);
    }
}
