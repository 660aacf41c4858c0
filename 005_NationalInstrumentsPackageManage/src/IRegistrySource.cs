/*
 * Contract for reading a named registry value, with an optional fallback value.
 */
namespace NationalInstruments.PackageManagement.Store
{
    public interface IRegistrySource
    {
        string GetRegistryValue(string valueName, string defaultValue = null);
    }
}
