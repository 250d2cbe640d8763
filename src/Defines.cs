namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{
    /// <summary>
    /// Names the three server calls an alert goes through: recommendation, case creation and case
    /// query.
    /// </summary>
    public enum EAlertFlow
    {
        GetRecommendation,
        CaseCreation,
        CaseQuery
    }

    /// <summary>
    /// Separate from the service's AlertTypes; this one has no real-time member.
    /// </summary>
    public enum AlertType
    {
        /// <summary>
        /// Scheduled alerts
        /// </summary>
        SCHEDULED,
        /// <summary>
        /// Manually created case
        /// </summary>
        ON_DEMAND,
    }
}
