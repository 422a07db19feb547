// Stands in for iText 7 for .NET (not served): the kernel members Report/SpectrumReporter.cs uses
// (writer, document, pages, page events, rectangles, page canvas and form XObject). Pages only record
// what is drawn on them; PdfDocument.Close hands it all to PdfSharpCore, so a form XObject filled in
// late (the "of N" page total) shows on every page it was placed on.
using System;
using System.Collections.Generic;
using System.IO;
using iText.Kernel.Events;
using iText.Kernel.Geom;
using iText.Kernel.Pdf.Xobject;
using iText.Layout;
using PdfSharpCore.Drawing;

namespace iText.Kernel.Geom
{
    public class Rectangle
    {
        private readonly float _x;
        private readonly float _y;
        private readonly float _width;
        private readonly float _height;

        public Rectangle(float x, float y, float width, float height)
        {
            _x = x;
            _y = y;
            _width = width;
            _height = height;
        }

        public float GetLeft() => _x;

        public float GetBottom() => _y;

        public float GetRight() => _x + _width;

        public float GetTop() => _y + _height;

        public float GetWidth() => _width;

        public float GetHeight() => _height;
    }
}

namespace iText.Kernel.Events
{
    public class Event
    {
        protected Event(string type)
        {
            Type = type;
        }

        public string Type { get; }
    }

    public interface IEventHandler
    {
        void HandleEvent(Event e);
    }

    public class PdfDocumentEvent : Event
    {
        public const string END_PAGE = "EndPdfPage";

        private readonly Pdf.PdfDocument _document;
        private readonly Pdf.PdfPage _page;

        internal PdfDocumentEvent(string type, Pdf.PdfDocument document, Pdf.PdfPage page) : base(type)
        {
            _document = document;
            _page = page;
        }

        public Pdf.PdfDocument GetDocument() => _document;

        public Pdf.PdfPage GetPage() => _page;
    }
}

namespace iText.Kernel.Pdf
{
    public class PdfWriter : IDisposable
    {
        public PdfWriter(string filename)
        {
            Stream = new FileStream(filename, FileMode.Create, FileAccess.Write);
        }

        internal Stream Stream { get; }

        public void Flush() => Stream.Flush();

        public void Dispose() => Stream.Dispose();
    }

    public class PdfPage
    {
        private readonly Rectangle _pageSize;

        internal PdfPage(Rectangle pageSize)
        {
            _pageSize = pageSize;
        }

        internal List<DrawOperation> Operations { get; } = new List<DrawOperation>();

        public Rectangle GetPageSize() => _pageSize;
    }

    public class PdfDocument : IDisposable
    {
        // A4 in points, iText's default page size.
        internal static readonly Rectangle DefaultPageSize = new Rectangle(0, 0, 595, 842);

        private readonly PdfWriter _writer;
        private readonly List<PdfPage> _pages = new List<PdfPage>();
        private readonly Dictionary<string, List<IEventHandler>> _handlers = new Dictionary<string, List<IEventHandler>>();
        private bool _closed;

        public PdfDocument(PdfWriter writer)
        {
            _writer = writer;
        }

        public void AddEventHandler(string type, IEventHandler handler)
        {
            if (!_handlers.TryGetValue(type, out var list))
            {
                _handlers[type] = list = new List<IEventHandler>();
            }
            list.Add(handler);
        }

        public int GetNumberOfPages() => _pages.Count;

        public int GetPageNumber(PdfPage page) => _pages.IndexOf(page) + 1;

        /// <summary>
        /// The page before the new one ends once the new one exists, as in iText, where a page is
        /// finished when the layout has moved on to the next.
        /// </summary>
        internal PdfPage AddNewPage()
        {
            var page = new PdfPage(DefaultPageSize);
            _pages.Add(page);
            if (_pages.Count > 1)
            {
                EndPage(_pages[_pages.Count - 2]);
            }
            return page;
        }

        private void EndPage(PdfPage page)
        {
            if (_handlers.TryGetValue(PdfDocumentEvent.END_PAGE, out var list))
            {
                foreach (var handler in list)
                {
                    handler.HandleEvent(new PdfDocumentEvent(PdfDocumentEvent.END_PAGE, this, page));
                }
            }
        }

        public void Close()
        {
            if (_closed)
            {
                return;
            }
            _closed = true;
            if (_pages.Count > 0)
            {
                EndPage(_pages[_pages.Count - 1]);
            }

            using (var document = new PdfSharpCore.Pdf.PdfDocument())
            {
                foreach (var page in _pages)
                {
                    var pdfPage = document.AddPage();
                    pdfPage.Width = page.GetPageSize().GetWidth();
                    pdfPage.Height = page.GetPageSize().GetHeight();
                    using (var gfx = XGraphics.FromPdfPage(pdfPage))
                    {
                        foreach (var operation in page.Operations)
                        {
                            operation.Draw(gfx, 0, 0, page.GetPageSize().GetHeight());
                        }
                    }
                }
                document.Save(_writer.Stream, false);
            }
            // The stream is only flushed and stays open in this stub, whereas iText's Close also
            // closes the PdfWriter by default. Here the caller must still dispose the writer to
            // release the file.
            _writer.Stream.Flush();
        }

