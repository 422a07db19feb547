using System;
using System.Linq;
using System.Windows.Forms;
using UnknownProcessor.Licensing;
using Xunit;

namespace UnknownProcessor.Tests
{
    public class StartTests
    {
        public StartTests() => TestEnvironment.Init();

        [Fact]
        public void MainWindowOpensWithDemoTitleAndClosesWithoutError()
        {
            var logged = Logging.Logging.Entries.Count;
            var form = new FormSample();
            form.Show();
            Assert.True(TestEnvironment.WaitFor(() => form.Text.Contains("DEMO days left: 30")), form.Text);
            Assert.Contains("UnknownProcessor - " + Program.Version, form.Text);
            Assert.Equal(new[] { "Batch", "Report", "Method", "Tools", "Help" },
                         form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text.Replace("&", "")).ToArray());

            FormSettings.ShowInstance();
            var settings = Application.OpenForms.OfType<FormSettings>().Single();
            settings.Close();
            form.Close();

            Assert.True(form.IsDisposed);
            Assert.DoesNotContain(Logging.Logging.Entries.Skip(logged), e => e.Contains("\tError\t") || e.Contains("\tException\t"));
        }

        [Fact]
        public void MethodSettingsAreWrittenAndReadBack()
        {
            var method = AppSettings.Instance.CurrentMethod;
            method.ReportTemplateFileName = "template.xlsx";
            AppSettings.Instance.Save();
            method.ReportTemplateFileName = "changed.xlsx";

            AppSettings.Instance.LoadMethod();

            Assert.Equal("template.xlsx", AppSettings.Instance.CurrentMethod.ReportTemplateFileName);
        }

        [Fact]
        public void GridShowsItemsAndKeepsTheSelection()
        {
            var batch = new Batch();
            var first = batch.SampleList.NewSample();
            var second = batch.SampleList.NewSample();
            using (var grid = new Grid.Grid())
            {
                grid.SetupColumns<Sample>(initGridSize: true);
                grid.SetItems(batch.SampleList);
                grid.SetSelectedItems(new[] { second });

                Assert.Contains(grid.Cols.Cast<TenTec.Windows.iGridLib.iGCol>(), c => c.Key == "IsReferenceSample");
                Assert.Same(first, grid.GetItem<Sample>(0));
                Assert.Null(grid.GetItem<Sample>(-1));
                Assert.Equal(new[] { second }, grid.GetSelectedItems<Sample>());
            }
        }

        [Fact]
        public void TrialCountsFromTheFirstUseDateAndLicensesNothing()
        {
            var firstUse = DateTime.Today.AddDays(-10);
            var checker = new LicenseChecker(TestEnvironment.NewFolder(), firstUse);

            Assert.Equal(20, checker.DemoDaysLeft);
            Assert.True(string.IsNullOrEmpty(checker.LicensedCompany));
            Assert.False(checker.IsSerialNumberLicensed("US1234"));
            Assert.True(checker.AllowedOlderData(firstUse.AddDays(-1)));
            Assert.False(checker.AllowedOlderData(firstUse.AddDays(1)));
            Assert.Equal(0, new LicenseChecker(TestEnvironment.NewFolder(), DateTime.Today.AddDays(5)).DemoDaysLeft);
            Assert.Equal(0, new LicenseChecker(TestEnvironment.NewFolder(), DateTime.Today.AddDays(-31)).DemoDaysLeft);
        }

        [Fact]
        public void LoggedErrorIsKeptAndRaisesTheNewErrorFlag()
        {
            Logging.Logging.HasNewError = false;
            Logging.Logging.Error("test error", nameof(LoggedErrorIsKeptAndRaisesTheNewErrorFlag));

            Assert.True(Logging.Logging.HasNewError);
            Assert.Contains(Logging.Logging.Entries, e => e.EndsWith("test error"));
            Logging.Logging.HasNewError = false;
        }
    }
}
