namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// Progress of resolving a service definition: a percentage from 0 to 100 and a text.
    /// </summary>
    public class GetServiceDefinitionProgress
    {
        public int Percentage { get; set; }

        public string Text { get; set; }
    }
}
