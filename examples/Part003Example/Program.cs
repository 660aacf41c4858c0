/*
 * Turns each argument into a display name with a list of feature:version pairs and sends one
 * checkout request per feature to the licensing engine. It then builds a pop-up model from the
 * same license list and the checkout results, and prints each network server with the name and
 * result pairs the model gives for that server. Missing servers produce a hint, not an error.
 */
using NationalInstruments.LicenseManagement.ClientInteraction;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Model;
using System;
using System.Collections.Generic;
using System.Linq;

// Usage: Part003Example.exe "Display name=feature:version,feature:version" ...
// The network servers are named by the LICENSE_SERVERS environment variable, e.g. LICENSE_SERVERS=localhost.
internal static class Program
{
    private static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: Part003Example \"Display name=feature:version[,feature:version...]\" ...");
            return 1;
        }
        // Only the first '=' splits, so "Pro=featA:1.0,featB" gives display name "Pro" with
        // components (featA, "1.0") and (featB, "0"), because a feature without ':' gets version
        // "0". Only the first two ':' pieces are kept: "a:1:2" becomes (a, "1"). An argument with
        // no '=' gets an empty component list and adds no requests.
        List<WizardLicenseInfo> licenses = args.Select(arg => arg.Split(new[] { '=' }, 2)).Select(parts => new WizardLicenseInfo(parts[0],
            parts.Length < 2 ? new List<Tuple<string, string>>() : parts[1].Split(',').Select(c => c.Split(':')).Select(c => Tuple.Create(c[0], c.Length > 1 ? c[1] : "0")).ToList())).ToList<WizardLicenseInfo>();

        // The engine tries every component on every network server and records the refusals.
        CheckoutResults results = LicensingEngine.Checkout(licenses.SelectMany(l => l.ComponentList).Select(c => new CheckoutRequest(c.Item1, new NationalInstruments.LicenseManagement.ClientInteraction.Version(c.Item2))));
        // The model gets the same license list the requests were built from, which lets it relate
        // results back to display names.
        ContactAdminPopUpModel model = new ContactAdminPopUpModel(licenses, results);
        // No configured servers is reported but still ends with exit code 0.
        if (model.NetworkServers.Count == 0)
        {
            Console.WriteLine("No network servers: set " + LicensingEngine.ServersSetting + " (e.g. localhost).");
        }
        foreach (IServer server in model.NetworkServers)
        {
            Console.WriteLine("Server " + server.DisplayName + ":");
            foreach (KeyValuePair<string, NationalInstruments.LicenseManagement.Engine.CheckoutResult> pair in model.GetLicenseDisplayNameToCheckoutResultPairs(server))
            {
                Console.WriteLine("  " + pair.Key + ": " + pair.Value);
            }
        }
        return 0;
    }
}
