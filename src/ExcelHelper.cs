/*
 * Writes typed values, text or number formats and alignment into spreadsheet cells. Values can
 * come straight from an object or be read from a property of an item. The property overload writes
 * the value through the object overload first, then applies the property's attributes, so an
 * attribute format replaces the format chosen for the value's type.
 */
using Infragistics.Documents.Excel;
using System;
using System.Reflection;
using UnknownProcessor.Grid;
using UnknownProcessor.Extensions;

namespace UnknownProcessor
{
   public static class ExcelHelper
   {
      public static void SetExcelValueAndFormat(WorksheetCell cell, PropertyInfo propInfo, Item item)
      {
         // A null value leaves the cell's content untouched, but the alignment and format
         // attributes below are still applied.
         var value = propInfo.GetValue(item);
         if (value != null)
         {
            if( propInfo.PropertyType.IsNullableType() )
            {
               SetExcelValueAndFormat(cell, value);
            }
            else
            {
               SetExcelValueAndFormat(cell, value);
            }
         }

         var contentAlign = propInfo.GetCustomAttribute<GridContentAlignAttribute>();
         if( contentAlign != null ) cell.CellFormat.Alignment = contentAlign.GetHorizontalCellAlignment() ;

         var format = propInfo.GetCustomAttribute<GridFormatAttribute>();
         // A format of "G" is skipped, so the cell keeps whatever format the value's type gave it,
         // such as "@" for strings.
         if (format != null && format.Value != "G")
         {
            cell.CellFormat.FormatString = format.Value;
         }
      }

      public static void SetExcelValueAndFormat(WorksheetCell cell, object value)
      {
         // Null and NaN both produce an empty string rather than leaving the previous content.
         if (value == null)
         {
            cell.Value = string.Empty;
            return;
         }

         switch (value)
         {
            case double d when double.IsNaN(d):
               cell.Value = string.Empty;
               break;

            case string _:
               cell.Value = value;
               // The "@" text format stops the spreadsheet from turning text that looks like a
               // number or date into one.
               cell.CellFormat.FormatString = "@";
               break;

            case DateTime dt:
               // DateTime.MinValue or MaxValue is written as empty, but the date format is still
               // set on the cell.
               cell.Value = dt == DateTime.MinValue || dt == DateTime.MaxValue ? string.Empty : value;
               cell.CellFormat.FormatString = @"yyyy-MM-dd HH:mm:ss";
               break;

            case Enum _:
               cell.Value = string.Format("{0}", value);
               cell.CellFormat.FormatString = "@";
               break;

            default:
               cell.Value = value;
               break;
         }
      }

      public static void SetExcelHeaderAndFormat(WorksheetCell cell, PropertyInfo propertyInfo)
      {
         var column = propertyInfo.GetCustomAttribute<GridColumnAttribute>();
         // The header goes through the string case, so it is stored with the "@" text format.
         SetExcelValueAndFormat(cell, column != null ? column.Value : propertyInfo.Name);
      }
   }
}
