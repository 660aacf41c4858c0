namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// How the packages of a source are laid down in an exported deployment.
    /// </summary>
    public enum DeploymentDefinitionType
    {
        /// <summary>
        /// The packages are copied into the deployment's package pool.
        /// </summary>
        Packages = 0,

        /// <summary>
        /// The packages are listed in a new feed that refers to snapshots of the feeds they were found in.
        /// </summary>
        AbsoluteFeeds,
    }
}
