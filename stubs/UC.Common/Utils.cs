// Stand-in for the host application's SDK (UC.Common.Utils); not the host's own code.
using System.Collections.Generic;

namespace UC.Common.Utils
{
    public static class DictionaryUtils
    {
        public static Dictionary<string, string> CreateStringDictionaryAndAdd(string key, string value) =>
            new Dictionary<string, string> { { key, value } };
    }
}
