using System;

namespace UnknownProcessor.Licensing
{
    /// <summary>
    /// The maker's licence files and keys are not part of this program and none is made, so no
    /// company and no instrument serial number is ever licensed: only the trial counted from the
    /// first use date applies.
    /// </summary>
    public class LicenseChecker
    {
        public const int TrialDays = 30;

        private readonly DateTime _firstUseDate;

        /// <summary>
        /// The licence folder is taken for the caller's sake; nothing in it can license anything.
        /// </summary>
        public LicenseChecker(string licenseFolder, DateTime firstUseDate)
        {
            _firstUseDate = firstUseDate.Date;
        }

        public string LicensedCompany => string.Empty;

        /// <summary>
        /// A first use date in the future can only come from an edited setting or a clock set
        /// back, so it counts as an expired trial rather than as a longer one.
        /// </summary>
        private bool FirstUseDateValid => _firstUseDate <= DateTime.Today;

        public int DemoDaysLeft => FirstUseDateValid ? Math.Max(0, TrialDays - (int)(DateTime.Today - _firstUseDate).TotalDays) : 0;

        public bool IsInInstallationGraceTime => DemoDaysLeft > 0;

        /// <summary>
        /// No licence format is known here, so nothing in the licence folder is read and no file
        /// can license anything.
        /// </summary>
        public void UpdateLicenseListsFromDisk()
        {
        }

        public bool IsSerialNumberLicensed(string instrumentSerialNumber) => false;

        /// <summary>
        /// Data acquired before the program was first used stays usable after the trial. Data without an
        /// acquisition date counts as recent.
        /// </summary>
        public bool AllowedOlderData(DateTime acqDateTime) => FirstUseDateValid && acqDateTime != default(DateTime) && acqDateTime < _firstUseDate;
    }
}
