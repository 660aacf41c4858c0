namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Progress of an export: the fraction done (0 to 1) and a text describing the current step.
    /// </summary>
    public class ExportProgress
    {
        /// <summary>
        /// Gets or sets the fraction of the export done, from 0 to 1.
        /// </summary>
        public double Percentage { get; set; }

        /// <summary>
        /// Gets or sets the text describing the current step.
        /// </summary>
        public string Text { get; set; }
    }
}
