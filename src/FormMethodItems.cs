/*
 * Lets the user choose which method items to load, one check box per item, and marks items whose
 * file is absent from the chosen method. The boxes start from
 * AppSettings.Instance.Common.LoadMethodItems in the constructor, and SaveChecks copies them back
 * on OK, whose DialogResult then closes the form; Cancel leaves the settings unchanged. Setting
 * Method triggers the missing-file check.
 */
using AppSettingsCore;
using System;
using System.IO;
using System.Windows.Forms;

namespace UnknownProcessor
{
    public partial class FormMethodItems : Form
    {
        private string _method;

        public FormMethodItems()
        {
            InitializeComponent();
            LoadChecks();
        }

        public string Method
        {
            get => _method;
            set
            {
                _method = value;
                LabelMissingItems();
            }
        }

        private void LabelMissingItems()
        {
            // Method must be non-null here, since Path.Combine throws on null.
            var itemFolder = Path.Combine(Method, ProductNameService.ProductName);

            void DoLabel(CheckBox checkBox, string fullFileName)
            {
                // Only the file name of each AppPaths entry is kept and looked up in the method's
                // product folder; for example Method D:\Methods\A and a library list path ending
                // in lib.txt gives D:\Methods\A\<ProductName>\lib.txt.
                if (File.Exists(Path.Combine(itemFolder, Path.GetFileName(fullFileName)))) return;
                checkBox.Text += @" (missing)";
                lblMissing.Visible = true;
            }

            // Hidden first, then shown by DoLabel if at least one item lacks its file.
            lblMissing.Visible = false;
            DoLabel(cbGeneralParameters, AppPaths.CurrentMethodFileName);
            DoLabel(cbRiCalibration, AppPaths.RiCalFileName);
            DoLabel(cbIntegrationParameters, AppPaths.IntegratorParameterListFileName);
            DoLabel(cbLibrarylist, AppPaths.LibraryListFileName);
            DoLabel(cbLineupParameters, AppPaths.LineupParametersListFileName);
            DoLabel(cbWellknownCompounds, AppPaths.WellKnownCompoundsFileName);
            DoLabel(cbWellknownGroups, AppPaths.WellKnownGroupsFileName);
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            SaveChecks();
        }

        /// <summary>
        /// Also callable from outside the form; writes each box to its LoadMethodItems flag, in the
        /// same order LoadChecks reads them.
        /// </summary>
        public void SaveChecks()
        {
            AppSettings.Instance.Common.LoadMethodItems.GeneralParameters = cbGeneralParameters.Checked;
            AppSettings.Instance.Common.LoadMethodItems.RiCalibration = cbRiCalibration.Checked;
            AppSettings.Instance.Common.LoadMethodItems.IntegrationParameters = cbIntegrationParameters.Checked;
            AppSettings.Instance.Common.LoadMethodItems.Librarylist = cbLibrarylist.Checked;
            AppSettings.Instance.Common.LoadMethodItems.LineupParameters = cbLineupParameters.Checked;
            AppSettings.Instance.Common.LoadMethodItems.WellknownCompounds = cbWellknownCompounds.Checked;
            AppSettings.Instance.Common.LoadMethodItems.WellknownGroups = cbWellknownGroups.Checked;
        }

        private void LoadChecks()
        {
            cbGeneralParameters.Checked = AppSettings.Instance.Common.LoadMethodItems.GeneralParameters;
            cbRiCalibration.Checked = AppSettings.Instance.Common.LoadMethodItems.RiCalibration;
            cbIntegrationParameters.Checked = AppSettings.Instance.Common.LoadMethodItems.IntegrationParameters;
            cbLibrarylist.Checked = AppSettings.Instance.Common.LoadMethodItems.Librarylist;
            cbLineupParameters.Checked = AppSettings.Instance.Common.LoadMethodItems.LineupParameters;
            cbWellknownCompounds.Checked = AppSettings.Instance.Common.LoadMethodItems.WellknownCompounds;
            cbWellknownGroups.Checked = AppSettings.Instance.Common.LoadMethodItems.WellknownGroups;
        }
    }
}
