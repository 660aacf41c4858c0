using System.Diagnostics;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Debug output of the deployment code.
    /// </summary>
    internal static class CustomDebug
    {
        /// <summary>
        /// Writes a line to the attached debug listeners.
        /// </summary>
        public static void WriteLine(string message)
        {
            Debug.WriteLine(message, "Deployment");
        }
    }
}
