// Stands in for iText 7 for .NET (not served): the layout members Report/SpectrumReporter.cs uses.
// The layout is plain: a table is rows of cells laid out left to right by percent widths, each
// cell holding paragraphs and images stacked downwards; a row that does not fit starts a new page.
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using iText.IO.Image;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Xobject;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;

namespace iText.Layout
{
    /// <summary>
    /// Lays tables out on the pages of a PdfDocument by appending text, image and rectangle
    /// operations to each page's operation list, instead of writing PDF content.
    /// </summary>
    public class Document : IDisposable
    {
        // iText's default page margins.
        private const float Margin = 36;

        private readonly PdfDocument _pdf;
        private PdfPage _page;
        private float _top;

        public Document(PdfDocument pdf)
        {
            _pdf = pdf;
        }

        public float GetLeftMargin() => Margin;

        public float GetRightMargin() => Margin;

        private bool AtPageTop => _top >= _page.GetPageSize().GetTop() - Margin;

        private float Room => _top - (_page.GetPageSize().GetBottom() + Margin);

        private void NewPage()
        {
            _page = _pdf.AddNewPage();
            _top = _page.GetPageSize().GetTop() - Margin;
        }

        public Document Add(Table table)
        {
            if (_page == null)
            {
                NewPage();
            }
            var width = _page.GetPageSize().GetWidth() - 2 * Margin;
            var rows = table.LayoutRows(width);
            if (table.KeepTogether && rows.Sum(r => r.Height) > Room && !AtPageTop)
            {
                NewPage();
            }
            foreach (var row in rows)
            {
                // A row taller than a whole page is drawn in one piece here and runs past the
                // bottom margin, whereas iText splits the cell content over pages.
                if (row.Height > Room && !AtPageTop)
                {
                    NewPage();
                }
                row.Draw(_page.Operations, Margin, _top);
                _top -= row.Height;
            }
            _top -= table.MarginBottom;
            return this;
        }

        /// <summary>
        /// Does nothing in this stub; iText's Document.Flush writes out the content laid out so
        /// far.
        /// </summary>
        public void Flush()
        {
        }

        public void Close() => _pdf.Close();

        public void Dispose() => Close();
    }

    public class Canvas
    {
        private readonly List<DrawOperation> _operations;

        /// <summary>
        /// rootArea is not used in this stub; iText's Canvas keeps it as the area it lays content
        /// out in.
        /// </summary>
        public Canvas(Kernel.Pdf.Canvas.PdfCanvas pdfCanvas, Rectangle rootArea)
        {
            _operations = pdfCanvas.Page.Operations;
        }

        public Canvas(PdfFormXObject formXObject, PdfDocument pdfDocument)
        {
            _operations = formXObject.Operations;
        }

        /// <summary>
        /// y is the bottom of the text; the baseline sits the font's descent above it.
        /// </summary>
        public Canvas ShowTextAligned(Paragraph paragraph, float x, float y, TextAlignment textAlign)
        {
            _operations.Add(new TextOperation(paragraph.Text, x, y + Paragraph.Descent * paragraph.FontSize, paragraph.FontSize, textAlign));
            return this;
        }

        /// <summary>
        /// Empty here, while closing an iText Canvas finishes its renderer's pending layout.
        /// </summary>
        public void Close()
        {
        }
    }
}

namespace iText.Layout.Borders
{
    public abstract class Border
    {
        public static readonly Border NO_BORDER = null;
    }
}

namespace iText.Layout.Properties
{
    public enum TextAlignment
    {
        LEFT,
        CENTER,
        RIGHT
    }

    public enum BorderCollapsePropertyValue
    {
        COLLAPSE
    }

    public class UnitValue
    {
        private UnitValue(float value)
        {
            Value = value;
        }

        internal float Value { get; }

        public static UnitValue CreatePercentValue(float percent) => new UnitValue(percent);

        public static UnitValue[] CreatePercentArray(float[] percents) => percents.Select(CreatePercentValue).ToArray();
    }
}

namespace iText.Layout.Element
{
    public class Paragraph
    {
        // DejaVu Sans' ascent and descent as parts of the font size; lines are 1.2 font sizes apart.
        internal const float Ascent = 0.93f;
        internal const float Descent = 0.24f;
        private const float Leading = 1.2f;

