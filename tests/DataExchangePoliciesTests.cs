/*
 * Stages two packages of policy and term events, runs Synchronize Now after each, and checks the
 * results in the database and in the master policy screen's user settings. Policy builds a one-row
 * MDMasterPolicy event in which only the code, value, delegation flag and extinct flag vary. Terms
 * builds one StoreReplnSourceTerm row per charge id, with an empty TermCharge table beside it.
 * Between the two packages the test adds a local policy that overrides the kept policy, so that
 * the change in the second package can be seen to clear it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Practices.Unity;
using VeldeBex.Security.UI.WinForm.Presentation;
using Xunit;

namespace NPOS.Tests
{
    /// <summary>
    /// The head office's master policies (POLICYASSIGN, POLICYCHANGE, POLICYREMOVE) and a
    /// replenishment source's terms (TERMCHANGE), applied by Synchronize Now's session.
    /// </summary>
    [Collection("Program database")]
    public class DataExchangePoliciesTests
    {
        public DataExchangePoliciesTests()
        {
            TestData.LogInAsAdmin();
        }

        private static KeyValuePair<string, DataSet> Policy(string eventName, string code, string value, int canDelegate, int isExtinct)
        {
            // The code fills SYS_POLICYSETTINGCODE, SYS_NAME and SYS_DESCRIPTION alike;
            // canDelegate goes to SYS_CANDELEGATE, value to Value and isExtinct to SYS_IsExtinct.
            return DataExchangeTests.Event(eventName, "MDMasterPolicy", new[] { "SYS_GROUP", "SYS_GROUPDISPLAYORDER", "SYS_DISPLAYORDER",
                "SYS_POLICYSETTINGCODE", "SYS_NAME", "SYS_DESCRIPTION", "SYS_DATATYPE", "SYS_TYPE", "SYS_MAXLENGTH", "SYS_MAXVALUE",
                "SYS_PRECISION", "SYS_Validlist", "SYS_MANDATORY", "SYS_DEFAULTVALUE", "SYS_CANCHANGE", "SYS_CANDELEGATE", "Value", "SYS_IsExtinct" },
                new object[] { "Head office", 90, 1, code, code, code, "N", "U", 0, 0, 0, "", 0, "0", 1, canDelegate, value, isExtinct });
        }

        private static KeyValuePair<string, DataSet> Terms(string source, params string[] charges)
        {
            // Every row has the same fixed terms, including factor 2.5; only CHARGEID differs, and
            // no charges give a table with no rows.
            KeyValuePair<string, DataSet> terms = DataExchangeTests.Event("TERMCHANGE", "StoreReplnSourceTerm", new[] { "STOREREPLNSOURCEID",
                "OPERATIONLEVEL", "DISPLAYORDER", "CHARGEID", "FACTOR", "BASIS", "SIGN", "FORMULA", "ISTAX", "SOURCE" },
                charges.Select(charge => new object[] { source, "H", 1, charge, 2.5m, "P", "+", "B", 0, "M" }).ToArray());
            // An empty TermCharge table is added beside the terms table.
            terms.Value.Tables.Add("TermCharge");
            return terms;
        }

        private static string[] UserPolicies()
        {
            MasterPolicyPresentation screen = VeldeBex.Unity.Instance.Resolve<MasterPolicyPresentation>();
            // Get loads the screen's data, and each row of UserSettings gives a PolicySettingCode.
            screen.Get();
            return screen.UserSettings.Cast<DataRowView>().Select(row => Convert.ToString(row["PolicySettingCode"])).ToArray();
        }

        [Fact]
        public void HeadOfficePoliciesAndTermsAreAddedThenChangedAndRemoved()
        {
            string kept = TestData.UniqueName("Policy"), removed = TestData.UniqueName("Policy"), source = TestData.UniqueName("Source");
            TestData.Execute("INSERT INTO StoreReplnSource (StoreReplnSourceName) VALUES (@Name)", "@Name", source);
            // The source's id as a string, the form in which the term rows and the final query
            // take it.
            string sourceId = Convert.ToString(TestData.Read("SELECT Id FROM StoreReplnSource WHERE StoreReplnSourceName = @Name", "@Name", source));
            // First package: both policies assigned with values 10 and 20, both with delegation
            // allowed, and terms for charges 1 and 2.
            DataExchangeTests.Stage(Policy("POLICYASSIGN", kept, "10", 1, 0), Policy("POLICYASSIGN", removed, "20", 1, 0), Terms(sourceId, "1", "2"));
            Assert.Contains("Synchronization complete.", DataExchangeTests.Synchronize());
            // Assert.Subset takes the superset first, so both new codes must appear among the
            // screen's policies.
            Assert.Subset(new HashSet<string>(UserPolicies()), new HashSet<string> { kept, removed });
            // A local policy named after the kept code, with a detail that overrides it to 11.
            TestData.Execute("INSERT INTO LocalPolicy (LocalPolicyName) VALUES (@Name)", "@Name", kept);
            TestData.Execute("INSERT INTO LocalPolicyDetails (LocalPolicyId, PolicySettingCode, Value) SELECT Id, @Name, '11' FROM LocalPolicy WHERE LocalPolicyName = @Name", "@Name", kept);

            // The kept policy may no longer be overridden by a role; the other is removed; one term replaces the two.
            DataExchangeTests.Stage(Policy("POLICYCHANGE", kept, "15", 0, 0), Policy("POLICYREMOVE", removed, "20", 1, 1), Terms(sourceId, "3"));
            Assert.Contains("Synchronization complete.", DataExchangeTests.Synchronize());

            // The change applied value 15 and CanDelegate 0.
            Assert.Equal("15:0", TestData.Read("SELECT CONCAT(Value, ':', CanDelegate) FROM MDMasterPolicy WHERE PolicySettingCode = @Code", "@Code", kept));
            // No local policy detail for the kept code remains, the override to 11 included.
            Assert.Equal(0, Convert.ToInt32(TestData.Read("SELECT COUNT(*) FROM LocalPolicyDetails WHERE PolicySettingCode = @Code", "@Code", kept)));
            Assert.DoesNotContain(removed, UserPolicies());
            // Only charge 3 remains for the source, so the terms for charges 1 and 2 were
            // replaced.
            Assert.Equal("3", TestData.Read("SELECT STRING_AGG(ChargeId, ',') FROM StoreReplnSourceTerm WHERE StoreReplnSourceId = @Id", "@Id", sourceId));
        }
    }
}
