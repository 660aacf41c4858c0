/*
 * Carries the license entries and, for each activation request, the responses the user must pick
 * between. The picks go into ResolvedConflicts, which holds at most one response per request.
 */
using NationalInstruments.LicenseManagement.Activation;
using NationalInstruments.LicenseManagement.UI.Common;
using System.Collections.Generic;

namespace NationalInstruments.LicenseManagement.UI.Model
{
    internal class ConflictResolutionModel : IConflictResolutionModel
    {
        internal ConflictResolutionModel(IList<WizardLicenseInfo> wizardLicenseInfos, IReadOnlyDictionary<PackageActivationRequest, IEnumerable<PackageActivationResponse>> conflicts)
        {
            WizardLicenseInfos = wizardLicenseInfos;
            Conflicts = conflicts;
            // Starts empty. Add throws if a request already has a response, while the indexer
            // replaces that response.
            ResolvedConflicts = new Dictionary<PackageActivationRequest, PackageActivationResponse>();
        }

        public IList<WizardLicenseInfo> WizardLicenseInfos { get; }
        public IReadOnlyDictionary<PackageActivationRequest, IEnumerable<PackageActivationResponse>> Conflicts { get; }
        public Dictionary<PackageActivationRequest, PackageActivationResponse> ResolvedConflicts { get; }
    }
}
