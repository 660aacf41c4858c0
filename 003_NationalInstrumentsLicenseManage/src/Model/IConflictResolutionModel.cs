/*
 * Maps each activation request to the responses found in conflict for it, read-only, and keeps a
 * mutable dictionary of the single response chosen for each request, next to the wizard's
 * licenses.
 */
using NationalInstruments.LicenseManagement.Activation;
using NationalInstruments.LicenseManagement.UI.Common;
using System.Collections.Generic;

namespace NationalInstruments.LicenseManagement.UI.Model
{
    internal interface IConflictResolutionModel
    {
        IList<WizardLicenseInfo> WizardLicenseInfos { get; }
        IReadOnlyDictionary<PackageActivationRequest, IEnumerable<PackageActivationResponse>> Conflicts { get; }
        Dictionary<PackageActivationRequest, PackageActivationResponse> ResolvedConflicts { get; }
    }
}
