using System.Diagnostics;
using System.IO;
using AppSettingsCore;

namespace UnknownProcessor
{
    /// <summary>
    /// Hands a peak's spectrum to the NIST MS Search program named in the settings
    /// (Computing > NistSearchProgram): the spectrum is written as an MSP file whose name is the
    /// program's argument; the program shows its result itself.
    /// </summary>
    public class NistSearch
    {
        private static string Program => AppSettings.Instance.Common.ComputingSettings.NistSearchProgram;

        public bool IsValid
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Program) && File.Exists(Program))
                    return true;
                Logging.Logging.Error($"NIST MS Search program not found: '{Program}' (Tools > Settings, NistSearchProgram)", nameof(NistSearch));
                return false;
            }
        }

        public static string SpectrumFileName => Path.Combine(AppPaths.DataPath, "NistSearch.msp");

        public void Search(Peak peak)
        {
            File.Delete(SpectrumFileName);
            AppendLibrary.Append(SpectrumFileName, new[] { peak });
            Process.Start(new ProcessStartInfo(Program, $"\"{SpectrumFileName}\"") { UseShellExecute = false });
        }
    }
}
