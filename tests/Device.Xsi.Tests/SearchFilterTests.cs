/*
 * Checks how ToXsiFilter turns SearchParameters into directory criteria, each a key mapped to a
 * quoted or wildcard pattern. The first test shows the query, names, e-mail and other terms each
 * feeding their own keys; the second shows a telephone number taking over the query key and
 * dropping the name criteria.
 */
using System.Collections.Generic;
using Device.Xsi.Extensions;
using UC.Common.Core;
using UC.Common.Localization;
using Xunit;

namespace Device.Xsi.Tests
{
    public class SearchFilterTests
    {
        [Fact]
        public void QueryNamesEmailAndOthersBecomeDirectoryCriteria()
        {
            // From the expected map: "b.o-b" loses its punctuation to give 'bob', of the two names
            // only "Bob Baker" appears, spaces become %, the e-mail gets a trailing * without
            // quotes, and only the first of the other terms is used.
            var filter = new SearchParameters
            {
                Query = "b.o-b",
                Names = new[] { "Bo", "Bob Baker" },
                EmailAddress = "bob@",
                Others = new[] { "sales team", "ignored" }
            }.ToXsiFilter();

            // Comparing the whole dictionary also proves that no further keys are produced.
            Assert.Equal(new Dictionary<string, string>
            {
                ["subscriberId"] = "'bob'",
                ["groupId"] = "'bob'",
                ["serviceProviderId"] = "*",
                ["firstName"] = "'Bob%Baker'*",
                ["lastName"] = "'Bob%Baker'*",
                ["userEmailAddress"] = "bob@*",
                ["emailAddress"] = "'sales%team'*"
            }, filter);
        }

        [Fact]
        public void ATelephoneNumberReplacesTheOtherCriteria()
        {
            var filter = new SearchParameters
            {
                Query = "bob",
                TelephoneNumber = AreaProvider.Default.CreateNumber("202-555-0102", null),
                Names = new[] { "Bob" }
            }.ToXsiFilter();

            // The formatted number is reduced to its digits and quoted in place of the query, and
            // the name criteria are dropped.
            Assert.Equal("'2025550102'", filter["groupId"]);
            Assert.False(filter.ContainsKey("firstName"));
        }
    }
}
