/*
 * Lists the network servers, and for a given server yields each license display name paired with
 * the engine's checkout result for it.
 */
using NationalInstruments.LicenseManagement.EngineInterface;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace NationalInstruments.LicenseManagement.UI.Model
{
    internal interface IContactAdminPopUpModel
    {
        ReadOnlyCollection<IServer> NetworkServers { get; }

        IEnumerable<KeyValuePair<string, Engine.CheckoutResult>> GetLicenseDisplayNameToCheckoutResultPairs(IServer networkServer);
    }
}
