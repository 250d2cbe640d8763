/*
 * Exercises each job of the AlertManagement plug-in end to end: every test starts the example host
 * through HostRun.Start, optionally editing its JSON seed first, then sends text commands and
 * asserts on the output lines that come back. The "store" command dumps persisted alerts, cases
 * and settings as lines, so most tests act first and then read the store. Each host is disposed by
 * a using block, so tests that start several hosts run them one after another, each on its own
 * seed. Where the plug-in works in the background, ReadUntil blocks until a given line appears
 * before the next step goes on.
 */
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.Tests
{
    /// <summary>
    /// One test for each job, through the plug-in started by the example host on the shipped seed.
    /// </summary>
    [Collection(HostCollection.Name)]
    public class JobTests
    {
        /// <summary>
        /// These trap ids are matched against the trap= field of store lines: the dispatch and
        /// out-of-plan ids come from dropped DDV files, the unavailable id from
        /// alerts/recommend.json, and the no-policy id must never reach the store.
        /// </summary>
        internal const string DispatchTrap = "6F4C1D2A-1B3C-4D5E-8F90-A1B2C3D4E502";
        internal const string OutOfPlanTrap = "6F4C1D2A-1B3C-4D5E-8F90-A1B2C3D4E503";
        internal const string UnavailableTrap = "6F4C1D2A-1B3C-4D5E-8F90-A1B2C3D4E504";
        internal const string NoPolicyTrap = "6F4C1D2A-1B3C-4D5E-8F90-A1B2C3D4E599";
        /// <summary>
        /// Written into appSettings.DDVLastProcessedTime so the start-up scan processes no backlog
        /// file, as the test below checks by finding no "case saved" line among the start lines.
        /// </summary>
        internal const string NoBacklog = "2099-01-01 00:00:00";

        /// <summary>
        /// Resolves a file under the repository's example folder; used for the alert JSON files
        /// handed to the host's commands.
        /// </summary>
        internal static string Example(string path) => Path.Combine(HostRun.RepoRoot, "example", path);

        [Fact]
        public void StartRegistersTheJobsAndStopUnregistersThem()
        {
            using var host = HostRun.Start();
            var info = host.Send("info");

            Assert.Contains("plugin: AlertManagement 1.0 d6f1bf9e-1a00-4774-916f-ab09476c07d9 api 1.0 - AlertManagement Plugin", info);
            Assert.Contains("service type: AlertManagement", info);
            Assert.Contains("schedule: AlertManagementSixHoursJob every 360 min", info);
            Assert.Contains("schedule: AlertManagementTwentyFourHoursJob every 1440 min", info);
            Assert.Contains("schedule: AlertManagementDataUpdated on event Application 1023", info);
            // Exactly three handlers, one per schedule asserted above.
            Assert.Equal(3, info.Count(line => line.StartsWith("event handler: ")));
            // Quit returns the host's remaining output, whose final line must report the stop.
            Assert.Equal("stopped", host.Quit().Last());
        }

        [Fact]
        public void NewDdvFileEndsInACaseOrAHardwareFailureNotificationByItsRecommendation()
        {
            using var host = HostRun.Start();

            // Each drop waits for its notification before the next file goes in, so processing
            // cannot overlap and the store read below sees all three results; the EPSA case gets
            // 1000002 because the start-up backlog already took 1000001.
            host.DropDdvFile("Epsa_Alerts.xml");
            host.ReadUntil(line => line == "notification: ProactiveCollectionSilent 1000002");
            host.DropDdvFile("Dispatch_Alerts.xml");
            host.ReadUntil(line => line == "notification: HardwareFailure");
            host.DropDdvFile("OutOfPlan_Alerts.xml");
            host.ReadUntil(line => line == "notification: HardwareFailure");

            var store = host.Send("store");
            // Three outcomes by recommendation: COMPLETED with a case number, COMPLETED with an
            // empty case (the dispatch alert raised HardwareFailure instead), and Fail for the
            // out-of-plan alert.
            Assert.Contains(store, line => line.Contains("trap=0146 event= source=EnhancedPreBootSystemAssessment status=CaseCreated recommendation=COMPLETED enqueued=False case=1000002"));
            Assert.Contains(store, line => line.Contains($"trap={DispatchTrap} event= source=DataDrivenVallidation status=Success recommendation=COMPLETED enqueued=False case="));
            Assert.Contains(store, line => line.Contains($"trap={OutOfPlanTrap} event= source=DataDrivenVallidation status=Success recommendation=Fail"));
        }

        [Fact]
        public void DdvFilesNewerThanTheLastProcessedTimeArePolicyFilteredAndProcessedAtStart()
        {
            using (var host = HostRun.Start())
            {
                Assert.Contains("case saved: 1000001 CaseCreated", host.StartLines);
                Assert.Contains("notification: ProactiveCollectionSilent 1000001", host.StartLines);
                var store = host.Send("store");
                // The file whose trap has no policy is dropped by the policy filter, and the stamp
                // has moved past its seeded value once the backlog is processed.
                Assert.DoesNotContain(store, line => line.Contains(NoPolicyTrap));
                Assert.DoesNotContain("setting: DDVLastProcessedTime=2000-01-01 00:00:00", store);
            }
            // This Start overload takes a callback that edits the seed before the host starts.
            using (var host = HostRun.Start(seed => seed["appSettings"]["DDVLastProcessedTime"] = NoBacklog))
            {
                Assert.DoesNotContain(host.StartLines, line => line.StartsWith("case saved"));
                // A file that fails to parse leaves the stamp, so a later start-up scan takes it again.
                host.DropDdvFile("Broken_Alerts.xml", "<GandalfAlerts>");
                // fromLog reads the plug-in log rather than command output, since the parse
                // failure is only logged.
                host.ReadUntil(line => line.Contains("unable to process DDV Alert file"), fromLog: true);
                Assert.Contains("setting: DDVLastProcessedTime=" + NoBacklog, host.Send("store"));
            }
        }

        [Fact]
        public void RecommendationIsAskedForTheAlertsTheHostHandsIn()
        {
            using var host = HostRun.Start(seed => seed["appSettings"]["DDVLastProcessedTime"] = NoBacklog);

            Assert.Contains("recommendation: GetRecommendationStatusSuccess", host.Send("recommend " + Example("alerts/recommend.json")));

            // The seeded enqueued batch is left out, so only the alerts from this request remain.
            var store = host.Send("store").Where(line => line.StartsWith("alert: ") && !line.Contains("enqueued-batch-1")).ToList();
            Assert.Equal(2, store.Count);
            // Both lines share their second space-separated token, so the two alerts were stored
            // as one request.
            Assert.Single(store.Select(line => line.Split(' ')[1]).Distinct());
            Assert.Contains(store, line => line.Contains($"trap={UnavailableTrap}") && line.Contains("recommendation=Unavailable enqueued=False"));
            Assert.Contains(store, line => line.Contains("recommendation=COMPLETED enqueued=False"));
        }

        [Fact]
        public void RecommendationResultOfTheLastBatchDecidesHowTheCaseIsCreated()
        {
            using (var host = HostRun.Start())
            {
                // On the shipped seed the last batch was recommended for an automatic case.
                Assert.Contains("case recommendation: AutoCase", host.Send("process-recommendation"));
            }
            using (var host = HostRun.Start(seed => seed["isTechDirectUser"] = true))
            {
                // A tech-direct user gets a HardwareFailure notification at start-up instead of a
                // saved case, and the last batch is then reported as a customer action.
                Assert.Contains("notification: HardwareFailure", host.StartLines);
                Assert.Contains("case recommendation: CustomerAction", host.Send("process-recommendation"));
            }
            using (var host = HostRun.Start(seed => seed["appSettings"]["DDVLastProcessedTime"] = NoBacklog))
            {
                // With no backlog there is no last batch whose result could decide the case.
                Assert.Contains("case recommendation: Unused", host.Send("process-recommendation"));
            }
        }

        [Fact]
        public void CaseIsCreatedFromTheRecommendedAlerts()
        {
            // A user culture without a region still gives the contact its language.
            using (var neutral = HostRun.Start(language: "en"))
            {
                Assert.Contains("case saved: 1000001 CaseCreated", neutral.StartLines);
            }
            using var host = HostRun.Start();
            // WriteFile writes the given content into the host's working area and returns its
            // path; the alert carries extra properties that must not stop the case from being
            // created.
            string withProperties = host.WriteFile("properties.json", "[{\"trapId\":\"6F4C1D2A-1B3C-4D5E-8F90-A1B2C3D4E501\",\"eventSource\":\"DataDrivenVallidation\"," +
                                                                      "\"properties\":{\"Cycles\":\"812\",\"Health\":\"41%\"}}]");
            Assert.Contains("recommendation: GetRecommendationStatusSuccess", host.Send("recommend " + withProperties));

            var created = host.Send("create-case onsite");

            // 1000002 because the start-up backlog already created 1000001.
            Assert.Contains("case saved: 1000002 CaseCreated", created);
            Assert.Contains("case created: 1000002", created);
            Assert.Contains(host.Send("store"), line => line.Contains("status=CaseCreated recommendation=COMPLETED enqueued=False case=1000002"));
        }

        [Fact]
        public void ManualCaseIsCreatedFromThePtAgentPolicyOfTheIssueType()
        {
            using (var host = HostRun.Start())
            {
                Assert.Contains("manual case: 1000002", host.Send("manual-case MANUAL-HARDDRIVE Drive makes clicking noises"));
                // An issue type that no PTAgent policy names creates no case.
                Assert.Contains("manual case: none", host.Send("manual-case MANUAL-UNKNOWN No policy names it"));
                var store = host.Send("store");
                Assert.Contains(store, line => line.Contains("trap=MANUAL-HARDDRIVE event=HD01 source=PTAgent status=CaseCreated") && line.EndsWith("case=1000002"));
                Assert.Contains(store, line => line.StartsWith("case: 1000002 ") && line.EndsWith("title=MANUAL-HARDDRIVE : Drive makes clicking noises"));
                // The trigger flag is reset once the manual case is handled.
                Assert.Contains("setting: IsManualCaseGenerationTriggered=false", store);
            }
            // With the feature off, even a known issue type gives no case and stores no PTAgent
            // alert.
            using (var host = HostRun.Start(seed => seed["features"]["ManualCaseCreation"] = false))
            {
                Assert.Contains("manual case: none", host.Send("manual-case MANUAL-HARDDRIVE Drive makes clicking noises"));
                Assert.DoesNotContain(host.Send("store"), line => line.Contains("source=PTAgent"));
            }
        }

        [Fact]
        public void CaseStatusJobSavesNewAndUpdatedCasesAndPushesNotifications()
        {
            using var host = HostRun.Start();

            // fire runs a scheduled job at once instead of waiting for its interval.
            var fired = host.Send("fire AlertManagementTwentyFourHoursJob");

            Assert.Contains("case saved: 900002 Open", fired);
            Assert.Contains("case saved: 900001 In Progress", fired);
            Assert.Contains("notification: PushNotification 900002", fired);
            Assert.Contains("notification: PushNotification 1000001", fired);
            // A second status pass right after finds nothing changed, so it saves no case.
            Assert.DoesNotContain(host.Send("update-case-status"), line => line.StartsWith("case saved"));
            Assert.Contains(host.Send("store"), line => line.StartsWith("last seven days cases: ") && line.Contains("1000001"));
        }

        [Fact]
        public void EnqueuedBatchesAreSentAgain()
        {
            using var host = HostRun.Start();

            // Resends the batch the seed marks as enqueued; it gets case 1000002 because start-up
            // took 1000001.
            var processed = host.Send("process-enqueued");

            Assert.Contains("case saved: 1000002 CaseCreated", processed);
            Assert.Contains("notification: ProactiveCollectionSilent 1000002", processed);
            Assert.Contains(host.Send("store"), line => line.Contains("batch=enqueued-batch-1 ") && line.Contains("recommendation=COMPLETED enqueued=False case=1000002"));
            // The batch is no longer enqueued, so the six-hour job has nothing left to resend.
            Assert.DoesNotContain(host.Send("fire AlertManagementSixHoursJob"), line => line.StartsWith("case saved"));
        }

        [Fact]
        public void OpenCasesAreThoseNotClosed()
        {
            using (var host = HostRun.Start())
            {
                Assert.Contains("open cases: True", host.Send("open-cases"));
            }
            using (var host = HostRun.Start(seed =>
            {
                // NoBacklog keeps the start-up scan from creating a fresh open case, so closing
                // the only seeded case leaves none open.
                seed["appSettings"]["DDVLastProcessedTime"] = NoBacklog;
                seed["cases"][0]["status"] = "Closed";
            }))
            {
                Assert.Contains("open cases: False", host.Send("open-cases"));
            }
        }

        [Fact]
        public void AlertChangeEventRaisesTheHighPagingNotification()
        {
            using (var host = HostRun.Start())
            {
                // The paging alert file raises the notification; the recommendation file, with the
                // same host and event, raises none.
                Assert.Contains("notification: HighMemoryPagingTrigger", host.Send("fire AlertManagementDataUpdated " + Example("alerts/paging.json")));
                Assert.DoesNotContain(host.Send("fire AlertManagementDataUpdated " + Example("alerts/recommend.json")), line => line.StartsWith("notification"));
            }
            // With a UI connected the same event gives no notification.
            using (var host = HostRun.Start(seed => seed["uiConnected"] = true))
            {
                Assert.DoesNotContain(host.Send("fire AlertManagementDataUpdated " + Example("alerts/paging.json")), line => line.StartsWith("notification"));
            }
            // Changing the first seeded alert's status also suppresses the notification for the
            // same file.
            using (var host = HostRun.Start(seed => seed["alerts"][0]["alertStatus"] = "Go"))
            {
                Assert.DoesNotContain(host.Send("fire AlertManagementDataUpdated " + Example("alerts/paging.json")), line => line.StartsWith("notification"));
            }
        }

        [Fact]
        public void ConnectedProjectUsesTheTechDirectServicesWithoutCaseQuery()
        {
            // A ConnectedProject client still saves and notifies its start-up case, but as Open
            // rather than CaseCreated.
            using var host = HostRun.Start(seed => seed["subClientType"] = "ConnectedProject");

            Assert.Contains("case saved: 1000001 Open", host.StartLines);
            Assert.Contains("notification: ProactiveCollectionSilent 1000001", host.StartLines);
            Assert.Contains("recommendation: GetRecommendationStatusSuccess", host.Send("recommend " + Example("alerts/recommend.json")));
            // The start-up batch's count comes first, then that of the two alerts handed in, each listed once.
            host.ReadUntil(line => line.Contains("alerts recommended"), fromLog: true);
            // The second matching log line belongs to the recommend call above and counts only the
            // two alerts handed in.
            Assert.EndsWith("GetRecommendation: 2 alerts recommended.", host.ReadUntil(line => line.Contains("alerts recommended"), fromLog: true).Last());
            Assert.Contains("case created: 1000002", host.Send("create-case"));
            // No case query runs for this client type, so the status update saves nothing.
            Assert.DoesNotContain(host.Send("update-case-status"), line => line.StartsWith("case saved"));
        }
    }
}
