using System.Collections.Generic;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// A source that needs feeds outside the deployment's own feed to be installed.
    /// </summary>
    public interface IFeedDefinitionProvider
    {
        /// <summary>
        /// Gets the feeds needed to deploy this source.
        /// </summary>
        /// <returns>The feed definitions; may be empty.</returns>
        IEnumerable<MediaFeedDefinition> GetFeedDefinitions();
    }
}
