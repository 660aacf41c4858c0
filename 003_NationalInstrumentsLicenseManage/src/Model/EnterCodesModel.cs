/*
 * Collects the codes a user types, starting with an empty list.
 */
using System.Collections.Generic;

namespace NationalInstruments.LicenseManagement.UI.Model
{
    internal class EnterCodesModel : IEnterCodesModel
    {
        public List<string> EnteredCodes { get; set; } = new List<string>();
    }
}
