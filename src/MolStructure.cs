/*
 * Reads a V2000 MOL connection table into atom symbols with 2D coordinates and into bonds with
 * their orders, then draws it as a line structure. Parse reads fixed-width columns and throws
 * FormatException on any field it can't read. Draw scales and centres the atoms in a rectangle,
 * draws the bonds, then writes labels over them for every atom except bonded carbons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;

namespace UnknownProcessor
{
    /// <summary>
    /// The atoms and bonds of a MOL file (V2000 connection table), drawn flat from its X and Y.
    /// </summary>
    public class MolStructure
    {
        public List<(string Element, double X, double Y)> Atoms { get; } = new List<(string, double, double)>();

        /// <summary>
        /// Atom numbers from 1, as in the file; Order 1, 2 or 3 (4, aromatic, is drawn single).
        /// </summary>
        public List<(int From, int To, int Order)> Bonds { get; } = new List<(int, int, int)>();

        /// <summary>
        /// Reads the counts line (4th line) and the atom and bond blocks below it; a file not in
        /// that layout throws FormatException.
        /// </summary>
        public static MolStructure Parse(string[] lines)
        {
            // V3000 files mark their counts line and use a different layout, so they are refused
            // here.
            if (lines.Length < 4 || lines[3].Length < 6 || lines[3].Contains("V3000"))
                throw new FormatException("Not a MOL V2000 file: no counts line");
            var mol = new MolStructure();
            int atomCount = Int(lines[3], 0, 3), bondCount = Int(lines[3], 3, 3);
            // Atoms start on the fifth line and the bonds follow them, so 6 atoms and 6 bonds need
            // at least 16 lines.
            if (lines.Length < 4 + atomCount + bondCount)
                throw new FormatException($"MOL file has fewer lines than {atomCount} atoms and {bondCount} bonds need");
            for (var i = 0; i < atomCount; i++)
            {
                var line = lines[4 + i];
                // Columns 1–10 and 11–20 hold X and Y, and the symbol sits in columns 32–34. Z is
                // not read.
                mol.Atoms.Add((Field(line, 31, 3), Number(line, 0, 10), Number(line, 10, 10)));
            }
            for (var i = 0; i < bondCount; i++)
            {
                var line = lines[4 + atomCount + i];
                int from = Int(line, 0, 3), to = Int(line, 3, 3);
                // Draw indexes the points with these atom numbers, so each number must fall inside
                // the atom block.
                if (from < 1 || to < 1 || from > atomCount || to > atomCount)
                    throw new FormatException($"MOL file line {5 + atomCount + i}: bond to a missing atom");
                mol.Bonds.Add((from, to, Int(line, 6, 3)));
            }
            return mol;
        }

        private static string Field(string line, int start, int length) =>
            start >= line.Length ? "" : line.Substring(start, Math.Min(length, line.Length - start)).Trim();

        /// <summary>
        /// The cast truncates, so a field reading 2.9 gives 2.
        /// </summary>
        private static int Int(string line, int start, int length) => (int)Number(line, start, length);

        /// <summary>
        /// A field that starts past the line's end yields no text and throws as well.
        /// </summary>
        private static double Number(string line, int start, int length) =>
            double.TryParse(Field(line, start, length), NumberStyles.Float, CultureInfo.InvariantCulture, out var value)
                ? value
                : throw new FormatException($"MOL file: '{line}' has no number at column {start + 1}");

        /// <summary>
        /// Draws the structure into the rectangle, scaled to fit; carbon atoms are the bare corners.
        /// </summary>
        public void Draw(Graphics g, Rectangle bounds, Font font)
        {
            if (Atoms.Count == 0)
                return;
            double minX = Atoms.Min(a => a.X), maxX = Atoms.Max(a => a.X), minY = Atoms.Min(a => a.Y), maxY = Atoms.Max(a => a.Y);
            var margin = font.Height * 1.5;
            // Max(…, 1) keeps a single atom, or atoms in one row, from dividing by zero. With a
            // 300-pixel width, a 12-pixel font (margin 18) and an X span of 4, the width allows
            // (300 − 36) / 4 = 66, which the next line caps at 60.
            var scale = Math.Min((bounds.Width - 2 * margin) / Math.Max(maxX - minX, 1), (bounds.Height - 2 * margin) / Math.Max(maxY - minY, 1));
            scale = Math.Max(1, Math.Min(scale, 60));
            var offsetX = bounds.Left + (bounds.Width - (maxX - minX) * scale) / 2;
            var offsetY = bounds.Top + (bounds.Height - (maxY - minY) * scale) / 2;
            // Y is flipped because the file's Y grows upward and the screen's grows downward.
            var points = Atoms.Select(a => new PointF((float)(offsetX + (a.X - minX) * scale), (float)(offsetY + (maxY - a.Y) * scale))).ToArray();

            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (var pen = new Pen(Color.Black, 1.5f))
            {
                var gap = (float)(scale * 0.12);
                foreach (var bond in Bonds)
                {
                    PointF a = points[bond.From - 1], b = points[bond.To - 1];
                    var length = (float)Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
                    // Bonds shorter than a pixel are skipped, which also keeps the division by
                    // length below from dividing by zero.
                    if (length < 1)
                        continue;
                    // Offset across the bond for the second and third lines.
                    float nx = -(b.Y - a.Y) / length * gap, ny = (b.X - a.X) / length * gap;
                    // A double bond's lines lie half a gap either side of the axis, and a triple
                    // bond's lie at minus one, zero and one gap. Any other order draws one line.
                    var offsets = bond.Order == 2 ? new[] { -0.5f, 0.5f } : bond.Order == 3 ? new[] { -1f, 0f, 1f } : new[] { 0f };
                    foreach (var o in offsets)
                        g.DrawLine(pen, a.X + o * nx, a.Y + o * ny, b.X + o * nx, b.Y + o * ny);
                }
            }

            for (var i = 0; i < Atoms.Count; i++)
            {
                var element = Atoms[i].Element;
                // A carbon with no bond still gets its label, or it would not show at all.
                if (element == "C" && Bonds.Any(b => b.From == i + 1 || b.To == i + 1))
                    continue;
                var size = g.MeasureString(element, font);
                var rect = new RectangleF(points[i].X - size.Width / 2, points[i].Y - size.Height / 2, size.Width, size.Height);
                // The white ellipse hides the bond ends under the label.
                g.FillEllipse(Brushes.White, rect);
                g.DrawString(element, font, element == "O" ? Brushes.Red : element == "N" ? Brushes.Blue : Brushes.Black, rect);
            }
        }
    }
}
