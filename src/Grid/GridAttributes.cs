using System;
using System.Windows.Forms;
using Infragistics.Documents.Excel;

namespace UnknownProcessor.Grid
{
    /// <summary>
    /// Marks a property as a grid column; Value is the column caption (and the Excel header).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class GridColumnAttribute : Attribute
    {
        public GridColumnAttribute(string caption)
        {
            Value = caption;
        }

        public string Value { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class GridToolTipAttribute : Attribute
    {
        public GridToolTipAttribute(string text)
        {
            Value = text;
        }

        public string Value { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class GridReadOnlyAttribute : Attribute
    {
    }

    /// <summary>
    /// .NET format string of the column's cells; "G" means no format.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class GridFormatAttribute : Attribute
    {
        public GridFormatAttribute(string format)
        {
            Value = format;
        }

        public string Value { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class GridContentAlignAttribute : Attribute
    {
        public GridContentAlignAttribute(HorizontalAlignment alignment)
        {
            Alignment = alignment;
        }

        public HorizontalAlignment Alignment { get; }

        public HorizontalCellAlignment GetHorizontalCellAlignment()
        {
            switch (Alignment)
            {
                case HorizontalAlignment.Center:
                    return HorizontalCellAlignment.Center;
                case HorizontalAlignment.Right:
                    return HorizontalCellAlignment.Right;
                default:
                    return HorizontalCellAlignment.Left;
            }
        }
    }

    /// <summary>
    /// Colour of an enum value in the grid, by name (Color.FromName).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class GridEnumColorAttribute : Attribute
    {
        public GridEnumColorAttribute(string colorName)
        {
            ColorName = colorName;
        }

        public string ColorName { get; }
    }

    /// <summary>
    /// Marks a column that belongs to the tab-separated copy of a grid.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TsvAttribute : Attribute
    {
    }
}
