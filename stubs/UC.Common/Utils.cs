// Stand-in for the host application's SDK (UC.Common.Utils); not the host's own code.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UC.Common.Utils
{
    public static class DictionaryUtils
    {
        public static Dictionary<string, string> CreateStringDictionaryAndAdd(string key, string value) =>
            new Dictionary<string, string> { { key, value } };
    }

    public static class TaskUtils
    {
        /// <summary>Awaits the task and never throws: a failure goes to <paramref name="onException"/> when given.</summary>
        public static async Task WaitSilent(Func<Task> action, Action<Exception> onException = null)
        {
            try
            {
                await action();
            }
            catch (Exception ex)
            {
                onException?.Invoke(ex);
            }
        }
    }
}
