/*
 * Holds the entered codes in a list that can be read or replaced as a whole.
 */
using System.Collections.Generic;

namespace NationalInstruments.LicenseManagement.UI.Model
{
    internal interface IEnterCodesModel
    {
        List<string> EnteredCodes { get; set; }
    }
}
