using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AppSettingsCore;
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
            // Data without an acquisition date counts as recent.
            Assert.False(checker.AllowedOlderData(default(DateTime)));

            // Only the first start, without a Common.xml, sets the first use date: a file without it is an expired trial.
            var commonFile = Path.Combine(AppPaths.DataPath, "Common.xml");
            var saved = File.ReadAllText(commonFile);
            AppSettings ReadSettings() => (AppSettings)Activator.CreateInstance(typeof(AppSettings), true);
            try
            {
                File.WriteAllText(commonFile, Regex.Replace(saved, "<FirstUseDate>.*</FirstUseDate>", ""));
                Assert.Equal(0, new LicenseChecker("", ReadSettings().Common.FirstUseDate).DemoDaysLeft);
                File.Delete(commonFile);
                Assert.Equal(DateTime.Today, ReadSettings().Common.FirstUseDate);
            }
            finally
            {
                File.WriteAllText(commonFile, saved);
            }
        }
    }
}
