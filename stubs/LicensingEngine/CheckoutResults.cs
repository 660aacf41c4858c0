// Stand-in for the licensing engine's checkout results: the failures of each request, by server display name, in the order recorded.
using NationalInstruments.LicenseManagement.Engine;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.LicenseManagement.ClientInteraction
{
    public class CheckoutResults
    {
        private readonly Dictionary<CheckoutRequest, List<KeyValuePair<string, CheckoutResult>>> failures = new Dictionary<CheckoutRequest, List<KeyValuePair<string, CheckoutResult>>>();

        public void AddServerCheckoutFailure(CheckoutRequest request, string serverDisplayName, CheckoutResult result)
        {
            if (!failures.TryGetValue(request, out List<KeyValuePair<string, CheckoutResult>> list))
            {
                failures[request] = list = new List<KeyValuePair<string, CheckoutResult>>();
            }
            list.Add(new KeyValuePair<string, CheckoutResult>(serverDisplayName, result));
        }

        public IEnumerable<KeyValuePair<string, CheckoutResult>> GetServerCheckoutFailures(CheckoutRequest request)
        {
            return failures.TryGetValue(request, out List<KeyValuePair<string, CheckoutResult>> list) ? list.ToList() : Enumerable.Empty<KeyValuePair<string, CheckoutResult>>();
        }
    }
}