        public void Dispose() => Close();
    }

    /// <summary>
    /// One recorded drawing step in PDF coordinates (origin bottom left, y up); Draw turns them
    /// into PdfSharpCore's (origin top left, y down).
    /// </summary>
    internal abstract class DrawOperation
    {
        public abstract void Draw(XGraphics gfx, float dx, float dy, float pageHeight);
    }

    internal class TextOperation : DrawOperation
    {
        private readonly string _text;
        private readonly float _x;
        private readonly float _baseline;
        private readonly float _fontSize;
        private readonly Layout.Properties.TextAlignment _alignment;

        public TextOperation(string text, float x, float baseline, float fontSize, Layout.Properties.TextAlignment alignment)
        {
            _text = text;
            _x = x;
            _baseline = baseline;
            _fontSize = fontSize;
            _alignment = alignment;
        }

        public override void Draw(XGraphics gfx, float dx, float dy, float pageHeight)
        {
            var format = _alignment == Layout.Properties.TextAlignment.RIGHT ? XStringFormats.BaseLineRight
                : _alignment == Layout.Properties.TextAlignment.CENTER ? XStringFormats.BaseLineCenter
                : XStringFormats.BaseLineLeft;
            gfx.DrawString(_text, Fonts.Get(_fontSize), XBrushes.Black, new XPoint(_x + dx, pageHeight - (_baseline + dy)), format);
        }
    }

    internal class ImageOperation : DrawOperation
    {
        private readonly byte[] _png;
        private readonly Rectangle _area;

        public ImageOperation(byte[] png, Rectangle area)
        {
            _png = png;
            _area = area;
        }

        public override void Draw(XGraphics gfx, float dx, float dy, float pageHeight)
        {
            using (var image = XImage.FromStream(() => new MemoryStream(_png)))
            {
                gfx.DrawImage(image, _area.GetLeft() + dx, pageHeight - (_area.GetTop() + dy), _area.GetWidth(), _area.GetHeight());
            }
        }
    }

    internal class RectangleOperation : DrawOperation
    {
        private readonly Rectangle _area;

        public RectangleOperation(Rectangle area)
        {
            _area = area;
        }

        public override void Draw(XGraphics gfx, float dx, float dy, float pageHeight)
        {
            gfx.DrawRectangle(new XPen(XColors.Black, 0.5), _area.GetLeft() + dx, pageHeight - (_area.GetTop() + dy), _area.GetWidth(), _area.GetHeight());
        }
    }

    internal class XObjectOperation : DrawOperation
    {
        private readonly PdfFormXObject _xObject;
        private readonly float _x;
        private readonly float _y;

        public XObjectOperation(PdfFormXObject xObject, float x, float y)
        {
            _xObject = xObject;
            _x = x;
            _y = y;
        }

        public override void Draw(XGraphics gfx, float dx, float dy, float pageHeight)
        {
            foreach (var operation in _xObject.Operations)
            {
                operation.Draw(gfx, dx + _x, dy + _y, pageHeight);
            }
        }
    }

    internal static class Fonts
    {
        // iText's default font is Helvetica; DejaVu Sans is the sans-serif font found on the machine.
        private const string Family = "DejaVu Sans";

        private static readonly XGraphics Measure = XGraphics.CreateMeasureContext(new XSize(2000, 2000), XGraphicsUnit.Point, XPageDirection.Downwards);

        public static XFont Get(float size) => new XFont(Family, size);

        public static float Width(string text, float size) => (float)Measure.MeasureString(text, Get(size)).Width;
    }
}

namespace iText.Kernel.Pdf.Canvas
{
    public class PdfCanvas
    {
        public PdfCanvas(PdfPage page)
        {
            Page = page;
        }

        internal PdfPage Page { get; }

        public PdfCanvas AddXObjectAt(PdfXObject xObject, float x, float y)
        {
            Page.Operations.Add(new XObjectOperation((PdfFormXObject)xObject, x, y));
            return this;
        }

        /// <summary>
        /// Does nothing in this stub, whereas iText's Release drops the canvas's references to the
        /// page content stream and resources so they can be freed; calling it or not changes
        /// nothing here.
        /// </summary>
        public void Release()
        {
        }
    }
}

namespace iText.Kernel.Pdf.Xobject
{
    public abstract class PdfXObject
    {
        internal List<DrawOperation> Operations { get; } = new List<DrawOperation>();
    }

    public class PdfFormXObject : PdfXObject
    {
        /// <summary>The bounding box does not clip here: what is drawn into the form shows whole.</summary>
        public PdfFormXObject(Rectangle bBox)
        {
        }
    }
}
