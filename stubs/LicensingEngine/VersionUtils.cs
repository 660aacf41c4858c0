// Stand-in for the licensing engine's version information: the full version is this stand-in assembly's version.
namespace NationalInstruments.LicenseManagement.Engine
{
    public static class VersionUtils
    {
        public static string FullVersion => typeof(VersionUtils).Assembly.GetName().Version.ToString();
    }
}
