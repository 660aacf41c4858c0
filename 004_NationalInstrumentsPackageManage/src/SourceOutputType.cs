namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// How a source is written out when a deployment is exported.
    /// </summary>
    public enum SourceOutputType
    {
        /// <summary>
        /// The packages are copied into the deployment, so it installs without any other feed.
        /// </summary>
        SelfContained = 0,

        /// <summary>
        /// The packages are not copied; the deployment refers to the feeds they come from.
        /// </summary>
        Partial,

        /// <summary>
        /// A new feed is written into the deployment whose entries refer to snapshots of the feeds the packages come from.
        /// </summary>
        AbsolutePartial,

        /// <summary>
        /// The package manager's own packages are copied in full into the deployment.
        /// </summary>
        Full = SelfContained,
    }
}
