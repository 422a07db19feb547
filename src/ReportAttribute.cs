using System;

namespace UnknownProcessor
{
    /// <summary>
    /// Marks a property that reports write; Name becomes part of an Excel defined name, so it has to
    /// be a valid and unique Excel name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ReportAttribute : Attribute
    {
        public ReportAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
