// Stand-in for the licensing engine's checkout-result codes: a smaller value is a better result, Max is the highest.
namespace NationalInstruments.LicenseManagement.Engine
{
    public enum CheckoutResult
    {
        Refused,
        Max
    }
}
