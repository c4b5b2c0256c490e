/*
 * Builds the filter dictionary for a search from search parameters. The query, reduced to letters
 * and digits, is used for both subscriber and group id. A telephone number replaces the group id
 * and skips the name, email and other filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UC.Common.Branding;
using UC.Common.Core;
using UC.Common.Extensions;

namespace Device.Xsi.Extensions
{
    public static class SearchParametersExtensions
    {
        public static Dictionary<string, string> ToXsiFilter(this SearchParameters p)
        {
            var f = new Dictionary<string, string>();

            var query = p.Query.LettersAndDigitsOnly().SurroundWith("'");
            f["subscriberId"] = query;
            f["groupId"] = query;
            f["serviceProviderId"] = "*";
            if (p.TelephoneNumber != null)
            {
                f["groupId"] = p.TelephoneNumber.DialString.SurroundWith("'");
            }
            else
            {
                if (p.Names != null && p.Names.Any())
                {
                    // Only the longest name is used. On a length tie, the one later in the list
                    // wins, because OrderBy keeps ties in their original order. Spaces become "%",
                    // so "Ann Lee" is sent as Ann%Lee before quoting.
                    var name = p.Names.OrderBy(n => n.Length).Last();
                    name = name.Replace(" ", "%");
                    f["firstName"] = name.SurroundWith("'", "'") + "*";
                    f["lastName"] = name.SurroundWith("'", "'") + "*";
                }

                if (!p.EmailAddress.IsNullOrEmpty())
                {
                    // Unlike the name and other filters, the email address is neither quoted nor
                    // cleaned of spaces.
                    f["userEmailAddress"] = p.EmailAddress + "*";
                }

                if (p.Others != null && p.Others.Any())
                {
                    // Only the first entry of Others is used; the rest are ignored.
                    var others = p.Others.First();
                    others = others.Replace(" ", "%");
                    f["emailAddress"] = others.SurroundWith("'", "'") + "*";
                }

                f["serviceProviderId"] = "*";
            }

            return f;
        }
    }
}
