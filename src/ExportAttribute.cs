using System;

namespace UnknownProcessor
{
    /// <summary>
    /// Marks a property that the Excel export of its list writes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExportAttribute : Attribute
    {
    }
}
