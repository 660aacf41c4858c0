/*
 * A read-only view of the wizard's licenses, each with its display name and components, together
 * with the mode the wizard runs in.
 */
using NationalInstruments.LicenseManagement.ClientInteraction;
using NationalInstruments.LicenseManagement.UI.Common;
using System.Collections.Generic;

namespace NationalInstruments.LicenseManagement.UI.Model
{
    internal interface IActivationResultsModel
    {
        IList<WizardLicenseInfo> WizardLicenseInfos { get; }

        WizardMode WizardMode { get; }
    }
}
