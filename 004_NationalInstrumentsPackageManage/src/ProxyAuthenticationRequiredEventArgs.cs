using System;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Provides information needed for a handler to authenticate a proxy.
    /// </summary>
    public class ProxyAuthenticationRequiredEventArgs : EventArgs
    {
        /// <summary>
        /// The URI of the proxy to authenticate.
        /// </summary>
        public Uri ProxyUrl { get; set; }

        /// <summary>
        /// Indicates if authentication was handled for this proxy.
        /// </summary>
        public bool Handled { get; set; }
    }
}
