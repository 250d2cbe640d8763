/*
 * Reads an alert XML file into the generated schema types and maps each alert entry to an
 * AlertDetails record. GetAlerts calls Read to deserialize the whole file, then projects each item
 * through ToAlert. ToAlert first fills the fields that every alert shares. It then walks an
 * else-if chain over the runtime type of the alert's Item payload, and the first match adds
 * kind-specific data: an ePPID, an event id, EPSA values, parsed BSOD or WER BSOD details, or
 * free-fall data. The only shared state is the static logger.
 */
namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.DdvAlertProcessor;

using System;
using System.Runtime.Versioning;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.Logger;
using Torritix.SupportAssist.Client.Utilities;
using Torritix.SupportAssist.Client.XmlSchemaDefinition.Generated;

[SupportedOSPlatform("windows")]
public class DdvDataTransformer : IDdvDataTransformer
{
    #region Fields

    private static readonly ILogger Logger = LogManager.GetLogger(typeof(DdvDataTransformer));
    #endregion
    #region Methods

    /// <inheritdoc/>
    public IEnumerable<AlertDetails> GetAlerts(string alertFileName)
    {
        // Read runs immediately, but Select is deferred. ToAlert runs only when the caller
        // enumerates the result, and each enumeration builds new AlertDetails objects. Items must
        // be non-null or Select throws.
        return Read(alertFileName).Items.Select(gandalfAlertsAlert => ToAlert(gandalfAlertsAlert));
    }

