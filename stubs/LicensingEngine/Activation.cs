// Stand-in for the licensing engine's activation request and response (plain stand-in; no member of them is called).
namespace NationalInstruments.LicenseManagement.Activation
{
    public class PackageActivationRequest
    {
    }

    public class PackageActivationResponse
    {
    }
}
