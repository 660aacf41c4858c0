/*
 * Holds the license entries and wizard mode that an activation-results view reads; both are set
 * once by the constructor and cannot be replaced afterward.
 */
using NationalInstruments.LicenseManagement.ClientInteraction;
using NationalInstruments.LicenseManagement.UI.Common;
using System.Collections.Generic;

namespace NationalInstruments.LicenseManagement.UI.Model
{
    internal class ActivationResultsModel : IActivationResultsModel
    {
        public ActivationResultsModel(IList<WizardLicenseInfo> wizardLicenseInfos, WizardMode wizardMode)
        {
            // The caller's list is kept by reference, so its later edits show through.
            WizardLicenseInfos = wizardLicenseInfos;
            WizardMode = wizardMode;
        }

        public IList<WizardLicenseInfo> WizardLicenseInfos { get; }

        public WizardMode WizardMode { get; }
    }
}
