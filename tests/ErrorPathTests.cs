/*
 * Runs the plug-in through the example host with a seed changed to trigger one refusal or filter
 * per test, then drives it with text commands and asserts on the lines it prints. The helpers
 * HostRun, Example, NoBacklog and the trap ids come from JobTests. The shared collection keeps
 * these tests from running in parallel with the others that use the host. Each test starts and
 * disposes its own host, so a seed change never reaches the next test.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Torritix.SupportAssist.Client.Utilities;
using Xunit;
using static Torritix.SupportAssist.Client.Plugin.AlertManagement.Tests.JobTests;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.Tests
{
    /// <summary>
    /// The refusals and filters that the jobs check, through the plug-in started by the example host.
    /// </summary>
    [Collection(HostCollection.Name)]
    public class ErrorPathTests
    {
        [Theory]
        [InlineData("AnonymousRegistration")]
        [InlineData("AccessTokenIsInvalid")]
        [InlineData("CustomerContactInformationNotAvailable")]
        [InlineData("AlertRecommendataionIsNotAvailable")]
        public void CaseCreationIsRefused(string refusal)
        {
            using var host = HostRun.Start(seed =>
            {
                // Each row breaks one precondition in the seed: an anonymous registration, an
                // empty access token, an empty contact list, or a DDVLastProcessedTime of
                // NoBacklog, which is expected to be refused as
                // AlertRecommendataionIsNotAvailable.
                switch (refusal)
                {
                    case "AnonymousRegistration": seed["registration"]["isAnonymousRegistration"] = true; break;
                    case "AccessTokenIsInvalid": seed["accessToken"] = ""; break;
                    case "CustomerContactInformationNotAvailable": seed["contacts"] = new JsonArray(); break;
                    default: seed["appSettings"]["DDVLastProcessedTime"] = NoBacklog; break;
                }
            });

            var created = host.Send("create-case");

            Assert.Contains("case refused: " + refusal, created);
            // A refusal must also stop before anything is saved, not only print its reason.
            Assert.DoesNotContain(created, line => line.StartsWith("case saved"));
        }

        [Fact]
        public void ServerRefusingTheApiKeyLeavesTheAlertsEnqueued()
        {
            using var host = HostRun.Start(seed => seed["server"]["environments"] = new JsonArray("UAT"));

            Assert.DoesNotContain(host.StartLines, line => line.StartsWith("case saved"));
            Assert.Contains("recommendation: AlertRecommendataionIsNotAvailable", host.Send("recommend " + Example("alerts/recommend.json")));
            // Lines that mention enqueued-batch-1 are left out, so only alerts from this run are
            // counted. All three remain unrecommended and queued.
            var alerts = host.Send("store").Where(line => line.StartsWith("alert: ") && !line.Contains("enqueued-batch-1")).ToList();
            Assert.Equal(3, alerts.Count);
            Assert.All(alerts, line => Assert.Contains("recommendation=Undefined enqueued=True", line));
        }

        [Fact]
        public void MaintenanceModeEnqueuesAlertsInsteadOfAskingTheServer()
        {
            using var host = HostRun.Start(seed => seed["appSettings"]["SASystemInMaintenanceMode"] = "true");

            Assert.DoesNotContain(host.StartLines, line => line.StartsWith("case saved"));
            // In maintenance mode, recommend still reports Success while the alerts are only
            // queued, and process-enqueued must not create a case either.
            Assert.Contains("recommendation: Success", host.Send("recommend " + Example("alerts/recommend.json")));
            Assert.DoesNotContain(host.Send("process-enqueued"), line => line.StartsWith("case saved"));
            var alerts = host.Send("store").Where(line => line.StartsWith("alert: ") && !line.Contains("enqueued-batch-1")).ToList();
            Assert.Equal(2, alerts.Count);
            Assert.All(alerts, line => Assert.Contains("recommendation=Undefined enqueued=True", line));
            // The second word of each line is its batch token, so Distinct expects both queued
            // alerts to share one batch. The next assertion rejects an empty batch.
            Assert.Single(alerts.Select(line => line.Split(' ')[1]).Distinct());
            Assert.DoesNotContain(alerts, line => line.StartsWith("alert: batch= "));
        }

        [Fact]
        public void PrivacySettingOffDropsDdvAlerts()
        {
            using var host = HostRun.Start(seed => seed["appSettings"]["PrivacySetting"] = "false");

            Assert.DoesNotContain(host.StartLines, line => line.StartsWith("case saved"));
            Assert.Contains("recommendation: Success", host.Send("recommend " + Example("alerts/recommend.json")));
            Assert.Single(host.Send("store"), line => line.StartsWith("alert: "));
        }

        [Fact]
        public void RepeatedAndDeniedAlertsAreNotSentAgain()
        {
            using var host = HostRun.Start(seed => seed["appSettings"]["DDVLastProcessedTime"] = NoBacklog);
            long now = DateTime.Now.ToUnixTimeStamp();
            // Two identical alerts stamped with the current time. The first recommend call gets a
            // real status, the repeat gets only Success, and the store keeps a single entry for
            // the trap.
            string recent = host.WriteFile("recent.json", $"[{{\"trapId\":\"{DispatchTrap}\",\"eventSource\":\"DataDrivenVallidation\",\"alertTimeStamp\":{now}}}," +
                                                          $"{{\"trapId\":\"{DispatchTrap}\",\"eventSource\":\"DataDrivenVallidation\",\"alertTimeStamp\":{now}}}]");
            string denied = host.WriteFile("denied.json", $"[{{\"trapId\":\"{OutOfPlanTrap}\",\"eventSource\":\"DataDrivenVallidation\"}}]");

            Assert.Contains("recommendation: GetRecommendationStatusSuccess", host.Send("recommend " + recent));
            Assert.Contains("recommendation: Success", host.Send("recommend " + recent));
            // The out-of-plan trap gets ShowPurchaseOption the first time. Sending it again gives
            // only Success, and nothing new is stored.
            Assert.Contains("recommendation: ShowPurchaseOption", host.Send("recommend " + denied));
            Assert.Contains("recommendation: Success", host.Send("recommend " + denied));
            var store = host.Send("store");
            Assert.Single(store, line => line.Contains(DispatchTrap));
            Assert.Single(store, line => line.Contains(OutOfPlanTrap));
        }
    }
}
