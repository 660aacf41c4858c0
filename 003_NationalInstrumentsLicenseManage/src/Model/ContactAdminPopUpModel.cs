/*
 * Works out, for each license entry, how checkout went on one network server. The results feed a
 * pop-up that tells the user to contact an administrator. The constructor takes a snapshot of the
 * engine's network servers. GetLicenseDisplayNameToCheckoutResultPairs turns each license's
 * components into checkout requests and keeps only the failures reported under that server's
 * display name. It then reduces those failures to the lowest-valued CheckoutResult and pairs that
 * result with the license's display name.
 */
using NationalInstruments.LicenseManagement.ClientInteraction;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.UI.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace NationalInstruments.LicenseManagement.UI.Model
{
    internal class ContactAdminPopUpModel : IContactAdminPopUpModel
    {
        private readonly IList<WizardLicenseInfo> wizardLicenseInfos;
        private readonly CheckoutResults checkoutResults;

        public ContactAdminPopUpModel(IList<WizardLicenseInfo> wizardLicenseInfos, CheckoutResults checkoutResults)
        {
            this.wizardLicenseInfos = wizardLicenseInfos;
            this.checkoutResults = checkoutResults;

            // ToList copies the servers once, so this list stays the same even if the engine's
            // collection changes later.
            NetworkServers = new ReadOnlyCollection<IServer>(LicensingEngine.NetworkServers.ToList());
        }

        public ReadOnlyCollection<IServer> NetworkServers { get; }

        public IEnumerable<KeyValuePair<string, Engine.CheckoutResult>> GetLicenseDisplayNameToCheckoutResultPairs(IServer networkServer)
        {
            List<KeyValuePair<string, Engine.CheckoutResult>> licenseDisplayNameToCheckoutResultPair = new List<KeyValuePair<string, Engine.CheckoutResult>>();
            foreach (WizardLicenseInfo wizardLicenseInfo in wizardLicenseInfos)
            {
                // Servers are matched by DisplayName, so two servers that share a display name
                // would have their failures merged.
                Engine.CheckoutResult bestCheckoutResult = FindBestCheckoutResult(GetCheckoutResultForEachComponent(wizardLicenseInfo.ComponentList, networkServer.DisplayName));
                licenseDisplayNameToCheckoutResultPair.Add(new KeyValuePair<string, Engine.CheckoutResult>(wizardLicenseInfo.LicenseDisplayName, bestCheckoutResult));
            }
            return licenseDisplayNameToCheckoutResultPair;
        }

        private static Engine.CheckoutResult FindBestCheckoutResult(List<Engine.CheckoutResult> licenseInfoCheckoutResults)
        {
            // Starts at Max, so any real result replaces it, and Max is returned when the server
            // reported no failures. For example, results {5, 2, 7} give 2.
            Engine.CheckoutResult bestResult = Engine.CheckoutResult.Max;
            foreach (Engine.CheckoutResult result in licenseInfoCheckoutResults)
            {
                if (result < bestResult)
                {
                    bestResult = result;
                }
            }
            return bestResult;
        }

        private List<Engine.CheckoutResult> GetCheckoutResultForEachComponent(IEnumerable<Tuple<string, string>> wizardLicenseInfoComponents, string serverDisplayName)
        {
            List<Engine.CheckoutResult> listOfLicenseStatusForEachComponent = new List<Engine.CheckoutResult>();
            foreach (Tuple<string, string> component in wizardLicenseInfoComponents)
            {
                // Each component tuple becomes a request built from its first item and a Version
                // parsed from its second.
                CheckoutRequest request = new CheckoutRequest(component.Item1, new ClientInteraction.Version(component.Item2));
                foreach (KeyValuePair<string, Engine.CheckoutResult> result in checkoutResults.GetServerCheckoutFailures(request))
                {
                    // Failures reported for other servers are skipped, so the list may be empty.
                    if (result.Key == serverDisplayName)
                    {
                        listOfLicenseStatusForEachComponent.Add(result.Value);
                    }
                }
            }
            return listOfLicenseStatusForEachComponent;
        }
    }
}
