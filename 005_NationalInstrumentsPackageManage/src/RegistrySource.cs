using System;
using Microsoft.Win32;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// Reads the store settings from the registry: the current user's key first, then the
    /// machine's. (Mono keeps its own registry; the current user's lies under ~/.mono/registry.)
    /// </summary>
    public class RegistrySource : IRegistrySource
    {
        public const string KeyPath = @"SOFTWARE\NationalInstruments\PackageManagement\Store";

        public string GetRegistryValue(string valueName, string defaultValue = null)
        {
            foreach (var root in new[] { Registry.CurrentUser, Registry.LocalMachine })
            {
                try
                {
                    using (var key = root.OpenSubKey(KeyPath))
                    {
                        var value = key?.GetValue(valueName);
                        if (value != null)
                        {
                            return value.ToString();
                        }
                    }
                }
                catch (Exception)
                {
                    // An unreadable key counts as an absent value.
                }
            }

            return defaultValue;
        }
    }
}