        private float _paddingTop;
        private float _paddingBottom;
        private float _paddingLeft;
        private float _paddingRight;
        private TextAlignment _alignment = TextAlignment.LEFT;

        public Paragraph(string text)
        {
            Text = text ?? string.Empty;
        }

        internal string Text { get; }

        internal float FontSize { get; private set; } = 12;

        public Paragraph SetFontSize(float fontSize)
        {
            FontSize = fontSize;
            return this;
        }

        public Paragraph SetTextAlignment(TextAlignment alignment)
        {
            _alignment = alignment;
            return this;
        }

        public Paragraph SetPadding(float padding)
        {
            _paddingTop = _paddingBottom = _paddingLeft = _paddingRight = padding;
            return this;
        }

        public Paragraph SetPaddingRight(float padding)
        {
            _paddingRight = padding;
            return this;
        }

        internal float Height(float width) => _paddingTop + _paddingBottom + Lines(width).Count * FontSize * Leading;

        internal void Draw(List<DrawOperation> operations, float x, float top, float width)
        {
            var lines = Lines(width);
            var inner = width - _paddingLeft - _paddingRight;
            var anchor = _alignment == TextAlignment.RIGHT ? x + _paddingLeft + inner
                : _alignment == TextAlignment.CENTER ? x + _paddingLeft + inner / 2
                : x + _paddingLeft;
            for (var i = 0; i < lines.Count; i++)
            {
                var baseline = top - _paddingTop - i * FontSize * Leading - Ascent * FontSize;
                operations.Add(new TextOperation(lines[i], anchor, baseline, FontSize, _alignment));
            }
        }

        /// <summary>
        /// Breaks at spaces where it can, and inside a word (such as a long path) where it must.
        /// </summary>
        private List<string> Lines(float width)
        {
            var inner = Math.Max(width - _paddingLeft - _paddingRight, FontSize);
            var lines = new List<string>();
            var rest = Text;
            while (rest.Length > 0 && Fonts.Width(rest, FontSize) > inner)
            {
                var n = 1;
                while (n < rest.Length && Fonts.Width(rest.Substring(0, n + 1), FontSize) <= inner)
                {
                    n++;
                }
                var space = rest.LastIndexOf(' ', n - 1, n);
                var cut = space > 0 ? space : n;
                lines.Add(rest.Substring(0, cut).TrimEnd());
                rest = rest.Substring(cut).TrimStart();
            }
            lines.Add(rest);
            return lines;
        }
    }

    public class Image
    {
        private readonly ImageData _data;
        private UnitValue _width;
        private UnitValue _height;

        public Image(ImageData data)
        {
            _data = data;
        }

        /// <summary>Percent of the cell's width.</summary>
        public Image SetWidth(UnitValue width)
        {
            _width = width;
            return this;
        }

        /// <summary>
        /// Percent of the cell's width as well (the caller gives the image's height to width ratio);
        /// without it the image keeps its own proportions.
        /// </summary>
        public Image SetHeight(UnitValue height)
        {
            _height = height;
            return this;
        }

        private float DrawWidth(float width) => _width == null ? Math.Min(width, _data.Width * 0.75f) : width * _width.Value / 100;

        internal float Height(float width) => _height == null ? DrawWidth(width) * _data.Height / _data.Width : width * _height.Value / 100;

        internal void Draw(List<DrawOperation> operations, float x, float top, float width)
        {
            var height = Height(width);
            operations.Add(new ImageOperation(_data.Png, new Rectangle(x, top - height, DrawWidth(width), height)));
        }
    }

    public class Cell
    {
        private readonly List<object> _elements = new List<object>();
        private float _padding = 2;
        private bool _border = true;

        /// <summary>
        /// rowspan is ignored, so every cell is one row high; iText lets a cell span several rows.
        /// </summary>
        public Cell(int rowspan, int colspan)
        {
            ColSpan = Math.Max(colspan, 1);
        }

        internal int ColSpan { get; }

        public Cell Add(Paragraph paragraph)
        {
            _elements.Add(paragraph);
            return this;
        }

