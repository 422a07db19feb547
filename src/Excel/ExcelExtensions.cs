namespace UnknownProcessor.Excel
{
    public static class ExcelExtensions
    {
        /// <summary>
        /// Spreadsheet column letters of a 1-based column number: 1 gives "A", 27 gives "AA".
        /// </summary>
        public static string GetExcelColumnName(this int column)
        {
            var name = string.Empty;
            while (column > 0)
            {
                var remainder = (column - 1) % 26;
                name = (char)('A' + remainder) + name;
                column = (column - 1) / 26;
            }
            return name;
        }
    }
}
