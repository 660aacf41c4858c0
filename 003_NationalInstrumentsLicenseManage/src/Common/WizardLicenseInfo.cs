using System;
using System.Collections.Generic;

namespace NationalInstruments.LicenseManagement.UI.Common
{
    /// <summary>
    /// A license as the wizard shows it: its display name and its components, each a pair of
    /// feature name (Item1) and version text (Item2).
    /// </summary>
    internal class WizardLicenseInfo
    {
        public WizardLicenseInfo(string licenseDisplayName, IEnumerable<Tuple<string, string>> componentList)
        {
            LicenseDisplayName = licenseDisplayName;
            ComponentList = componentList;
        }

        public string LicenseDisplayName { get; }

        public IEnumerable<Tuple<string, string>> ComponentList { get; }
    }
}
