// Stand-in for the agent maker's XmlSchemaDefinition library: XmlSerializer classes for DDV alert files and Policy.xml.
namespace Torritix.SupportAssist.Client.XmlSchemaDefinition.Generated
{
    using System.Xml.Serialization;

    /// <summary>Root of a DDV alert file: a list of Alert elements.</summary>
    [XmlRoot("GandalfAlerts")]
    public class GandalfAlerts
    {
        [XmlElement("Alert")]
        public GandalfAlertsAlert[] Items { get; set; }
    }

    /// <summary>One DDV alert; Item holds its single payload element.</summary>
    public class GandalfAlertsAlert
    {
        public string RuleGuid { get; set; }

        public string Message { get; set; }

        public string DateTime { get; set; }

        [XmlElement("PeriodicData_BiosLog", typeof(GandalfAlertsAlertPeriodicDataBiosLog))]
        [XmlElement("PeriodicData_CableStatus", typeof(GandalfAlertsAlertPeriodicDataCableStatus))]
        [XmlElement("PeriodicData_Battery", typeof(GandalfAlertsAlertPeriodicDataBattery))]
        [XmlElement("PeriodicData_EPSA", typeof(GandalfAlertsAlertPeriodicDataEPSA))]
        [XmlElement("SingleSummary", typeof(GandalfAlertsAlertSingleSummary))]
        [XmlElement("TwoSummaries", typeof(GandalfAlertsAlertTwoSummaries))]
        [XmlElement("PeriodicData_BSOD", typeof(GandalfAlertsAlertPeriodicDataBSOD))]
        [XmlElement("PeriodicData_WER_BSOD", typeof(GandalfAlertsAlertPeriodicDataWERBSOD))]
        [XmlElement("PeriodicData_FreeFall", typeof(GandalfAlertsAlertPeriodicDataFreeFall))]
        public object Item { get; set; }
    }

    /// <summary>BIOS log payload.</summary>
    public class GandalfAlertsAlertPeriodicDataBiosLog
    {
        public string EventCode { get; set; }
    }

    /// <summary>Cable status payload.</summary>
    public class GandalfAlertsAlertPeriodicDataCableStatus
    {
        public string CableName { get; set; }
    }

    /// <summary>Battery payload.</summary>
    public class GandalfAlertsAlertPeriodicDataBattery
    {
        public string ePPID { get; set; }
    }

    /// <summary>ePSA (pre-boot assessment) payload.</summary>
    public class GandalfAlertsAlertPeriodicDataEPSA
    {
        public string Time { get; set; }

        public string ValidationCode { get; set; }

        public string ErrorCode { get; set; }
    }

    /// <summary>Payload with one list of summary entries.</summary>
    public class GandalfAlertsAlertSingleSummary
    {
        [XmlElement("SummaryData")]
        public GandalfAlertsAlertSingleSummarySummaryData[] SummaryData { get; set; }
    }

    /// <summary>A summary entry: a data path and its value.</summary>
    public class GandalfAlertsAlertSingleSummarySummaryData
    {
        public string Path { get; set; }

        public string Data { get; set; }
    }

    /// <summary>Payload with two-summary entries.</summary>
    public class GandalfAlertsAlertTwoSummaries
    {
        [XmlElement("SummaryData")]
        public GandalfAlertsAlertTwoSummariesSummaryData[] SummaryData { get; set; }
    }

    /// <summary>A summary entry: a data path and its value.</summary>
    public class GandalfAlertsAlertTwoSummariesSummaryData
    {
        public string Path { get; set; }

        public string Data { get; set; }
    }

    /// <summary>Blue screen payload.</summary>
    public class GandalfAlertsAlertPeriodicDataBSOD
    {
        public string BugCheck_String { get; set; }

        public string BugCheck_TopDriver_FriendlyName { get; set; }

        public string BugCheck_TopDriver_Version { get; set; }

        public string BugCheck_TopDriver_ImagePath { get; set; }

        public string BugCheck_ReportId { get; set; }
    }

    /// <summary>Blue screen payload from Windows Error Reporting.</summary>
    public class GandalfAlertsAlertPeriodicDataWERBSOD
    {
        public string BugCheckCode { get; set; }

        public string BugCheckParameter1 { get; set; }

        public string BugCheckParameter2 { get; set; }

        public string BugCheckParameter3 { get; set; }

        public string BugCheckParameter4 { get; set; }

        public string OSVersion { get; set; }

        public string ServicePack { get; set; }

        public string Product { get; set; }

        public string BucketType { get; set; }

        public string BugCheckDescription { get; set; }

        public string EventLoggedTimeUTC { get; set; }

        public string FaultBucket { get; set; }

        public string ReportId { get; set; }
    }

    /// <summary>Free-fall (drop) payload.</summary>
    public class GandalfAlertsAlertPeriodicDataFreeFall
    {
        public string End_FileTimestamp { get; set; }

        public string Start_FileTimestamp { get; set; }

        public string Fall_Height_In_Centimeters { get; set; }
    }

    /// <summary>Root of Policy.xml: a list of Policy elements.</summary>
    [XmlRoot("Policies")]
    public class Policies
    {
        [XmlElement("Policy")]
        public PoliciesPolicy[] Policy { get; set; }
    }

    /// <summary>One alert policy.</summary>
    public class PoliciesPolicy
    {
        public string TrapId { get; set; }

        public string EventId { get; set; }

        public string EventSourceType { get; set; }

        public string ResolutionType { get; set; }

        public string Entitlement { get; set; }
    }
}
