using Microsoft.Office.Interop.Excel;

namespace UnknownProcessor.LineupExport
{
    public partial class ExcelCopySheets
    {
        /// <summary>
        /// Copies every cell of the filled sheet, values and formats, onto the template's sheet of
        /// the same name.
        /// </summary>
        private void CopySheetCellsValueAndFormat(Worksheet source, Worksheet target)
        {
            source.UsedRange.Copy();
            target.Range[source.UsedRange.AddressLocal].PasteSpecial(XlPasteType.xlPasteAll);
        }
    }
}
