using System.Collections.Generic;
using Torritix.SupportAssist.Client.DomainModel;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.DdvAlertProcessor
{
    /// <summary>
    /// Turns one alert file, given by its physical path, into alert details.
    /// </summary>
    public interface IDdvDataTransformer
    {
        /// <summary>
        /// Gets the alerts from the alert file
        /// </summary>
        /// <param name="alertFileName">Physical path of the file</param>
        /// <returns></returns>
        IEnumerable<AlertDetails> GetAlerts(string alertFileName);
    }
}
