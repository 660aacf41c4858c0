/*
 * Modes a UI protocol request can select; NotSet is the enum's default value.
 */
namespace NationalInstruments.PackageManagement.UI.Shared
{
    public enum ProtocolController
    {
        NotSet,

        DisplayStoreItem,

        InstallStoreMajorVersion,

        SearchStoreItem
    }
}
