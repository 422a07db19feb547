/*
 * Tests that drive the sample window, the settings window, logging and the batch quant import
 * against the files TestEnvironment prepares. Menu handlers are run by name through
 * TestEnvironment.Click, with a callback that answers each dialog the handler opens. The tests
 * share AppSettings.Instance and the static Logging state, so a test that checks
 * Logging.Logging.HasNewError clears it first. The quant tests build a batch in a fresh folder and
 * write tab-separated files, setting each file's write time to control which one counts as most
 * recent.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using AppSettingsCore;
using Xunit;

namespace UnknownProcessor.Tests
{
    public class MethodTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so Init runs before every test body.
        /// </summary>
        public MethodTests() => TestEnvironment.Init();

        /// <summary>
        /// The tests read this value back through IntegratorDefinitionList.FromCache, so they rely
        /// on WriteToFile making the new threshold visible there.
        /// </summary>
        private static void WriteIntegratorThreshold(double threshold)
        {
            var list = new IntegratorDefinitionList();
            list.AddDefaultItem();
            list[0].Threshold = threshold;
            list.WriteToFile();
        }

        [Fact]
        public void LoadingOnlyTheIntegrationItemRestoresThatFileOnly()
        {
            var settings = AppSettings.Instance;
            var form = new FormSample();
            // Answers every dialog the save and load handlers open. The method selector gets "m1",
            // the item list saves its checks, and each dialog returns OK.
            DialogResult? Answer(Form dialog)
            {
                if (dialog is FormSelectMethod select)
                    select.SelectedMethod = "m1";
                else if (dialog is FormMethodItems items)
                    items.SaveChecks();
                return DialogResult.OK;
            }

            // Method m1 is saved with threshold 1 and template "saved.xlsx". Both are then changed
            // to 5 and "kept.xlsx", so the load can be seen restoring one value and not the other.
            WriteIntegratorThreshold(1);
            settings.CurrentMethod.ReportTemplateFileName = "saved.xlsx";
            TestEnvironment.Click(form, "tsmiSaveMethod_Click", Answer);
            WriteIntegratorThreshold(5);
            settings.CurrentMethod.ReportTemplateFileName = "kept.xlsx";
            settings.Save();
            // Confirms that the overwrite took effect before loading, so a threshold of 1
            // afterwards can only come from the method.
            Assert.Equal(5, IntegratorDefinitionList.FromCache().Single().Threshold);

            // Only IntegrationParameters is on. Loading must restore the integrator file and leave
            // the report template name, a general parameter, at "kept.xlsx".
            settings.Common.LoadMethodItems = new LoadMethodItemsSettings
                                              {
                                                  GeneralParameters = false, RiCalibration = false, IntegrationParameters = true, Librarylist = false,
                                                  LineupParameters = false, WellknownCompounds = false, WellknownGroups = false
                                              };
            TestEnvironment.Click(form, "tsmiLoadMethod_Click", Answer);

            // Saving stores the method as a folder named after it with ".m" appended, under
            // AppPaths.MethodPath.
            Assert.True(Directory.Exists(Path.Combine(AppPaths.MethodPath, "m1.m")));
            Assert.Equal(1, IntegratorDefinitionList.FromCache().Single().Threshold);
            Assert.Equal("kept.xlsx", settings.CurrentMethod.ReportTemplateFileName);
            Assert.Equal("m1", settings.CurrentMethod.MethodName);
            form.Dispose();
        }

        [Fact]
        public void SettingsEditedInTheSettingsWindowAreWrittenToTheCommonSettingsFile()
        {
            FormSettings.ShowInstance();
            var form = Application.OpenForms.OfType<FormSettings>().Single();
            var grid = (PropertyGrid)form.Controls.Find("grid", true).Single();
            // Searches the siblings of the selected grid item, so the CorrelateRtWindow row must
            // sit in the same category as the item selected when the window opens.
            var item = grid.SelectedGridItem.Parent.GridItems.Cast<GridItem>().Single(i => i.Label == "CorrelateRtWindow");
            // Sets the value through the property descriptor, as an edit in the grid would.
            item.PropertyDescriptor.SetValue(grid.SelectedObject, 0.25);
            form.Close();

            // The file is read only after Close, so the edited value must be on disk by then.
            using (var stream = File.OpenRead(Path.Combine(AppPaths.DataPath, "Common.xml")))
                Assert.Equal(0.25, ((CommonSettings)new XmlSerializer(typeof(CommonSettings)).Deserialize(stream)).SampleSettings.CorrelateRtWindow);
        }

        [Fact]
        public void SettingsAskedForAsADialogWhileOpenAreBroughtUp()
        {
            FormSettings.ShowInstance();
            // The second call asks for a dialog while the modeless instance is open. Single throws
            // unless exactly one settings window is left to close.
            FormSettings.ShowInstance(true);
            Application.OpenForms.OfType<FormSettings>().Single().Close();
        }

        [Fact]
        public void LoggedErrorOpensTheLogbook()
        {
            var form = new FormSample();
            form.Show();
            Logging.Logging.Error("logbook test error", nameof(LoggedErrorOpensTheLogbook));

            // Waits for the logbook instead of checking at once, and passes only if a visible
            // FormLogbook appears.
            Assert.True(TestEnvironment.WaitFor(() => Application.OpenForms.OfType<FormLogbook>().Any(f => f.Visible)));
            Application.OpenForms.OfType<FormLogbook>().ToList().ForEach(f => f.Close());
            form.Close();
        }

        /// <summary>
        /// Creates a batch in a new folder with one sample whose file is S1.D inside it.
        /// </summary>
        private static (Batch batch, Sample sample) QuantBatch()
        {
            var batch = new Batch { BatchPath = TestEnvironment.NewFolder() };
            var sample = batch.SampleList.NewSample();
            sample.FullFileName = Path.Combine(batch.BatchPath, "S1.D");
            return (batch, sample);
        }

        /// <summary>
        /// The write time set here, not the name, decides which quant file is the most recent.
        /// </summary>
        private static void WriteQuantFile(Batch batch, string name, DateTime written, params string[] lines)
        {
            var fileName = Path.Combine(batch.BatchPath, name);
            File.WriteAllLines(fileName, lines);
            File.SetLastWriteTimeUtc(fileName, written);
        }

        [Fact]
        public void QuantImportTakesTheMostRecentResultsOnceUntilTheyChange()
        {
            var (batch, sample) = QuantBatch();
            var changes = 0;
            batch.QuantResultsChanged += () => changes++;
            // new.quant.txt is a minute old and old.quant.txt an hour old, so only the newer file
            // is read. From this mix of comment, header, blank, short and other-sample rows, the
            // sample must get only Toluene at 5.25, and the batch two compounds in all.
            WriteQuantFile(batch, "new.quant.txt", DateTime.UtcNow.AddMinutes(-1),
                           "# stand-in", "Sample\tCompound\tRT", "", "S1.D\tToluene\t5.25", "S1.D\tXylene", "s1\tXylene\t", "S2\tBenzene\t3.1");
            WriteQuantFile(batch, "old.quant.txt", DateTime.UtcNow.AddHours(-1), "S1\tOld\t1.0");

            batch.QuantBatchImportMostRecent();
            // A second import with no file change must not raise QuantResultsChanged again; only
            // ForceReload below does.
            batch.QuantBatchImportMostRecent();

            var compound = batch.QuantCompoundsOf(sample).Single();
            Assert.Equal(("Toluene", 5.25), (compound.Name, compound.Rt));
            Assert.Equal(2, batch.QuantCompounds.Count());
            Assert.Equal(1, changes);

            batch.QuantBatchForceReload();
            Assert.Equal(2, changes);
        }

        [Fact]
        public void QuantImportOfABadFileLogsAnErrorAndShowsNoNames()
        {
            var (batch, sample) = QuantBatch();
            WriteQuantFile(batch, "a.quant.txt", DateTime.UtcNow, "S1\tToluene\t5.25");
            batch.QuantBatchImportMostRecent();
            WriteQuantFile(batch, "b.quant.txt", DateTime.UtcNow.AddSeconds(1), "S1\tToluene\t5,25");
            Logging.Logging.HasNewError = false;

            batch.QuantBatchImportMostRecent();

            Assert.Empty(batch.QuantCompoundsOf(sample));
            Assert.True(Logging.Logging.HasNewError);
            Assert.Contains(Logging.Logging.Entries, e => e.Contains("b.quant.txt line 1"));
            Logging.Logging.HasNewError = false;

            // A batch with no path and one whose folder is missing must both return without
            // throwing.
            new Batch().QuantBatchImportMostRecent();
            new Batch { BatchPath = Path.Combine(batch.BatchPath, "missing") }.QuantBatchImportMostRecent();
        }
    }
}
