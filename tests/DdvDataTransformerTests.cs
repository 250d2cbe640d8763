/*
 * Exercises DdvDataTransformer.GetAlerts on XML files that the tests write themselves. Each case
 * wraps one payload element in a single Alert with a fixed rule GUID, message and time, reads the
 * file back, and asserts on the fields of the one alert returned. Each test instance owns a fresh
 * temporary folder, because xUnit creates a new instance for every test and calls Dispose
 * afterwards, which deletes the folder and everything written into it.
 */
using System;
using System.IO;
using System.Linq;
using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.Plugin.AlertManagement.DdvAlertProcessor;
using Torritix.SupportAssist.Client.Utilities;
using Xunit;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.Tests
{
    /// <summary>
    /// DdvDataTransformer on DDV alert files written by the tests, one for each payload kind.
    /// </summary>
    public class DdvDataTransformerTests : IDisposable
    {
        /// <summary>
        /// The XML writes this GUID inside braces, and the first test expects TrapId without them.
        /// </summary>
        private const string RuleGuid = "0A1B2C3D-0000-4000-8000-00000000AB01";
        private readonly string _folder = Directory.CreateTempSubdirectory("ddv-tests").FullName;

        public void Dispose() => Directory.Delete(_folder, true);

        private AlertDetails Transform(string payload, string dateTime = "2026-12-01T10:00:00")
        {
            // A new GUID for every call keeps files apart when one test transforms several
            // payloads. Every file name ends in _Alerts.xml.
            string file = Path.Combine(_folder, Guid.NewGuid() + "_Alerts.xml");
            // The doubled braces in the interpolated string produce literal braces, so the element
            // reads {GUID}.
            File.WriteAllText(file, $"<GandalfAlerts><Alert><RuleGuid>{{{RuleGuid}}}</RuleGuid><Message>msg</Message>" +
                                    $"<DateTime>{dateTime}</DateTime>{payload}</Alert></GandalfAlerts>");
            // Single also asserts that exactly one alert comes back from the one Alert element.
            return new DdvDataTransformer().GetAlerts(file).Single();
        }

        [Fact]
        public void AlertWithoutPayloadKeepsTheRuleAndTheTimeOfTheAlert()
        {
            var alert = Transform(string.Empty);

            Assert.Equal(RuleGuid, alert.TrapId);
            Assert.Equal(EEventSource.DataDrivenVallidation, alert.EventSource);
            Assert.Equal(ECaseSeverity.ProactiveSilent, alert.CaseSeverity);
            Assert.Equal(new DateTime(2026, 12, 1, 10, 0, 0).ToUnixTimeStamp(), alert.AlertTimeStamp);
            Assert.Equal(string.Empty, alert.EventId);
        }

        [Fact]
        public void UnreadableTimeFallsBackToTheMinimumTime()
        {
            // An unparsable DateTime is expected to give the timestamp of DateTime.MinValue
            // instead of failing the read.
            Assert.Equal(DateTime.MinValue.ToUnixTimeStamp(), Transform(string.Empty, "not a time").AlertTimeStamp);
        }

        [Fact]
        public void BiosAndCablePayloadsGiveTheEventId()
        {
            Assert.Equal("E1", Transform("<PeriodicData_BiosLog><EventCode>E1</EventCode></PeriodicData_BiosLog>").EventId);
            Assert.Equal("C1", Transform("<PeriodicData_CableStatus><CableName>C1</CableName></PeriodicData_CableStatus>").EventId);
        }

        [Fact]
        public void BatteryPayloadGivesThePartSerialNumberOnlyWhenItHasOne()
        {
            Assert.Equal("PP1", Transform("<PeriodicData_Battery><ePPID>PP1</ePPID></PeriodicData_Battery>").EPpid);
            // An empty ePPID element gives null here, whereas a summary whose path names no serial
            // number gives an empty string, so the two payload kinds use different defaults.
            Assert.Null(Transform("<PeriodicData_Battery><ePPID></ePPID></PeriodicData_Battery>").EPpid);
        }

        [Fact]
        public void SummariesGiveThePartSerialNumberFromTheirFirstEntryWhenItsPathNamesIt()
        {
            // Only the first SummaryData entry is read. Its Path must name EPPID in any case,
            // alone or inside a longer path such as Battery/EPPID, and its Data becomes EPpid.
            // SingleSummary and TwoSummaries are both handled this way.
            Assert.Equal("S1", Transform("<SingleSummary><SummaryData><Path>Battery/EPPID</Path><Data>S1</Data></SummaryData>" +
                                         "<SummaryData><Path>x</Path><Data>y</Data></SummaryData></SingleSummary>").EPpid);
            Assert.Equal(string.Empty, Transform("<SingleSummary><SummaryData><Path>Other</Path><Data>S1</Data></SummaryData></SingleSummary>").EPpid);
            Assert.Equal("T1", Transform("<TwoSummaries><SummaryData><Path>ePPID</Path><Data>T1</Data></SummaryData></TwoSummaries>").EPpid);
        }

        [Fact]
        public void EpsaPayloadTakesItsOwnTimeSourceAndTheTrapIdAfterTheColon()
        {
            // EPSA alerts take their time from their own Time element instead of the outer
            // DateTime. The trap id is the part of ErrorCode after the colon, so 2000:0146 gives
            // 0146.
            var alert = Transform("<PeriodicData_EPSA><Time>2026-11-30T08:00:00</Time><ValidationCode>1234</ValidationCode>" +
                                  "<ErrorCode>2000:0146</ErrorCode></PeriodicData_EPSA>");

            Assert.Equal(EEventSource.EnhancedPreBootSystemAssessment, alert.EventSource);
            Assert.Equal("0146", alert.TrapId);
            Assert.Equal("1234", alert.EpsaValidationCode);
            Assert.Equal(new DateTime(2026, 11, 30, 8, 0, 0).ToUnixTimeStamp(), alert.AlertTimeStamp);
        }

        [Theory]
        [InlineData("<ErrorCode>2000:0146:9</ErrorCode>")]
        [InlineData("<ErrorCode>2000</ErrorCode>")]
        [InlineData("")]
        public void EpsaErrorCodeWithoutExactlyOneColonGivesAnEmptyTrapId(string errorCode)
        {
            // Two colons, no colon, or no ErrorCode at all should each leave TrapId empty. Time is
            // unreadable here, and only the trap id is checked.
            Assert.Equal(string.Empty, Transform($"<PeriodicData_EPSA><Time>x</Time>{errorCode}</PeriodicData_EPSA>").TrapId);
        }

        [Fact]
        public void BsodPayloadSplitsTheBugCheckStringIntoCodeAndParameters()
        {
            // BugCheck_String is expected to split into the code before the parenthesis and up to
            // four comma-separated parameters. 0x9F (0x3, 0x1, 0x2, 0x4, 0x5) gives 0x9F with 0x3
            // through 0x4, and the fifth value is dropped.
            var alert = Transform("<PeriodicData_BSOD><BugCheck_String>0x9F (0x3, 0x1, 0x2, 0x4, 0x5)</BugCheck_String>" +
                                  "<BugCheck_TopDriver_FriendlyName>Disk</BugCheck_TopDriver_FriendlyName>" +
                                  "<BugCheck_ReportId>R1</BugCheck_ReportId></PeriodicData_BSOD>");

            var bsod = alert.BsodAlertDetails;
            Assert.Equal(new[] { "0x9F", "0x3", "0x1", "0x2", "0x4" }, new[] { bsod.BugCheckCode, bsod.Parameter1, bsod.Parameter2, bsod.Parameter3, bsod.Parameter4 });
            Assert.Equal("Disk", bsod.DeviceName);
            Assert.Equal("R1", bsod.ReportId);
            // The BSOD time is expected to equal the alert timestamp converted back to a DateTime.
            Assert.Equal(alert.AlertTimeStamp.ConvertToSystemDateTimeFromUnixTimeStamp(), bsod.BsodTimeStamp);
        }

        [Fact]
        public void BsodBugCheckWithoutParametersLeavesThemEmpty()
        {
            var bsod = Transform("<PeriodicData_BSOD><BugCheck_String>0x50 (0x1)</BugCheck_String></PeriodicData_BSOD>").BsodAlertDetails;
            // Missing parameters become empty strings, not null, both when only one parameter is
            // given and when the parentheses are absent.
            Assert.Equal(new[] { "0x50", "0x1", "", "", "" }, new[] { bsod.BugCheckCode, bsod.Parameter1, bsod.Parameter2, bsod.Parameter3, bsod.Parameter4 });

            bsod = Transform("<PeriodicData_BSOD><BugCheck_String>0x50</BugCheck_String></PeriodicData_BSOD>").BsodAlertDetails;
            Assert.Equal(new[] { "0x50", "", "", "", "" }, new[] { bsod.BugCheckCode, bsod.Parameter1, bsod.Parameter2, bsod.Parameter3, bsod.Parameter4 });
        }

        [Fact]
        public void WerBsodAndFreeFallPayloadsAreCopied()
        {
            var wer = Transform("<PeriodicData_WER_BSOD><BugCheckCode>0x9F</BugCheckCode><BugCheckParameter4>4</BugCheckParameter4>" +
                                "<EventLoggedTimeUTC>2026-12-01T08:00:00</EventLoggedTimeUTC><FaultBucket>F</FaultBucket></PeriodicData_WER_BSOD>").BsodWERAlertDetails;
            // The WER payload is copied field by field, with EventLoggedTimeUTC parsed into a
            // DateTime. The free-fall values stay strings. The XML lists End before Start, so the
            // assertion shows they are mapped by element name and not by order.
            Assert.Equal(("0x9F", "4", "F", new DateTime(2026, 12, 1, 8, 0, 0)), (wer.BugCheckCode, wer.Parameter4, wer.FaultBucket, wer.EventLoggedTime));

            var fall = Transform("<PeriodicData_FreeFall><End_FileTimestamp>2</End_FileTimestamp><Start_FileTimestamp>1</Start_FileTimestamp>" +
                                 "<Fall_Height_In_Centimeters>75</Fall_Height_In_Centimeters></PeriodicData_FreeFall>").FreeFallAlertDetails;
            Assert.Equal(("1", "2", "75"), (fall.Start_FileTimestamp, fall.End_FileTimestamp, fall.Fall_Height_In_Centimeters));
        }
    }
}
