// Stand-in for the licensing engine and its licence servers: the network servers are named by the LICENSE_SERVERS setting (e.g. "localhost"), and each refuses every checkout.
using NationalInstruments.LicenseManagement.ClientInteraction;
using NationalInstruments.LicenseManagement.Engine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.LicenseManagement.EngineInterface
{
    public interface IServer
    {
        string DisplayName { get; }
    }

    public class LicenseServer : IServer
    {
        public LicenseServer(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; }

        public CheckoutResult Checkout(CheckoutRequest request) => CheckoutResult.Refused;
    }

    public static class LicensingEngine
    {
        public const string ServersSetting = "LICENSE_SERVERS";

        /// <summary>The servers named in the LICENSE_SERVERS environment variable (separated by ';' or ','); none when it is not set.</summary>
        public static IEnumerable<IServer> NetworkServers =>
            (Environment.GetEnvironmentVariable(ServersSetting) ?? "")
                .Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(name => name.Trim())
                .Where(name => name.Length > 0)
                .Select(name => new LicenseServer(name))
                .ToList();

        /// <summary>Tries each request on each network server and records every failure by the server's display name.</summary>
        public static CheckoutResults Checkout(IEnumerable<CheckoutRequest> requests)
        {
            CheckoutResults results = new CheckoutResults();
            List<LicenseServer> servers = NetworkServers.Cast<LicenseServer>().ToList();
            foreach (CheckoutRequest request in requests)
            {
                foreach (LicenseServer server in servers)
                {
                    results.AddServerCheckoutFailure(request, server.DisplayName, server.Checkout(request));
                }
            }
            return results;
        }
    }
}