        public Cell Add(Image image)
        {
            _elements.Add(image);
            return this;
        }

        public Cell SetPadding(float padding)
        {
            _padding = padding;
            return this;
        }

        /// <summary>Border.NO_BORDER (null) takes the border away; any other keeps iText's thin black line.</summary>
        public Cell SetBorder(Border border)
        {
            _border = border != null;
            return this;
        }

        internal float Height(float width)
        {
            var inner = width - 2 * _padding;
            return 2 * _padding + _elements.Sum(e => e is Paragraph p ? p.Height(inner) : ((Image)e).Height(inner));
        }

        internal void Draw(List<DrawOperation> operations, float x, float top, float width, float height)
        {
            var inner = width - 2 * _padding;
            var y = top - _padding;
            foreach (var element in _elements)
            {
                if (element is Paragraph paragraph)
                {
                    paragraph.Draw(operations, x + _padding, y, inner);
                    y -= paragraph.Height(inner);
                }
                else
                {
                    var image = (Image)element;
                    image.Draw(operations, x + _padding, y, inner);
                    y -= image.Height(inner);
                }
            }
            if (_border)
            {
                operations.Add(new RectangleOperation(new Rectangle(x, top - height, width, height)));
            }
        }
    }

    public class Table
    {
        private readonly float[] _percents;
        private readonly List<Cell> _cells = new List<Cell>();

        public Table(UnitValue[] columnWidths)
        {
            _percents = columnWidths.Select(w => w.Value).ToArray();
        }

        internal bool KeepTogether { get; private set; }

        internal float MarginBottom { get; private set; }

        public int GetNumberOfColumns() => _percents.Length;

        /// <summary>
        /// These three return the table unchanged in this stub, while iText sets width, layout and
        /// border-collapse properties; the layout here always fills the width between the margins.
        /// </summary>
        public Table UseAllAvailableWidth() => this;

        public Table SetFixedLayout() => this;

        public Table SetBorderCollapse(BorderCollapsePropertyValue collapse) => this;

        public Table SetMarginBottom(float margin)
        {
            MarginBottom = margin;
            return this;
        }

        public Table SetKeepTogether(bool keepTogether)
        {
            KeepTogether = keepTogether;
            return this;
        }

        public Table AddCell(Cell cell)
        {
            _cells.Add(cell);
            return this;
        }

        internal List<TableRow> LayoutRows(float width)
        {
            var total = _percents.Sum();
            var columns = _percents.Select(p => width * p / total).ToArray();
            var rows = new List<TableRow>();
            TableRow row = null;
            var column = 0;
            foreach (var cell in _cells)
            {
                var span = Math.Min(cell.ColSpan, columns.Length);
                if (row == null || column + span > columns.Length)
                {
                    row = new TableRow();
                    rows.Add(row);
                    column = 0;
                }
                var x = columns.Take(column).Sum();
                row.Add(cell, x, columns.Skip(column).Take(span).Sum());
                column += span;
            }
            return rows;
        }
    }

    internal class TableRow
    {
        private readonly List<(Cell Cell, float X, float Width)> _cells = new List<(Cell, float, float)>();

        public float Height { get; private set; }

        public void Add(Cell cell, float x, float width)
        {
            _cells.Add((cell, x, width));
            Height = Math.Max(Height, cell.Height(width));
        }

        public void Draw(List<DrawOperation> operations, float left, float top)
        {
            foreach (var (cell, x, width) in _cells)
            {
                cell.Draw(operations, left + x, top, width, Height);
            }
        }
    }
}

namespace iText.IO.Image
{
    public class ImageData
    {
        internal ImageData(byte[] png, int width, int height)
        {
            Png = png;
            Width = width;
            Height = height;
        }

        internal byte[] Png { get; }

        internal int Width { get; }

        internal int Height { get; }
    }

    public static class ImageDataFactory
    {
        /// <summary>The image goes into the PDF as PNG; the colour argument (transparency) is not used.</summary>
        public static ImageData Create(System.Drawing.Image image, System.Drawing.Color? color)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return new ImageData(stream.ToArray(), image.Width, image.Height);
            }
        }
    }
}