    /// <summary>
    /// Parses the alert xml file to <see cref="GandalfAlerts"/>.
    /// </summary>
    /// <returns>The extracted alert information.</returns>
    private static GandalfAlerts Read(string alertFileName)
    {
        // Any failure is logged with the file name and rethrown unchanged, so the caller still
        // sees the original exception. Failures include a missing file, a locked file, or XML that
        // does not match the GandalfAlerts schema.
        try
        {
            Logger.Debug("Start Reading File " + alertFileName);
            using StreamReader reader = new StreamReader(File.OpenRead(alertFileName));
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(GandalfAlerts));
            var gandalfAlert = (GandalfAlerts)xmlSerializer.Deserialize(reader);
            Logger.Info("Successfully Read File " + alertFileName);
            return gandalfAlert;
        }
        catch (Exception e)
        {
            Logger.Error("An error occured during the serialize the alerts " + alertFileName + " - Error message: " + e.Message);
            throw;
        }     
    }
    /// <summary>
    /// Converts <see cref="GandalfAlertsAlert"/> to <see cref="AlertDetails"/>.
    /// </summary>
    /// <param name="alert">The DDV alert information.</param>
    /// <returns>The instance of the <see cref="AlertDetails"/> mapped with the mapped DDV alert information.</returns>
    private static AlertDetails ToAlert(GandalfAlertsAlert alert)
    {
        // Every alert starts as an informational, proactive-silent DDV alert, and the branches
        // below may override these values. TrapId keeps the 36 characters after the first one, so
        // a brace-wrapped GUID "{...}" yields the bare GUID. A RuleGuid shorter than 37 characters
        // throws ArgumentOutOfRangeException. An unparseable DateTime falls back to the Unix stamp
        // of DateTime.MinValue.
        AlertDetails result = new AlertDetails
        {
            EventSource = EEventSource.DataDrivenVallidation,
            TrapId = alert.RuleGuid.Substring(1, 36),
            Severity = ESeverity.Informational,
            AlertMessage = alert.Message,
            AlertTimeStamp = DateTime.TryParse(alert.DateTime, out DateTime date) ? date.ToUnixTimeStamp() : DateTime.MinValue.ToUnixTimeStamp(),
            CaseSeverity = ECaseSeverity.ProactiveSilent,
            IsScheduledOrMonitoredAlert = true,

        };
        // eventCode changes only in the BIOS and cable branches. It is written to EventId for
        // every alert, so all other kinds get an empty EventId.
        string eventCode = string.Empty;
        if (alert.Item != null)
        {
            // Each as-cast yields null when Item is another type. The order of the else-if chain
            // below decides which single branch runs.
            var biosAlert = alert.Item as GandalfAlertsAlertPeriodicDataBiosLog;
            var cableAlert = alert.Item as GandalfAlertsAlertPeriodicDataCableStatus;
            var batteryAlert = alert.Item as GandalfAlertsAlertPeriodicDataBattery;
            var epsAlert = alert.Item as GandalfAlertsAlertPeriodicDataEPSA;
            var summaryAlert = alert.Item as GandalfAlertsAlertSingleSummary;
            var twoSummaryAlert = alert.Item as GandalfAlertsAlertTwoSummaries;
            var bsodAlert = alert.Item as GandalfAlertsAlertPeriodicDataBSOD;
            var bsodWerAlert = alert.Item as GandalfAlertsAlertPeriodicDataWERBSOD;
            var freeFallAlert = alert.Item as GandalfAlertsAlertPeriodicDataFreeFall;
            // A battery alert with an empty ePPID does not stop here. It moves on to the later
            // checks instead of setting EPpid.
            if (batteryAlert != null && !string.IsNullOrEmpty(batteryAlert.ePPID))
            {
                result.EPpid = batteryAlert.ePPID;
            }
            else if (summaryAlert != null && summaryAlert.SummaryData != null && summaryAlert.SummaryData.Length > 0)
            {
                result.EPpid = SetEPidValueSingleSummary(summaryAlert.SummaryData.FirstOrDefault());
            }
            else if (twoSummaryAlert != null && twoSummaryAlert.SummaryData != null && twoSummaryAlert.SummaryData.Length > 0)
            {
                result.EPpid = SetEPidValueTwoSummary(twoSummaryAlert.SummaryData.FirstOrDefault());
            }
            else if (biosAlert != null)
            {
                eventCode = biosAlert.EventCode;
            }
            else if (cableAlert != null)
            {
                eventCode = cableAlert.CableName;
            }
            else if (epsAlert != null)
            {
                // The helper changes this same instance and returns it. It replaces the timestamp,
                // the event source and the TrapId set above.
                result = SetEpsaRelatedValues(result, epsAlert);
            }
            else if (bsodAlert != null)
            {
                result.BsodAlertDetails = SetBsodAlertDetails(bsodAlert);
                // The BSOD time is converted back from the Unix stamp set in the initializer. An
                // unparseable alert DateTime therefore shows up here as DateTime.MinValue.
                result.BsodAlertDetails.BsodTimeStamp = result.AlertTimeStamp.ConvertToSystemDateTimeFromUnixTimeStamp();
            }
            else if (bsodWerAlert != null)
            {
                result.BsodWERAlertDetails = SetBsodWERAlertDetails(bsodWerAlert);
            }
            else if (freeFallAlert != null)
            {
                result.FreeFallAlertDetails = new FreeFallAlertDetails
                {
                    End_FileTimestamp = freeFallAlert.End_FileTimestamp,
                    Start_FileTimestamp = freeFallAlert.Start_FileTimestamp,
                    Fall_Height_In_Centimeters = freeFallAlert.Fall_Height_In_Centimeters
                };
            }
        }
        result.EventId = eventCode;
        return result;
    }

    /// <summary>
    /// Get Ppid value from Summary data object.
    /// </summary>
    /// <param name="summaryData"> Summary data object.</param>
    /// <returns>Ppid value from Summary data object.
    /// </returns>
    private static string SetEPidValueSingleSummary(GandalfAlertsAlertSingleSummarySummaryData summaryData)
    {
        string ppId = string.Empty;
        // The Path match ignores case, so "System/EPPID" qualifies. When Path has no ePPID, or
        // when summaryData is null, the result is an empty string, never null.
        if (summaryData != null && summaryData.Path.Contains("ePPID", StringComparison.OrdinalIgnoreCase))
        {
            ppId = string.IsNullOrEmpty(summaryData.Data) ? string.Empty : summaryData.Data;
        }

        return ppId;
    }

    /// <summary>
    /// Get Ppid value from Summary data object.
    /// </summary>
    /// <param name="summaryData"> Summary data object.</param>
    /// <returns>Ppid value from Summary data object.
    /// </returns>
    private static string SetEPidValueTwoSummary(GandalfAlertsAlertTwoSummariesSummaryData summaryData)
    {
        string ppId = string.Empty;
        // Same rule as the single-summary helper, applied to the two-summaries data type.
        if (summaryData != null && summaryData.Path.Contains("ePPID", StringComparison.OrdinalIgnoreCase))
        {
            ppId = string.IsNullOrEmpty(summaryData.Data) ? string.Empty : summaryData.Data;
        }

        return ppId;
    }

    /// <summary>
    /// Set epsa related data
    /// </summary>
    /// <param name="result">alert object</param>
    /// <param name="ePsa">epsa alert</param>
    /// <returns>alert with updated data</returns>
    private static AlertDetails SetEpsaRelatedValues(AlertDetails result, GandalfAlertsAlertPeriodicDataEPSA ePsa)
    {
        // EPSA alerts use their own Time field instead of the alert-level DateTime, with the same
        // MinValue fallback.
        result.AlertTimeStamp = DateTime.TryParse(ePsa.Time, out DateTime date) ? date.ToUnixTimeStamp() : DateTime.MinValue.ToUnixTimeStamp();
        result.EventSource = EEventSource.EnhancedPreBootSystemAssessment;
        result.EpsaValidationCode = ePsa.ValidationCode;
        if (!string.IsNullOrEmpty(ePsa.ErrorCode))
        {
            // TrapId is set only when ErrorCode splits into exactly two parts. "ABC:123" gives
            // "123", while "123" or "A:B:C" gives an empty TrapId.
            string[] epsaAlertArray = ePsa.ErrorCode.Split(':');
            result.TrapId = epsaAlertArray.Length == 2 ? epsaAlertArray[1] : string.Empty;
        }
        else
        {
            result.TrapId = string.Empty;
        }

        return result;
    }

    /// <summary>
    /// Set Bsod Alert
    /// </summary>
    /// <param name="periodicDataBSoD">bsod alert</param>
    private static BsodAlertDetails SetBsodAlertDetails(GandalfAlertsAlertPeriodicDataBSOD periodicDataBSoD)
    {
        // A bug check string such as "0x9f (0x3, 0x4, 0x1, 0x2)" splits on '(' into the code and
        // the parameter text. Split always returns at least one element, so the code is element 0
        // trimmed.
        var arrBugCheck = periodicDataBSoD.BugCheck_String.Split('(');
        string bugCheckCode = arrBugCheck != null && arrBugCheck.ElementAtOrDefault(0) != null ? arrBugCheck[0].Trim() : string.Empty;

        // Gather - Parameter1, Parameter2, Parameter3, Parameter4
        string[] bsodAlertDetailsParams = new string[] { string.Empty, string.Empty, string.Empty, string.Empty };
        // Element 1 exists only when the string contains a '('. Without one, all four parameters
        // stay empty strings.
        if (arrBugCheck != null && arrBugCheck.ElementAtOrDefault(1) != null)
        {
            bsodAlertDetailsParams = GetBsodAlertDetailsParams(arrBugCheck);
        }

        return new BsodAlertDetails
        {
            BugCheckCode = bugCheckCode,
            Parameter1 = bsodAlertDetailsParams[0],
            Parameter2 = bsodAlertDetailsParams[1],
            Parameter3 = bsodAlertDetailsParams[2],
            Parameter4 = bsodAlertDetailsParams[3],
            DeviceName = periodicDataBSoD.BugCheck_TopDriver_FriendlyName,
            DriverVersion = periodicDataBSoD.BugCheck_TopDriver_Version,
            DriverPath = periodicDataBSoD.BugCheck_TopDriver_ImagePath,
            ReportId = periodicDataBSoD.BugCheck_ReportId
        };
    }
    
    /// <summary>
    /// Set Bsod Alert in case of WER Alert
    /// </summary>
    /// <param name="periodicDataWERBSoD">bsod alert</param>
    private static BsodWerAlertDetails SetBsodWERAlertDetails(GandalfAlertsAlertPeriodicDataWERBSOD periodicDataWERBSoD)
    {
        // Convert.ToDateTime throws FormatException for unparseable text. That exception surfaces
        // while the GetAlerts result is being enumerated, not when GetAlerts is called.
        return new BsodWerAlertDetails
        {
            BugCheckCode = periodicDataWERBSoD.BugCheckCode,
            Parameter1 = periodicDataWERBSoD.BugCheckParameter1,
            Parameter2 = periodicDataWERBSoD.BugCheckParameter2,
            Parameter3 = periodicDataWERBSoD.BugCheckParameter3,
            Parameter4 = periodicDataWERBSoD.BugCheckParameter4,
            OSVersion = periodicDataWERBSoD.OSVersion,
            ServicePack = periodicDataWERBSoD.ServicePack,
            Product = periodicDataWERBSoD.Product,
            BucketType = periodicDataWERBSoD.BucketType,
            BugCheckDescription = periodicDataWERBSoD.BugCheckDescription,
            EventLoggedTime = Convert.ToDateTime(periodicDataWERBSoD.EventLoggedTimeUTC),
            FaultBucket = periodicDataWERBSoD.FaultBucket,
            ReportId = periodicDataWERBSoD.ReportId
        };
    }

    /// <summary>
    /// Parses the Bugcheck string and fetches the parameter values
    /// </summary>
    /// <param name="arrBugCheck">Array containing the split up BugCheck string.</param>
    /// <returns>Parameters: Parameter1, Parameter2, Parameter3, Parameter4</returns>
    private static string[] GetBsodAlertDetailsParams(string[] arrBugCheck)
    {
        // Trim(')') strips parentheses from both ends, then commas separate the values. "0x3, 0x4,
        // 0x1, 0x2)" yields four trimmed values. Missing positions become empty strings, and
        // values past the fourth are ignored. Text after a second '(' never reaches this method,
        // because only element 1 is used.
        string[] splitParams = arrBugCheck[1].Trim(')').Split(',');
        string[] arrParams = new string[4];

        if (splitParams != null)
        {
            arrParams[0] = splitParams.ElementAtOrDefault(0) != null ? splitParams[0].Trim() : string.Empty;
            arrParams[1] = splitParams.ElementAtOrDefault(1) != null ? splitParams[1].Trim() : string.Empty;
            arrParams[2] = splitParams.ElementAtOrDefault(2) != null ? splitParams[2].Trim() : string.Empty;
            arrParams[3] = splitParams.ElementAtOrDefault(3) != null ? splitParams[3].Trim() : string.Empty;
        }

        return arrParams;
    }
    #endregion
}
