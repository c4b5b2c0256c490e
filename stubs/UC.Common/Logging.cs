// Stand-in for the host application's SDK (UC.Common.Logging); not the host's own code.
using System;

namespace UC.Common.Logging
{
    /// <summary>Marks the method that describes an object in one line for the logs.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class VerboseDescriptionAttribute : Attribute
    {
    }
}
