using System.Collections.Generic;
using Torritix.SupportAssist.Client.DomainModel;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.SupportAssistTechDirectService
{
    /// <summary>
    /// Sends the alert request and returns the alerts with their recommendations. Response details
    /// come back through the out parameter, which is assigned on every normal return.
    /// </summary>
    public interface IRecommendation
    {
        /// <summary>
        /// Returns recommendation or to open a case (SAIS per event backend service.
        /// </summary>
        /// <param name="alertRequest">
        /// Contains alert data.
        /// </param>
        /// <param name="alerts"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        IEnumerable<AlertDetails> GetRecommendation(AlertRequest alertRequest, IEnumerable<AlertDetails> alerts, out ResponseDetails response);
    }
}
