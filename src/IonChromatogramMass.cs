/*
 * One row of an ion chromatogram grid, holding a mass with its sample and reference peak values
 * and the ZedGraph curve that draws it. The Grid attributes set each column's header, tooltip and
 * number format; Display, Sample and Reference are the only columns without GridReadOnly. Display
 * and Color read through LineItem, so they only take effect once a curve is assigned.
 */
using System.Drawing;
using UnknownProcessor.Grid;
using ZedGraph;

namespace UnknownProcessor
{
    public class IonChromatogramMass
    {
        [GridColumn("Mass"), GridToolTip("Mass"), GridReadOnly, GridFormat("#"), Tsv]
        public ushort Mass { get; set; }

        [GridColumn("RT max"), GridToolTip("RT at max height"), GridReadOnly, GridFormat("#.###"), Tsv]
        public double Rt { get; set; }

        [GridColumn("RRT max"), GridToolTip("Reference RT at max height"), GridReadOnly, GridFormat("#.###"), Tsv]
        public double RRt { get; set; }

        [GridColumn("Height"), GridToolTip("Height"), GridReadOnly, GridFormat("#"), Tsv]
        public double Height { get; set; }

        [GridColumn("RHeight"), GridToolTip("Reference height"), GridReadOnly, GridFormat("#"), Tsv]
        public double RHeight { get; set; }

        [GridColumn("Norm"), GridToolTip("Normalized height"), GridReadOnly, GridFormat("#"), Tsv]
        public ushort NormHeight { get; set; }

        [GridColumn("RNorm"), GridToolTip("Reference normalized height"), GridReadOnly, GridFormat("#"), Tsv]
        public ushort RNormHeight { get; set; }

        [GridColumn("D"), GridToolTip("Display"), Tsv]
        public bool Display
        {
            // Without a curve this reads false and assignments are dropped, so the row shows as
            // hidden until LineItem is set.
            get => LineItem?.IsVisible ?? false;
            set
            {
                if (LineItem == null) return;
                LineItem.IsVisible = value;
            }
        }

        [GridColumn("S"), GridToolTip("Sample"), Tsv]
        public bool Sample { get; set; }

        [GridColumn("R"), GridToolTip("Reference"), Tsv]
        public bool Reference { get; set; }

        /// <summary>
        /// Silver when no curve is attached.
        /// </summary>
        public Color Color => LineItem?.Color ?? Color.Silver;
        public LineItem LineItem { get; set; }
        public bool UserAdded { get; set; }
    }
}
