/*
 * Tests two pieces of alert-management logic with table-driven xUnit theories: the key provider,
 * which should turn an environment name into API keys and access cards for each service, and the
 * processor's check of a case creation response. Each InlineData or MemberData row is one input
 * paired with its expected result, so a new case is added as a row and not as a new method.
 */
using System.Collections.Generic;
using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.Utilities.KeyCodeConverters;
using Xunit;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.Tests
{
    /// <summary>
    /// The key provider's environment mapping and the case creation response check.
    /// </summary>
    public class AlertRulesTests
    {
        [Theory]
        [InlineData("UAT", "uat")]
        [InlineData("sit", "sit")]
        [InlineData("Prod", "prod")]
        [InlineData("Dev", "prod")]
        [InlineData(null, "prod")]
        public void KeyProviderMapsEachEnvironmentToItsKeysAndAnyOtherToProd(string environment, string expected)
        {
            var provider = new AlertManagementKeyProvider();

            Assert.Equal($"{expected}-recommendation-apikey", provider.GetRecommadationApiKey(environment));
            Assert.Equal($"{expected}-recommendation-card", provider.GetRecommadationServerAccessCard(environment));
            Assert.Equal($"{expected}-casecreation-apikey", provider.GetCaseCreationApiKey(environment));
            Assert.Equal($"{expected}-casecreation-card", provider.GetCaseCreationServerAccessCard(environment));
            Assert.Equal($"{expected}-casequery-apikey", provider.GetCaseQueryeApiKey(environment));
            Assert.Equal($"{expected}-casequery-card", provider.GetCaseQueryServerAccessCard(environment));
            Assert.Equal(TorritixServerAccessProvider.AccessProviderKey, provider.GetAccessProviderKey());
        }

        /// <summary>
        /// Each row is (cases, expected validity). Null and empty lists fail. Only the first
        /// element is judged: an empty first id fails even when the second id is good, and so does
        /// a retry flag on the first. An empty second id after a good first one still passes.
        /// </summary>
        public static IEnumerable<object[]> CaseResponses() => new[]
        {
            new object[] { null, false },
            new object[] { new List<CaseDetails>(), false },
            new object[] { new List<CaseDetails> { new CaseDetails { CaseId = "" }, new CaseDetails { CaseId = "2" } }, false },
            new object[] { new List<CaseDetails> { new CaseDetails { CaseId = "1", IsProcessRetryRequired = true } }, false },
            new object[] { new List<CaseDetails> { new CaseDetails { CaseId = "1" }, new CaseDetails { CaseId = "" } }, true },
        };

        [Theory]
        [MemberData(nameof(CaseResponses))]
        public void CaseCreationResponseIsValidWhenItsFirstCaseHasAnIdAndNeedsNoRetry(List<CaseDetails> cases, bool expected)
        {
            // The processor is built with null for its constructor argument, so this theory relies
            // on the response check needing nothing from that argument.
            Assert.Equal(expected, new AlertProcessor(null).IsValidCaseCreationResponse(cases));
        }
    }
}
