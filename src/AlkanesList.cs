using System.IO;
using AppSettingsCore;
using UnknownProcessor.Grid;

namespace UnknownProcessor
{
    public class Alkane : FileListItem
    {
        private string _name;
        private double _ri;

        [GridColumn("Name")]
        public string Name
        {
            get => _name;
            set => Set(ref _name, value);
        }

        [GridColumn("RI")]
        public double Ri
        {
            get => _ri;
            set => Set(ref _ri, value);
        }
    }

    public class AlkanesList : FileList<AlkanesList, Alkane>
    {
        // AppPaths names no alkanes file; it is kept beside the other lists of the current method.
        protected override string FileName => Path.Combine(Path.GetDirectoryName(AppPaths.LibraryListFileName), "Alkanes.xml");

        /// <summary>
        /// Adds the n-alkanes C7 to C40; an n-alkane with n carbons has retention index 100 n.
        /// </summary>
        public void AddNAlkanes()
        {
            for (var n = 7; n <= 40; n++)
            {
                AddWatched(new Alkane { Name = "C" + n, Ri = 100 * n });
            }
            Modified = true;
        }
    }
}
