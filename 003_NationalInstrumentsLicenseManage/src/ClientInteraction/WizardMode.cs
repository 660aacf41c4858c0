namespace NationalInstruments.LicenseManagement.ClientInteraction
{
    /// <summary>
    /// The mode the wizard runs in, kept by its pages. No file reads a particular mode, so it names none.
    /// </summary>
    internal enum WizardMode
    {
    }
}
