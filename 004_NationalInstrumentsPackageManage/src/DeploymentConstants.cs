using System;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Constants of the deployment format.
    /// </summary>
    internal static class DeploymentConstants
    {
        /// <summary>
        /// The highest installer schema version this library reads; a newer installer is refused.
        /// </summary>
        public static readonly Version HighestSupportedInstallerSchemaVersion = new Version(1, 0);
    }
}
